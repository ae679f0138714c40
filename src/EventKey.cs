/// <summary>
/// Event ids: EventNone is zero, the default, and the rest count up by one in declared order.
/// </summary>
public enum EventKey
{
    EventNone,
    EventLanguageChange,//Key=Global  Value=多语言Index
    EventScore,
    EventSlowEnemy,
    EventQuickEnemy,
    EventLargenEnemy,
    EventShootingUp,
    EventShock,
    EventBulletColorChange,
    EventSkill,
    EventShockBig,
    EventCallPlayer,
    EventShowDel,//显示退出按钮
    EventHideDel,//隐藏退出按钮
    GuideSynthesisTank,
    GuideStartBtn,
    GuideBuyTankBtn,

}
