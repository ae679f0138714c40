/*
 * Chooses the boss id and skin for the current level on Start and swaps in the matching model.
 * Both tables are indexed by levelId clamped to their last entry, so later levels reuse the final
 * boss. The skin name picks both the level banner sprite and the model prefab from
 * ResourceManager, so those assets must already be loaded.
 */
using UnityEngine;
using Enums;
using DG.Tweening;
using IXTADOR.Core;

public class BaseBoss : MonoBehaviour
{
    public BossItem boss;
    public Enums.BossSkinType bossSkinType;
    // Start is called before the first frame update
    void Start()
    {
        // Clamp example: with a five-entry table, levelId 7 reads index 4.
        boss.Id = Constants.Default.BossId[AppData.Instance.levelId > Constants.Default.BossId.Length - 1 ? Constants.Default.BossId.Length - 1 : AppData.Instance.levelId];
        bossSkinType = Constants.Default.BossSkin[AppData.Instance.levelId > Constants.Default.BossSkin.Length - 1 ? Constants.Default.BossSkin.Length - 1 : AppData.Instance.levelId];
        //改模型
        var skinName = "CiWei";
        // Each case maps the enum to its own name; unlisted values keep the CiWei default.
        switch (bossSkinType)
        {
            case Enums.BossSkinType.CiWei:
                skinName = "CiWei";
                break;
            case Enums.BossSkinType.HongLong:
                skinName = "HongLong";
                break;
            case Enums.BossSkinType.HongYing:
                skinName = "HongYing";
                break;
            case Enums.BossSkinType.SheLong:
                skinName = "SheLong";
                break;
            case Enums.BossSkinType.TouKui:
                skinName = "TouKui";
                break;
            case Enums.BossSkinType.HeiLong:
                skinName = "HeiLong";
                break;
            case Enums.BossSkinType.YanZi:
                skinName = "YanZi";
                break;
            case Enums.BossSkinType.MaDi:
                skinName = "MaDi";
                break;
            case Enums.BossSkinType.UFO:
                skinName = "UFO";
                break;
            default:
                break;
        }
        UIMgr.Instance.DlgObject().GetComponent<GameDlg>().guanka.sprite = ResourceManager.Instance.GetResource<Sprite>("guanka_" + skinName);
        // Destroys the child of bossSkin named by UIMgr.bossId before the new model is
        // instantiated there.
        Destroy(GameObject.Find("bossSkin/" + UIMgr.Instance.bossId));
        boss.tanKeObj = Instantiate(ResourceManager.Instance.GetResource<GameObject>(skinName), GameObject.Find("bossSkin").transform);
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Sets the named bool through the model's AnimatorApi component with an empty completion
    /// callback.
    /// </summary>
    public void NewAnimation(string nameValue)
    {
        boss.tanKeObj.GetComponent<AnimatorApi>().SetBool(nameValue, () =>
        {
            return;
        });
    }
}
