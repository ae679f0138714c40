/*
 * Holds the player's saved progress and settings as one lazily created instance stored in
 * PlayerPrefs. The Instance getter parses the JSON under "AppData" with Unity's JsonUtility. That
 * JSON leaves out the private coin-rate dictionary, so the dictionary is restored separately from
 * "CoinRatesData" with Newtonsoft. With no saved JSON, the private constructor supplies
 * first-launch defaults. Init runs after either path, stamping the current time and charging the
 * time spent away against the timers. SaveData stamps outTime before writing both keys, which lets
 * the next Init measure that gap.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;


public class AppData
{
	public string id;
	public string nickName;
	public string avatarUrl;

	public float volume;				//音量大小
	public bool isEffectOn;				//音效开关
	public bool isMusicOn;				//音乐开关

    [Header("当前所选的角色ID")]
    public int nowPlayerID;

    [Header("当前关卡的ID")]
    public int levelId;

    [Header("最大关卡ID")]
    public int maxLevelID;

    [Header("显示的关卡的ID--当解锁最大关卡后循环后十关---虚假递增的显示关卡")]
    public int showLevel;

    public List<int> airIds;//飞机
	public List<int> tankIds;
	public int curMaxTankLevel;

	public int curMinTankLevel;
	public int curTank;//当前坦克ID
	public long averageProfit;//总收益
	public int playerLevel;
	public double curTankExp;
	public double curLevelExp;
	public float quickRate;//快速升级的倍数

	public int airdropCount;
	public int tankProfitRate;//之前坦克存储的下一个坦克的升级倍数

	public float ProfitRateTime;//收益倍数的时间
	public double coinCount;//炮弹的数量
	public double diamonds;

	public double reliveCoin;

	public float curQuickTime;

	/// <summary>
	/// Read and written only through Utils.DateTimeToSeconds, so differences between two such values
	/// depend on how that helper encodes time.
	/// </summary>
	public ulong curTime;									//当前时间做了约定对应格式是20200324000000
	public ulong outTime;									//当前时间做了约定对应格式是20200324000000


	/// <summary>
	/// Gap between the last SaveData and this load; Init sets it only when outTime is non-zero.
	/// </summary>
	public ulong outSpanTime;
	public ulong beginSwitchTime;
	public ulong endSwitchTime;
	public ulong switchTime;
	public TimeSpan taskSpan ;

	/// <summary>
	/// Starts at 86400 and Init lowers it by the offline gap; unlike curQuickTime and
	/// ProfitRateTime, it is not clamped there.
	/// </summary>
	public float totalTime;				//总时间
	public float curEveryDayCoinTime;//每日金币
	public bool isFirstSign;//是否是首次签到
	public bool isShock;

	/// <summary>
	/// Private, so JsonUtility leaves it out of the "AppData" JSON; SaveData and Instance move it
	/// through its own key. The property below returns this same dictionary.
	/// </summary>
	private Dictionary<int, int> _coinRatesDic;
	public Dictionary<int, int> coinRatesDic { get { return _coinRatesDic; } }

    [Header("当前所选的场景")]
    public int scenetId;

    [Header("当前所选的子弹")]
    public int bulletId;

    [Header("当前所选的角色")]
    public int peopleId;

    [Header("所选的动作")]
    public int animationId;

    [Header("已经解锁的场景")]
    public List<bool> scenetOk;

    [Header("已经解锁的子弹")]
    public List<bool> bulletOk;

    [Header("已经解锁的角色")]
    public List<bool> peopleOk;

    [Header("已经解锁的动作")]
    public List<bool> animationOk;

    [Header("第二关教是否已经弹过了")]
    public bool twoTeach;

    [Header("场景名字")]
    public List<string> sceneName;

    [Header("子弹名字")]
    public List<string> bulletName;

    [Header("角色名字")]
    public List<string> peopleName;

    [Header("舞蹈名字")]
    public List<string> animName;

    [Header("动作名字")]
    public List<string> animNameStr;
	


	[Header("每天可以看视频领取的钻石的次数")]
	public int adDian;

	[Header("概率")]
	public int gailv;

	public int index2;

	[Header("每天免费抽奖的次数")]
	public int turntableNum;

	[Header("任务是否完成")]
	public  List<bool> taskBool;
	[Header("成就拥有数量")]
	public  List<int> achHaveNum;
	[Header("每日任务拥有数量")]

	public  List<int> dayHaveNum;

	[Header("显示任务的红点")]
	public bool showRedTask;
	
	[Header("Boss的攻击伤害")]
	public int bossHit;

	[Header("拥有大招的次数")]
	public int skillNum;//技能的数量

	public List<Constants.GuideId> completeGuids;


	public string myTime;//第一次打开的时间



	[Header("当前可以领取第几天")]
	public int yesDay;
	[Header("当天的是否已经领取了")]
	public bool nowDayHave;







    /// <summary>
    /// Cached instance; Instance fills it on first access and returns it afterwards.
    /// </summary>
    protected static AppData _sInstance;
	/// <summary>
	/// First-launch defaults; Instance calls this when PlayerPrefs holds no "AppData" string.
	/// </summary>
	private AppData()
	{
		volume = 1;
		isEffectOn = true;
		isMusicOn = true;
		maxLevelID = 27;
		airIds = new List<int> { 1, -2,-2,-2 };
		tankIds = new List<int> { 1 };
		curMaxTankLevel = 1;
		curMinTankLevel =1;
		curTank = 1;
		averageProfit = 1;
		playerLevel = 1;
		quickRate = 1;
		tankProfitRate = 1;
		coinCount = 10000;
		taskSpan = new TimeSpan();
		totalTime = 86400;//24*60*60
		isFirstSign = true;
		isShock = true;
		// Keys 1 through 40, each starting at 0.
		_coinRatesDic = new Dictionary<int, int> { { 1, 0}, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 0 }, { 6, 0 }, { 7, 0 }, { 8, 0 }, { 9, 0 }, { 10, 0 }, { 11, 0 }, { 12, 0 }, { 13, 0 }, { 14, 0 }, { 15, 0 }, { 16, 0 }, { 17, 0 }, { 18, 0 }, { 19, 0 }, { 20, 0 }, { 21, 0 }, { 22, 0 }, { 23, 0 }, { 24, 0 }, { 25, 0 }, { 26, 0 }, { 27, 0 }, { 28, 0 }, { 29, 0 }, { 30, 0 }, { 31, 0 }, { 32, 0 }, { 33, 0 }, { 34, 0 }, { 35, 0 }, { 36, 0 }, { 37, 0 }, { 38, 0 }, { 39, 0 }, { 40, 0 }, };

           // Each unlock list has the same length as its name list: 6 scenes, 12 bullets and 14
           // characters. animationOk's 10 entries match animNameStr, not the 5 in animName.
           scenetOk = new List<bool> { true, true, true, true, true, true};
           bulletOk = new List<bool> { true, false, false, false, false, false , false , false , false , false , false , false};
           peopleOk = new List<bool> { true, false, false, false, false, false , false , false , false , false , false , false , false , false};
           animationOk = new List<bool> { true, false, false, false, false, false , false , false , false , false};

           sceneName = new List<string> { "碧蓝万里", "绿方叠翠", "梦幻迷宫", "千山云海","沙城栖霞","座石临流"};
           bulletName = new List<string> { "橡皮弹", "金皮猪","姜饼人","独眼豹","骷髅哥","斜眼海胆","大白鲨","非酋","花花","小绿","小黄","大绿"};
           peopleName = new List<string> { "小新", "凶手","背信男","毒胶","热裤小子","黑助","魔人","发际哥","佛利沙","死话痨","哆唻B梦","猴哥","无甲龟","枪手"};
           animName = new List<string> { "舞蹈1", "舞蹈2", "舞蹈3", "舞蹈4", "舞蹈5"};
           animNameStr = new List<string> { "People0Dance1", "People0Dance2", "People0Dance3", "People0Dance4", "People0Dance5","People0Dance6","People0Dance7","People0Dance8","People0Dance9","People0Dance10" };
			adDian = 3;
			gailv = 3 ;
			index2 = 1;
			turntableNum =1;

			// 35 task flags, all starting false.
			taskBool = new List<bool> { false, false, false, false, false, false, false, false, false, false, false, false,false, false,false,
			false,false, false,false, false,false, false,false, false,false, false,false, false,false,false, false,false,false, false,false };
			achHaveNum = new List<int> { 0,0,0,0, 0, 0 };
			dayHaveNum = new List<int> { 0, 0, 0, 0, 0 };
			bossHit = 15;
			// Seeded with GuideId.None, so on a fresh save a guide whose lastId is None passes the
			// lastId check in GuideBuyTankBtn.Show.
			completeGuids = new List<Constants.GuideId> { Constants.GuideId.None };
			myTime = "myTime";


			yesDay = 0;
			nowDayHave = true;





			// The device identifier is tried first; if it reads "-1", an MD5 of the current
			// millisecond plus a random float in [0, 1] replaces it.
			id = SystemInfo.deviceUniqueIdentifier;
		if(id == "-1")
		{
			id = Utils.GetMD5((DateTime.Now.Millisecond + UnityEngine.Random.Range(0.0f,1.0f)).ToString());
		}
	}

	public static AppData Instance
	{
		get
		{
			if(_sInstance == null)
			{
				// GetString returns an empty string for an absent key, which sends control to the
				// constructor branch.
				string jInfo = PlayerPrefs.GetString ("AppData");
				if (!string.IsNullOrEmpty (jInfo)) 
				{
					_sInstance = JsonUtility.FromJson<AppData> (jInfo);
					// Read from its own key because JsonUtility does not handle dictionaries; this
					// relies on SaveData writing both keys together.
					_sInstance._coinRatesDic = JsonConvert.DeserializeObject<Dictionary<int, int>>(PlayerPrefs.GetString ("CoinRatesData"));
				} 
				else 
				{
					_sInstance = new AppData ();
				}
				// Runs for loaded and fresh instances alike, so the offline adjustment happens on
				// first access.
				_sInstance.Init ();
			}
			return _sInstance;
		}
	}
	void Init()
	{
		if (id == "-1")
		{
			// Random.Range with int bounds excludes the upper one, giving touxiang_0 through
			// touxiang_7.
			avatarUrl = string.Format ("touxiang_{0}",UnityEngine.Random.Range(0, 8));
		}
		
		curTime = Utils.DateTimeToSeconds(DateTime.Now);
		beginSwitchTime = Utils.DateTimeToSeconds(DateTime.Now);
		// A zero outTime, as on a fresh instance, skips the offline adjustment.
		if(outTime != 0)
		{
			// Guards the unsigned subtraction: with curTime 100 and outTime 150, the gap is 0
			// instead of wrapping to a huge value.
			outSpanTime = curTime > outTime ? curTime - outTime : 0;
			totalTime -= outSpanTime;
			// Countdown timers lose the gap while the daily coin timer gains it; curQuickTime is
			// floored at 0 just below.
			curQuickTime -= outSpanTime;
			curEveryDayCoinTime += outSpanTime;
			if(curQuickTime <=0)
			{
				curQuickTime = 0;
			}
			// Floors at 0 by another route: with ProfitRateTime 30, a gap of 10 leaves 20, while a
			// gap of 50 sets 0.
			if(ProfitRateTime > outSpanTime)
			{
				ProfitRateTime -= outSpanTime;
			}
			else
			{
				ProfitRateTime = 0 ;
			}
		}
	}
	public void SaveData()
	{
		// Stamped before serializing so the new outTime is inside the saved JSON for the next
		// Init.
		outTime = Utils.DateTimeToSeconds (DateTime.Now);
		PlayerPrefs.SetString("AppData", JsonUtility.ToJson(this));
		PlayerPrefs.SetString("CoinRatesData", JsonConvert.SerializeObject(_coinRatesDic));
		// Writes PlayerPrefs to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
