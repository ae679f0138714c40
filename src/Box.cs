/*
 * Runs one slot of the tank board: whatever sits in the slot is a child of airPort carrying a
 * DragOnPic, whose id is the slot's saved value (-2 when none is found, -1 for any box). SetId,
 * SetAirdropId and SetBuyPlaneId fill the slot; the box variants drop in with a tween and then
 * open through a timed coroutine that puts a tank in its place and saves the board through
 * AirportManager. Update pays coin at a level-dependent interval, and ShowMerge plays the merge
 * effect and raises the dropped tank's level.
 */
#region usings
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using Enums;
using UnityEngine;
using UnityEngine.UI;

#endregion


public class Box : MonoBehaviour
{

    //格子背景
    public GameObject bg;

    //容器
	public GameObject airPort;
    //坦克收益提示
    public Animator tankCoin;

    /// <summary>
    /// Two copies of the merged tank's sprite that ShowMerge swings apart and back, then hides.
    /// </summary>
    [SerializeField]
    private Image img1;
    [SerializeField]
    private Image img2;

    [SerializeField]
    private Sprite gift;
    /// <summary>
    /// Sprite given to both airdrop boxes and bought-plane boxes in place of the prefab's own
    /// image.
    /// </summary>
    [SerializeField]
    private Sprite airDrop;

    //控制飞机合并连击效果
    bool isScale;
    //坦克等级提升特效
    [SerializeField]
    private ParticleSystem particle;

    /// <summary>
    /// Read-only access to the level-up effect.
    /// </summary>
    public ParticleSystem _particle
    {
        get
        {
            return particle;
        }
    }
    //坦克合成特效
    [SerializeField]
    private GameObject mergePlanePartic;
    #region private

    // 生成坦克计时器
    float timer;

    // 临时时间，控制坦克钱的连点
    float tempTime;

    /// <summary>
    /// Last payout, kept for the floating coin text.
    /// </summary>
    private long curTankProfit;

    /// <summary>
    /// Set by HidePartic when the player's level rises.
    /// </summary>
    private bool isUp;

	#endregion

    /// <summary>
    /// One handle shared by gift boxes and airdrops, so starting either opening stops any earlier
    /// one still waiting in this slot.
    /// </summary>
    private Coroutine giftBoxCoroutine;
    /// <summary>
    /// Separate handle, so a bought box does not cancel a gift or airdrop opening in the same slot.
    /// </summary>
    private Coroutine buyPlaneCoroutine;
    private void Update()
    {
		// Uses unscaled time, so a zero timeScale does not stop income; a quickRate of 2 halves
		// the wait.
		timer += Time.unscaledDeltaTime * AppData.Instance.quickRate;
        tempTime += Time.unscaledDeltaTime;
        if (tempTime > 0.5f)
        {
            tempTime = 0;
        }
        // Wait is 50.4/(id+8.6)+1 seconds: id 1 gives 6.25 s and id 10 about 3.71 s, so higher
        // tanks pay more often.
        if (airPort.GetComponentInChildren<DragOnPic>() != null && timer > 50.4f / (airPort.GetComponentInChildren<DragOnPic>().id + 8.6f) + 1)
        {
            // Reset before paying, so each interval gives one payout.
            timer = 0;
            ShowCoinPlane();
        }
    }

    GameObject partic;
    /// <summary>
    /// Returns early for an empty slot and for boxes (-1), whose DragOnPic still keeps the timer
    /// cycling.
    /// </summary>
    private void ShowCoinPlane()
    {
        //无坦克停止计时
        if (airPort.GetComponentInChildren<DragOnPic>() == null || GetId() == -2 || GetId() == -1)
        {
            return;
        }

        tankCoin.SetTrigger("Tank");
        if (airPort.GetComponentInChildren<DragOnPic>())
        {
            // Profit is 2^(id-1)*25*tankProfitRate, truncated to long, then halved with integer
            // division: id 3 at rate 1 gives 4*25=100, then 50.
            curTankProfit = (long)(System.Math.Pow(2, airPort.GetComponentInChildren<DragOnPic>().id - 1) * 25 * AppData.Instance.tankProfitRate) / 2;
            // Shows the payout in the short K/M/B form from SetNumGUI.
            tankCoin.GetComponent<Text>().text = "+" + SetNumGUI(curTankProfit) + string.Empty;
            // Coin is added at once; the two MainLayer calls only update the display.
            AppData.Instance.coinCount += curTankProfit;
            MainLayer.Instance.OnRefresh();   // 更新金币
            MainLayer.Instance.CoinBeat();     // 金币跳动
        }
    }

