/// <summary>
/// 广告专用
/// </summary>
public enum AdType
{
    /// <summary>
    /// Ad formats, numbered from 0 for Banner to 4 for Inffeed.
    /// </summary>
    Banner,
    Interstitial,
    Video,
    ScreenVideo,
    Inffeed,//首页大广告
}
/// <summary>
/// Two pay channel ids, HX = 0 and YYB = 1; PrivacyType below repeats the same pair.
/// </summary>
public enum PayType
{
    HX,
    YYB
}

public enum PrivacyType
{
    HX,
    YYB
}

/// <summary>
/// Skin kinds; UIMgr.skinType holds one of these.
/// </summary>
public enum SkinType
{
    peoploe,
    bullet,
    anim
}

public enum CommodityType
{
    Weapon,
    Gold
}


//皮肤表
/// <summary>
/// 1：`平頭鎚(默 认)		--2`埋头苦干		--3`冷静分析		--4`莽撞		--5`假装很厉害
/// </summary>
public enum ObsType
{
    /// <summary>
    /// Items are numbered from 0, so Item1 is 0 and Item33 is 32; Lingzhui then gets 33 and DaChui
    /// 34.
    /// </summary>
    Item1,
    Item2,
    Item3,
    Item4,
    Item5,
    Item6,
    Item7,
    Item8,
    Item9,
    Item10,
    Item11,
    Item12,
    Item13,
    Item14,
    Item15,
    Item16,
    Item17,
    Item18,
    Item19,
    Item20,
    Item21,
    Item22,
    Item23,
    Item24,
    Item25,
    Item26,
    Item27,
    Item28,
    Item29,
    Item30,
    Item31,
    Item32,
    Item33,

    Lingzhui,
    DaChui
}

public enum TaskType
{
    /// <summary>
    /// Task groups: day is 0 and achievement is 1.
    /// </summary>
    day,
    achievement,
}

public enum UIItemType
{
    sceneItem,
    bulletItem,
    peopleItem,//人物
    animItem//动作模式
}
/// <summary>
/// The values are fixed because UIMgr.AddTaskNum uses them directly as indices into AppData's
/// dayHaveNum and achHaveNum.
/// </summary>
public enum TaskIndex
{
    /// <summary>
    /// 合成达到xx次
    /// </summary>
    addHeCheng=0,
    /// <summary>
    /// 购买坦克xx次
    /// </summary>
    addChe=1,
    /// <summary>
    /// 购买金蛋达到xx
    /// </summary>
    addJinDan=2,
    /// <summary>
    /// 看视频xx次
    /// </summary>
    addAd=3,
    /// <summary>
    /// 获得钻石xx
    /// </summary>
    addDia=4,
    /// <summary>
    /// 通过xx关卡
    /// </summary>
    addGuanKa=5
}

namespace Enums
{
    /// <summary>
    /// The values are explicit and run without gaps from 0 to 39.
    /// </summary>
    public enum SoundId
    {
        SoundMain=0,
        SuccessCaidai=1,
        Jump=2,
        DownGround=3,
        MuTou=4,
        ShiTou=5,
        Tie=6,
        Bomb=7,
        JiGuang=8,
        Jindan=9,
        BoxOpen=10,
        BuyTank=11,
        DiamondsUp=12,
        Merge=13,
        PlayerLevelUp=14,
        TankProfit=15,
        UIBtn=16,
        UnLockTank=17,
        Main_Synthesis=18,
        SoundBullet=19,
        SwithTank=20,
        TankDown=21,
        Ready=22,
        Go=23,
        Daojishi=24,
        Coin=25,
        Shooting=26,
        UiOut=27,
        BG_2=28,
        BG_3=29,
        BG_4=30,
        Success2=31,
        Diamonds=32,
        Turntable=33,
        BossDie=34,
        BossWarning=35,
        BossBG=36,
        TuAttack=37,
        SuiLie = 38,
        JiAttack=39,
    }

    public enum DlgId
    {
        /// <summary>
        /// DlgNone is 0, the default; UIMgr.DelDlg takes it to mean the topmost active dialog.
        /// </summary>
        DlgNone,
        DlgExit,
        DlgRank,
        DlgNotice,
        DlgListing,
        DlgUpgrade,
        DlgMerge,
        DlgTankShop,
        DlgRun,
        DlgTip,
        DlgRelive,
        DlgResult,
        DlgSet,
        DlgOffline,
        DlgAirdrop,
        DlgSign,
        DlgQuick,
        DlgSkillTip,
        DlgGetCoin,
        DlgAdvanced,
        StatusBarDlg,//屏幕上的合成，抓盘等提示面板
        SignInDlg,
    }

    public enum SoundType
    {
        SoundMusic,
        SoundEffect
    }

    /// <summary>
    /// 界面
    /// </summary>
    public enum LayerId
    {
        /// <summary>
        /// LayerNone is set to 9, so the values continue with 10 for Bullet, 11 for LayerSplash and
        /// 12 for LayerMain; UIMgr.HideLayer treats LayerNone as meaning the current layer.
        /// </summary>
        LayerNone = 9,
        Bullet = 10,

        LayerSplash,
        LayerMain
    }

    public enum BossSkinType
    {
        CiWei,
        HongLong,
        HongYing,
        SheLong,
        TouKui,
        HeiLong,
        YanZi,
        MaDi,
        UFO
    }

    public enum BossState
    {
        /// <summary>
        /// Boss states, numbered from 0 for Idle to 4 for Die.
        /// </summary>
        Idle,
        Move,
        Attack,
        Hit,
        Die
    }
}
