/*
 * Shows a tank shop list with one entry per configured tank. OnShow refills entries from the tank
 * config, cloning the template item for any not yet made. It then scrolls the content toward the
 * highest unlocked level and pushes coin and diamond totals to the main layer. The hide button
 * hides the dialog only after an exit animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Enums;
using Constants;
using Object = UnityEngine.Object;

public class TankShopDlg : BaseDlg {

    /// <summary>
    /// 金币文本
    /// </summary>
    [SerializeField]
    private Text coin;

    /// <summary>
    /// 钻石文本
    /// </summary>
    [SerializeField]
    private Text diamonds;

    [SerializeField]
    private TankShopItem item;

    [SerializeField]
    private GameObject content;

    public Animation anim;

    private List<TankShopItem> items = new List<TankShopItem>();

	// Use this for initialization
	void Start () {
		
	}

    public override void OnShow(object obj)
    {
        base.OnShow(obj);

        item.gameObject.transform.parent.transform.localPosition = Vector3.zero;

        List<TankInfo> infos = MonoSingleton<ConfigManager>.Instance.tankConfig.infos;
        // Entry i is refilled if it already exists; otherwise a clone of the template is made
        // under the same parent, so entries are built once and reused on later opens.
        for (int i=0;i<infos.Count;i++)
        {
            if (items.Count>i)
            {
                items[i].OnShow(infos[i]);
            }
            else
            {
                TankShopItem newItem = Instantiate(item.gameObject, item.transform.parent).GetComponent<TankShopItem>();
                newItem.OnShow(infos[i]);
                items.Add(newItem);
                newItem.gameObject.SetActive(true);
            }            
        }

        // Scrolls only above level 5, at 273 per extra level: level 8 gives 273 * 3 = 819 over 0.5
        // s, and level 5 or lower returns to 0.
        if (AppData.Instance.curMaxTankLevel-4>1)
        {
            content.transform.DOLocalMoveY(273 * (AppData.Instance.curMaxTankLevel - 5), 0.5f);
        }
        else
        {
            content.transform.DOLocalMoveY(0, 0.5f);
        }
        
        OnRefresh();
    }

    public void OnRefresh() {
        // Writes to the main layer's texts, not to this dialog's coin and diamonds fields.
        MainLayer.Instance.coinCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.coinCount);
        MainLayer.Instance.diamondsCount.text = MonoSingleton<UIMgr>.Instance.SetNumGUI(AppData.Instance.diamonds);
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.UIBtn, false, null, 6);

        if (btn.name == "HideBtn")
        {
            anim.Play("TankShopDlg_Exit");
            // Hiding and the main layer refresh are passed as a callback to AnimListener along
            // with the exit clip's name.
            StartCoroutine(MonoSingleton<UIMgr>.Instance.AnimListener(anim, "TankShopDlg_Exit", () =>
            {
                OnHide();
                MonoSingleton<UIMgr>.Instance.GetLayer<MainLayer>(LayerId.LayerMain).OnRefresh();
            }));
        }
    }

    public override void OnHide()
    {
        base.OnHide();
    }
}