    //判断是否空格子
    public bool IsEmpty()
    {
        // Any child counts, so a slot holding a box is not empty.
        return airPort.transform.childCount == 0;
    }

    //判断是否坦克格子
    public bool IsNotEmpty()
    {
        return !(airPort.transform.childCount == 0);
    }

    /// <summary>
    /// Reads the first DragOnPic under airPort; this value is what SaveAirInfo stores.
    /// </summary>
    public int GetId()
    {
        DragOnPic plane = airPort.GetComponentInChildren<DragOnPic>();
        if (plane == null) return -2;
        return plane.id;
    }

    
    #region 特效

    // -1为礼物盒 -2为空
    public void SetId(int id)
    {
        //清除背景下飞机
        foreach (Transform item in airPort.transform)
        {
            // Clears the slot first, so SetId(-2) just empties it and any other id replaces the
            // contents.
            Destroy(item.gameObject);
        }
        //生成坦克
        if (id == -1)
        {
			// id -1 builds a gift box whose tank level, giftId, is chosen from the player's level.
			GameObject plane = Instantiate (Resources.Load<GameObject>("TankUIPrefabs/GiftBox"), airPort.transform);

            DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
            dragOnPic.id = id;
            // Above level 4, even levels give level/2-1 (level 6 gives 2); odd levels add 0 or 1
            // at random (level 7 gives 2 or 3); levels up to 4 give 1.
            if (AppData.Instance.playerLevel > 4)
            {
                if (AppData.Instance.playerLevel % 2 == 0)
                {
                    dragOnPic.giftId = (AppData.Instance.playerLevel / 2) - 1;
                }
                else
                {   
                    // The integer form of Random.Range excludes its maximum, so g is 0 or 1.
                    int g = Random.Range(0,2);
                    dragOnPic.giftId = (AppData.Instance.playerLevel / 2) - 1 + g;
                }
            }
            else
            {
                dragOnPic.giftId = 1;
            }
            plane.GetComponent<DragOnPic>().giftId = dragOnPic.giftId;
            dragOnPic.Refresh();
            plane.SetActive(true);
            // The box starts 800 units above the slot, falls to 0, bounces to 30 and settles at 0
            // over 0.5 s along a smooth curve.
            plane.transform.localPosition = new Vector3(0, 800, 0);
            Vector3[] p = new Vector3[4];
            p[0] = new Vector3(0, 800, 0);
            p[1] = new Vector3(0, 0, 0);
            p[2] = new Vector3(0, 30, 0);
            p[3] = new Vector3(0, 0, 0);
            // After landing, the box's own Canvas is removed and its opening timer starts,
            // replacing any opening pending in this slot.
            plane.transform.DOLocalPath(p, 0.5f, PathType.CatmullRom, PathMode.Ignore, 10).OnComplete(delegate { Destroy(plane.GetComponent<Canvas>());
                if (giftBoxCoroutine != null)
                {
                    StopCoroutine(giftBoxCoroutine);
                    giftBoxCoroutine = null;
                }
                giftBoxCoroutine = StartCoroutine(IGiftBox(plane)); }).SetEase(Ease.InOutQuad);
		} 
		else if(id != -2)
        {
			// Any id other than -1 and -2 is a tank level.
			GameObject plane = Instantiate (Resources.Load<GameObject>("TankUIPrefabs/Tank"), airPort.transform);

            DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
            dragOnPic.id = id;
            dragOnPic.giftId = id;
            // Tank sprites are loaded from Resources by level number.
            dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));
            dragOnPic.Refresh();
            plane.transform.localPosition = Vector3.zero;
            // Scales from zero to full size in 0.3 s so the new tank pops in.
            plane.transform.localScale = Vector3.zero;
            plane.SetActive(true);
            plane.transform.DOScale(1f, 0.3f);
            // Restarts the payout timer so the new tank waits a full interval.
            timer = 0;
        }
    }

    /// <summary>
    /// Does not clear airPort, so it relies on being given an empty slot, as AirportManager does
    /// through GetEmptyBox.
    /// </summary>
    public void SetAirdropId(int id)
    {
        //生成坦克
        GameObject plane = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/GiftBox"), airPort.transform);
        DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
        // Stored as -1, the same as a gift box.
        dragOnPic.id = -1;
        dragOnPic.GetComponent<Image>().sprite = airDrop;
        if (AppData.Instance.playerLevel > 4)
        {
            if (AppData.Instance.playerLevel % 2 == 0)
            {
                // One level above a gift box for the same player level: level 6 gives 3, level 7
                // gives 3 or 4, up to level 4 gives 1.
                dragOnPic.giftId = (AppData.Instance.playerLevel / 2);
            }
            else
            {
                int g = Random.Range(0, 2);
                dragOnPic.giftId = (AppData.Instance.playerLevel / 2) + g;
            }
        }
        else
        {
            dragOnPic.giftId = 1;
        }
        plane.GetComponent<DragOnPic>().giftId = dragOnPic.giftId;
        dragOnPic.Refresh();
        plane.SetActive(true);
        plane.transform.localPosition = new Vector3(0, 800, 0);
        Vector3[] p = new Vector3[4];
        p[0] = new Vector3(0, 800, 0);
        p[1] = new Vector3(0, 0, 0);
        p[2] = new Vector3(0, 30, 0);
        p[3] = new Vector3(0, 0, 0);
        plane.transform.DOLocalPath(p, 0.5f, PathType.CatmullRom, PathMode.Ignore, 10).OnComplete(delegate {
            Destroy(plane.GetComponent<Canvas>());
            if (giftBoxCoroutine != null)
            {
                StopCoroutine(giftBoxCoroutine);
                giftBoxCoroutine = null;
            }
            giftBoxCoroutine = StartCoroutine(IAirdrop(plane));
        }).SetEase(Ease.InOutQuad);
    }

    /// <summary>
    /// The requested tank level is stored in giftId and also passed straight to IBuyGiftBox, which
    /// uses it when opening.
    /// </summary>
    public void SetBuyPlaneId(int id)
    {
        //生成坦克
        GameObject plane = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/GiftBox"), airPort.transform);
        DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
        dragOnPic.id = -1;
        dragOnPic.GetComponent<Image>().sprite = airDrop;
        dragOnPic.giftId = id;
        dragOnPic.Refresh();
        plane.SetActive(true);
        plane.transform.localPosition = new Vector3(0, 800, 0);
        Vector3[] p = new Vector3[4];
        p[0] = new Vector3(0, 800, 0);
        p[1] = new Vector3(0, 0, 0);
        p[2] = new Vector3(0, 30, 0);
        p[3] = new Vector3(0, 0, 0);
        plane.transform.DOLocalPath(p, 0.5f, PathType.CatmullRom, PathMode.Ignore, 10).OnComplete(delegate
        {
            Destroy(plane.GetComponent<Canvas>());
            if (buyPlaneCoroutine != null)
            {
                StopCoroutine(buyPlaneCoroutine);
                buyPlaneCoroutine = null;
            }
            // Uses its own handle, so it neither stops nor is stopped by gift or airdrop openings.
            buyPlaneCoroutine = StartCoroutine(IBuyGiftBox(plane, id));
        }).SetEase(Ease.InOutQuad);
    }


	#region 合成

	/// <summary>
	/// go is the tank that now sits in this slot; its level rises by one after a 0.2 s swing of the
	/// two copies.
	/// </summary>
	public void ShowMerge(GameObject go)
	{
		DragOnPic fromDragOnPic = go.GetComponent<DragOnPic>();
		// Both copies show the sprite for the tank's current level.
		img1.sprite = img2.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", go.GetComponent<BaseImage>().id));
		img1.gameObject.SetActive (true);
		img2.gameObject.SetActive (true);
		img1.transform.localPosition = img2.transform.localPosition = Vector3.zero;
		// The effect is cloned beside the template and placed on this slot.
		partic = Instantiate (mergePlanePartic, mergePlanePartic.transform.parent);
		partic.transform.position = transform.position;

		partic.SetActive (true);
		//img1动画设定
		Vector3[] vs = new Vector3[3];
		vs [0] = img1.transform.position;
		// Subtracting (-1.5, 0) moves img1 to the right and back; img2 below goes left and back.
		vs[1] = img1.transform.position - new Vector3 (-1.5f, 0f);
		vs [2] = img1.transform.position;
		img1.transform.DOPath (vs, 0.2f, PathType.CatmullRom).SetEase (Ease.InSine);
		//img2动画设定
		vs [0] = img2.transform.position;
		vs [1] = img2.transform.position - new Vector3 (1.5f, 0f);
		vs [2] = img2.transform.position;

		img2.transform.DOPath (vs, 0.2f, PathType.CatmullRom).SetEase (Ease.InSine).OnComplete (delegate {


			// The effect then flies to the merge point in 0.39 s, and HidePartic runs when it
			// arrives.
			partic.transform.DOMove (MainLayer.Instance.tankMergePoint.position, 0.39f).OnComplete (HidePartic);
			img1.gameObject.SetActive (false);
			img2.gameObject.SetActive (false);
			particle.Play ();
			// isScale blocks a second level-up while the pulse from the previous merge is still
			// playing.
			if (!isScale)
			{
				{

					isScale = true;
					MonoSingleton<SoundManager>.Instance.Play (SoundId.Merge);
					// A merge of two equal tanks gives one level higher.
					fromDragOnPic.id++;
					go.GetComponent<Image> ().sprite = go.GetComponent<Image> ().sprite = Resources.Load<Sprite> (string.Format ("TankSprites/{0}", go.GetComponent<BaseImage> ().id));
					fromDragOnPic.Refresh ();
					// Integer range excluding its maximum, so the extra upgrade is 1 or 2 levels.
					int upgrade = Random.Range (1, 3);
					// With true the tank gains the extra levels and replays the effects; in every
					// case it resets the sprite to the final level, recenters the tank and
					// refreshes it.
					System.Action<bool> callback = (isSuccess) =>
					{
						if (isSuccess)
						{
							fromDragOnPic.id += upgrade;
							particle.Play ();
						MonoSingleton<SoundManager>.Instance.Play (SoundId.Merge);
					}
						fromDragOnPic.GetComponent<Image> ().sprite = Resources.Load<Sprite> (string.Format ("TankSprites/{0}", fromDragOnPic.id));
						go.transform.localPosition = Vector3.zero;
						fromDragOnPic.Refresh ();
					};
					bool test = Random.Range (0f, 1f) < -1f;
					if (test && AppData.Instance.curMaxTankLevel - 3 > fromDragOnPic.id && !isUp)
					{
						isUp = false;
				// The dialog receives the level, the extra levels on offer and the callback to
				// report its result.
				MonoSingleton<UIMgr>.Instance.ShowDlg (DlgId.DlgAdvanced, new Dictionary<string, object>
						{
							{ "id", fromDragOnPic.id },
							{ "upgrade", upgrade },
							{ "callback", callback }
						});

					}
					else
					{
						// Applies the one-level result with no extra upgrade.
						callback (false);
					}

					// Pulses the tank to 1.5x and back over 0.4 s, then clears isScale and saves
					// the board, so the saved level is the final one.
					DG.Tweening.Sequence mergeSuccessSequence = DOTween.Sequence ();
					mergeSuccessSequence.Append (go.transform.DOScale (1.5f, 0.2f)).Append (go.transform.DOScale (1f, 0.2f)).AppendCallback (delegate {
						isScale = false;
						AirportManager.Instance.SaveAirInfo ();
					});
				}
			}
		});
		// Restarts the payout timer when the merge starts.
		timer = 0f;
	}

	void HidePartic()
	{
		// Level n needs 6*2.2^(n-1) exp: 6 for level 1, 13.2 for level 2, 29.04 for level 3.
		if (AppData.Instance.curLevelExp >= Mathf.Pow (2.2f, AppData.Instance.playerLevel - 1) * 6)
		{
			isUp = true;
			AppData.Instance.curLevelExp -= Mathf.Pow (2.2f, AppData.Instance.playerLevel - 1) * 6;
			// The cost is subtracted and the level rises by one, so at most one level is gained
			// per call.
			AppData.Instance.playerLevel++;
			MonoSingleton<UIMgr>.Instance.ShowDlg (Enums.DlgId.DlgUpgrade);
		}
		// The display refreshes whether or not the level changed.
		MainLayer.Instance.OnRefresh ();
		MainLayer.Instance.ShowCurExp ();
	}
	void ShowUpLv()
	{
		
	}
	#endregion

	/// <summary>
	/// Returns -1 for an empty slot, unlike GetId, which returns -2.
	/// </summary>
	public int PlaneID()
    {
        int result = -1;
        if (airPort.transform.childCount != 0)
        {
            result = airPort.GetComponentInChildren<BaseImage>().id;
        }
        return result;
    }

    #endregion

    #region 礼物盒
    /// <summary>
    /// Opens a gift box: waits 5 s, plays the box animation, then after 0.5 s puts a tank beside
    /// the box and destroys the box.
    /// </summary>
    private IEnumerator IGiftBox(GameObject giftBox)
    {
        yield return new WaitForSeconds(5f);
        // A destroyed object tests false here, so a box removed during the wait is skipped.
        if (giftBox)
        {
            giftBox.GetComponent<Animation>().Play("GiftBox");
        }
        yield return new WaitForSeconds(0.5f);
        if (giftBox)
        {
            MonoSingleton<SoundManager>.Instance.Play (SoundId.BoxOpen);
            GameObject plane = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), giftBox.transform.parent);
            DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
            // A giftId of -1 leaves the tank prefab's own id.
            if (giftBox.GetComponent<DragOnPic>().giftId != -1)
            {
                dragOnPic.id = giftBox.GetComponent<DragOnPic>().giftId;
            }
            dragOnPic.Refresh();
            dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));
			plane.transform.localPosition = Vector3.zero;
            // The board is saved right after the tank is created.
            AirportManager.Instance.SaveAirInfo();
            Destroy(giftBox.gameObject);
            // The effect plays only when both DynamicData flags are set.
            if (Singleton<DynamicData>.Instance.isEnd && Singleton<DynamicData>.Instance.isAirportManager)
            {
                particle.Play();
            }
            timer = 0;
        }

    }
    /// <summary>
    /// Same timing as IGiftBox, but the tank level comes from the id argument instead of the box.
    /// </summary>
    private IEnumerator IBuyGiftBox(GameObject giftBox, int id)
    {
        yield return new WaitForSeconds(5f);
        if (giftBox)
        {
            giftBox.GetComponent<Animation>().Play("GiftBox");
        }
        yield return new WaitForSeconds(0.5f);
        if (giftBox)
        {
            MonoSingleton<SoundManager>.Instance.Play(SoundId.BoxOpen);
            GameObject plane = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), giftBox.transform.parent);
            DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
            // Uses the level passed in, not the box's giftId.
            dragOnPic.id = id;
            dragOnPic.Refresh();
            dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));
            plane.transform.localPosition = Vector3.zero;
            AirportManager.Instance.SaveAirInfo();
            Destroy(giftBox.gameObject);
            if (Singleton<DynamicData>.Instance.isEnd && Singleton<DynamicData>.Instance.isAirportManager)
            {
                particle.Play();
            }
            timer = 0;
        }

    }

    /// <summary>
    /// Same timing as IGiftBox; the tank always takes the box's giftId.
    /// </summary>
    private IEnumerator IAirdrop(GameObject giftBox)
    {
        yield return new WaitForSeconds(5f);
        if (giftBox)
        {
            giftBox.GetComponent<Animation>().Play("GiftBox");
        }
        yield return new WaitForSeconds(0.5f);
        if (giftBox)
        {
            MonoSingleton<SoundManager>.Instance.Play(SoundId.BoxOpen);
            GameObject plane = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), giftBox.transform.parent);
            DragOnPic dragOnPic = plane.GetComponent<DragOnPic>();
            // Unlike IGiftBox, giftId is used even if it is -1.
            dragOnPic.id = giftBox.GetComponent<DragOnPic>().giftId;
            dragOnPic.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", dragOnPic.id));
            dragOnPic.Refresh();
            plane.transform.localPosition = Vector3.zero;
            AirportManager.Instance.SaveAirInfo();
            Destroy(giftBox.gameObject);
            if (Singleton<DynamicData>.Instance.isEnd && Singleton<DynamicData>.Instance.isAirportManager)
            {
                particle.Play();
            }
            timer = 0;
        }

    }

    /// <summary>
    /// Cancels a pending gift or airdrop opening in this slot; a bought box keeps its own handle
    /// and is not affected.
    /// </summary>
    public void StopGiftBoxCoroutine()
    {
        if (giftBoxCoroutine != null)
        {
            StopCoroutine(giftBoxCoroutine);
            giftBoxCoroutine = null;
        }
    }
    /// <summary>
    /// Stops every pending opening and pulse; Unity does not resume them when the slot is enabled
    /// again.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Formats a number with a magnitude letter, keeping at most one decimal digit, with no
    /// rounding: 1234 gives "1.2K", 5000 gives "5K", 2500000 gives "2.5M".
    /// </summary>
    public string SetNumGUI(double num)
	{
		string SetNumGUIRst = string.Empty;
		// Each band divides by its own lower bound, so the scaled value starts at 1 in every band.
		if (num >= 1000 && num < 1e+6)
		{
            var k = num / 1000.0;
			bool flag = false;//防止数字超出15位
			char temp;
            // Printed with '.' whatever the device's culture.
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			// Copies characters up to the '.', then exactly one more, and stops; a whole-number
			// value has no '.' and is copied in full.
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			// The band's letter is appended after the digits.
			SetNumGUIRst += 'K';
		}
		else if (num >= 1e+6 && num < 1e+9)
		{
            var k = num / 1000000.0;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'M';
		}
		else if (num >= 1e+9 && num < 1e+12)
		{
            var k = num / 1000000000.0;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'B';

		}
		else if (num >= 999999995904 && num < 999999986991104)
		{
            // The lower bound and the divisor are the same value, so the result is at least 1 here
            // too.
            var k = num / 999999995904.0;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'T';
			
		}
		else if (num >= 999999986991104 && num < 999999984306749440)
		{
            var k = num / 999999986991104.0;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'P';
			
		}
		else if (num >= 999999984306749440 && num < 1.0000000200408773e+21)
		{
            var k = num / 999999984306749440.0;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'E';
			
		}
		else if (num >= 1.0000000200408773e+21 && num < 1.0000000138484279e+24)
		{
            var k = num / 1.0000000200408773e+21;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'Z';
			
		}
		else if (num >= 1.0000000138484279e+24 && num < 9.999999884841548e+26)
		{
            var k = num / 1.0000000138484279e+24;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'Y';
			
		}
		else if (num >= 9.999999884841548e+26 && num < 1.0000000150474662e+30)
		{
            var k = num / 9.999999884841548e+26;
			bool flag = false;//防止数字超出15位
			char temp;
            string tempp = k.ToString(CultureInfo.InvariantCulture);
			for (int i = 0; i < tempp.Length; i++)
			{
				temp = tempp[i];
				if (flag)
				{
					SetNumGUIRst += temp;
					break;
				}
				if (temp == '.') flag = true;
				SetNumGUIRst += temp;
			}
			SetNumGUIRst += 'S';
			
		}
		else
		{
			// Below 1000, or past the last band, the value is shown as a whole number with the
			// fraction dropped: 999.9 gives "999".
			SetNumGUIRst = ((long)num).ToString();
		}
		return SetNumGUIRst;
	}
	#endregion
}
