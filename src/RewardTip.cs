/*
 * Shows a reward popup and pays out on close. Show stores the index and amounts, sets the text,
 * and shows only the imgList entry at that index. Indexes 2 and 3 play an animation that hides the
 * popup; other indexes show the close button. CloseBtn hides the popup and starts the coin or
 * diamond animation for the stored index. While the popup is visible, Update spins the glow.
 */
using UnityEngine;
public class RewardTip : MonoSingleton<RewardTip>
{
    public TurntTipInfo turntTipInfo;
    public GameObject infoObj;
    public int showIndex;
    public Vector3 startPosition;
    /// <summary>
    /// Rotating by this vector turns the glow -1 degree about z each frame.
    /// </summary>
    private Vector3 v3 = new Vector3(0, 0, -1);
    public int aixin;
    public int zuanshi;
    void OnEnable()
    {
        infoObj.SetActive(false);
    }
    void Update()
    {
        if (infoObj.activeInHierarchy)
        {
            turntTipInfo.bG_Guang.transform.Rotate(v3 * 1.0f);
        }
    }
    public void CloseBtn()
    {
        infoObj.SetActive(false);
        if (showIndex == 0)
        {
            // An aixin of 0 falls back to 3 in both count arguments; Show(0, text, 5) passes 5
            // instead.
            if (aixin == 0)
            {
                UIAnimPool._instance.Create(2, startPosition, MainLayer.Instance.reliveCoinImg.gameObject, 3, 3, MainLayer.Instance.RefreshNum);
            }
            else
            {
                UIAnimPool._instance.Create(2, startPosition, MainLayer.Instance.reliveCoinImg.gameObject, aixin, aixin, MainLayer.Instance.RefreshNum);
            }
        }
        if (showIndex == 4)
        {
            // Index 4 pays 1800 × averageProfit coins.
            MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(Enums.LayerId.LayerMain).CoinCollect(AppData.Instance.averageProfit * 1800);
        }
        if (showIndex == 5)
        {
            // A zuanshi of 0 falls back to 100, with 10 as the other count.
            if (zuanshi == 0)
            {
                UIAnimPool._instance.Create(0, startPosition, MainLayer.Instance.diamondsImg.gameObject, 10, 100, MainLayer.Instance.RefreshNum);
            }
            else
            {
                UIAnimPool._instance.Create(0, startPosition, MainLayer.Instance.diamondsImg.gameObject, 10, zuanshi, MainLayer.Instance.RefreshNum);
            }
        }
        // Indexes 6 and 7 pay a fixed 50. The remaining indexes, including 1, 2 and 3, pay nothing
        // here.
        if (showIndex == 6 || showIndex == 7)
        {
            UIAnimPool._instance.Create(0, startPosition, MainLayer.Instance.diamondsImg.gameObject, 10, 50, MainLayer.Instance.RefreshNum);
        }

    }
    /// <summary>
    /// CloseBtn reads the amounts and index stored here, so Show must run first. A default of 0
    /// selects CloseBtn's fallback amounts.
    /// </summary>
    public void Show(int _showIndex, string str, int _aixin = 0, int _zuanshi = 0)
    {
        aixin = _aixin;
        zuanshi = _zuanshi;
        showIndex = _showIndex;
        turntTipInfo.bG_Guang.SetActive(true);
        turntTipInfo.tipText.gameObject.SetActive(true);
        turntTipInfo.tipText.text = str;
        // The close button is hidden first and shown again only for indexes other than 2 and 3.
        turntTipInfo.closeTipBtn.SetActive(false);
        infoObj.SetActive(true);
        MonoSingleton<UIMgr>.Instance.UICaiDai();
        // If showIndex is outside imgList, every image is hidden and the close button stays
        // hidden.
        for (int i = 0; i < turntTipInfo.imgList.Count; i++)
        {
            if (i == showIndex)
            {
                turntTipInfo.imgList[i].SetActive(true);
                if (showIndex==2)
                {
                    turntTipInfo.bG_Guang.SetActive(false);
                    turntTipInfo.tipText.gameObject.SetActive(false);
                    turntTipInfo.anim1.Play("SkillTipDlg2");                    
                    // AnimListener's callback hides the popup when the clip ends. CloseBtn is not
                    // called, so these indexes pay no reward.
                    StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(turntTipInfo.anim1, "SkillTipDlg2", () =>
                   {
                       infoObj.SetActive(false);
                   }));
                }
                else if(showIndex == 3)
                {
                    turntTipInfo.bG_Guang.SetActive(false);
                    Debug.Log(444);
                    turntTipInfo.tipText.gameObject.SetActive(false);
                    turntTipInfo.anim2.Play("SkillTipDlg2");
                    StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(turntTipInfo.anim2, "SkillTipDlg2", () =>
                    {
                        infoObj.SetActive(false);
                    }));
                }
                else
                {
                    turntTipInfo.closeTipBtn.SetActive(true);
                }

            }
            else
            {
                turntTipInfo.imgList[i].SetActive(false);
            }
        }
    }
}
