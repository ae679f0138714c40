/*
 * Shows the coins earned while away and pays them out through the main layer in one of three ways:
 * plain, doubled for 25 diamonds, or multiplied by five after a video ad. OnShow fills tempCoin,
 * either from averageProfit × switchTime when passed "1", or through OfflineCoin. OfflineCoin
 * rebuilds averageProfit from the occupied slots and multiplies it by the capped absence time. The
 * button handler pays from tempCoin, so OnShow must run first. SetNumGUI turns the amount into a
 * short label with a thousand-based suffix.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Enums;

public class OfflineDlg : BaseDlg
{

	[SerializeField] Text offlineCoin;
	[SerializeField] GameObject freeBtn;
	[SerializeField] GameObject adFreeBtn;
	/// <summary>
	/// Holds the coins to award; it is set in OnShow and read by every paying button.
	/// </summary>
	double tempCoin;

	void Start()
	{

	}

	public override void OnShow(object obj)
	{
		base.OnShow(obj);
		SDKTool.Instance.UMStatistics(3, "离线奖励页面展示");
		// obj must be a string or null, or the cast throws. "1" selects the switchTime amount, and
		// anything else, including null, runs the offline calculation.
		if ((string)obj == "1") 
		{
			tempCoin = (double)AppData.Instance.averageProfit * AppData.Instance.switchTime;
		}
		else
		{
            OfflineCoin();
        }
		
		offlineCoin.text = SetNumGUI(tempCoin);
	}

	public void OnBtnListener(GameObject btn)
	{
		switch (btn.name)
		{
			case "HideBtn":
				// Collects the base amount at no cost.
				MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(tempCoin);
				OnHide();
				break;
			case "OfflineBtn":
				SDKTool.Instance.UMStatistics(4, "离线奖励钻石翻倍");
				// Doubling costs 25 diamonds, which are also counted toward the diamond-spending
				// task. With fewer diamonds, the get-diamonds panel opens and this dialog stays
				// open.
				if (AppData.Instance.diamonds >= 25f)
				{
					AppData.Instance.diamonds -= 25d;
					MonoSingleton<UIMgr>.Instance.AddTaskNum(TaskIndex.addDia, 25);
					MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(tempCoin * 2);
					OnHide();
				}
				else
				{
					MonoSingleton<UIMgr>.Instance.getDiamonds.SetActive(true);
				}
				break;
			case "AdOfflineBtn":
				SDKTool.Instance.UMStatistics(5, "离线奖励广告翻倍");
				// Reward and close run only inside the ad callback, so tempCoin × 5 is paid only
				// if SDKTool calls it back.
				SDKTool.Instance.ShowAd(AdType.Video.ToString(), "400001", new System.Action(() =>
                {
                    MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(LayerId.LayerMain).CoinCollect(tempCoin * 5);
                    OnHide();
                }));
				break;
			default:
				// Only names not matched above play the click sound here.
				MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn);
				break;
		}
	}
    public void OfflineCoin()
    {
        // Keeps only slots with a positive id; zero and negative entries add nothing to the
        // profit.
        List<int> airRt = new List<int>();
        airRt.Clear();
        for (int i = 0; i < AppData.Instance.airIds.Count; i++)
        {
            if (AppData.Instance.airIds[i] > 0)
            {
                airRt.Add(AppData.Instance.airIds[i]);
            }
        }
        if (airRt.Count > 0)
        {
            // Profit starts at 1 and adds, for each slot id n, the whole part of 25 × 2^(n−1) /
            // (50.4 / (n + 8.6) + 1). For n = 1 that is 25 / 6.25 = 4; for n = 2 it is 50 / 5.755
            // ≈ 8.69, giving 8. So ids [1, 2, 0] give 1 + 4 + 8 = 13.
            float growOne = 1;
            for (int i = 0; i < airRt.Count; i++)
            {
                growOne += (long)(Mathf.Pow(2, airRt[i] - 1) * 25f / (50.4f / (airRt[i] + 8.6f) + 1));}
            // If no slot is occupied, this is skipped and averageProfit keeps its earlier value.
            AppData.Instance.averageProfit = (long)growOne;
        }
        // The time is capped at 5400. With averageProfit 13 and outSpanTime 6000, the award is
        // 5400 × 13 = 70200.
        if (AppData.Instance.outSpanTime < 5400)
        {
            tempCoin = AppData.Instance.outSpanTime * (double)AppData.Instance.averageProfit;
        }
        else
        {
            tempCoin = 5400 * AppData.Instance.averageProfit;
        }
    }

    /// <summary>
    /// Scales by 1000 per suffix step (K, M, B, T, P, E, Z, Y, S) and keeps at most one digit after
    /// the point, truncating rather than rounding.
    /// </summary>
    public string SetNumGUI(double num)
    {

        string numGUI = string.Empty;
        // Each branch copies characters of d (printed with '.' whatever the device's culture) until
        // the one after '.'. A whole quotient has no '.', so 5000 gives "5K".
        if (num >= 1000 && num < 1000000)
        {
            // Here d lies in [1, 1000): 1999 gives 1.999 and the label "1.9K", and 15300 gives
            // "15.3K".
            double d = num / 1000;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'K';
        }
        else
        if (num >= 1000000 && num < 1000000000)
        {
            // 1234567 gives d = 1.234567 and the label "1.2M".
            double d = num / 1000000;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'M';
        }
        else
        if (num >= 1000000000 && num < 1000000000000)
        {
            double d = num / 1000000000;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'B';
        }
        else
        if (num >= 1000000000000f && num < 1000000000000000f)
        {
            double d = num / 1000000000000f;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'T';
        }
        else
        if (num >= 1000000000000000f && num < 1000000000000000000f)
        {
            double d = num / 1000000000000000f;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'P';
        }
        else
        if (num >= 1000000000000000000f && num < 1000000000000000000000f)
        {
            double d = num / 1000000000000000000f;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'E';
        }
        else
        if (num >= 1000000000000000000000f && num < 1000000000000000000000000f)
        {
            double d = num / 1000000000000000000000f;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'Z';
        }
        else
        if (num >= 1000000000000000000000000f && num < 1000000000000000000000000000f)
        {
            double d = num / 1000000000000000000000000f;
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'Y';
        }
        else
        if (num >= 1000000000000000000000000000f && num < 1000000000000000000000000000000f)
        {
            double d = num / (1000000000000000000000000000f);
            bool flag = false;
            foreach (char item in d.ToString(CultureInfo.InvariantCulture))
            {
                if (flag)
                {
                    numGUI += item;
                    break;

                }
                if (item == '.')
                {
                    flag = true;
                }
                numGUI += item;

            }
            numGUI += 'S';
        }
        else
        {
            // Values under 1000, including negatives, print as a whole number with the fraction
            // dropped, so 999.7 gives "999".
            numGUI = ((long)num).ToString();
        }
        return numGUI;
    }
}
