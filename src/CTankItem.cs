/*
 * One cell of the tank selection list. Ids 0 and 28 are blank cells: Info hides their icon, lock
 * and check mark, and Update skips them. For every other id, Info loads the sprite
 * TankSprites/{id} and shows it black with a lock unless AppData.Instance.tankIds contains the id.
 * Update sets the check mark each frame by comparing the id with AppData.Instance.curTank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTankItem : MonoBehaviour
{
    public int id = 0;

    public Image tankIcon;

    [Header("是否解锁")]
    public bool isLook = false;

    [Header("锁头")]
    public GameObject lookImg;

    [Header("已经选择图标")]
    public GameObject selectOk;

    [Header("放大缩小的节点")]
    public Transform infoObj;

    public void Info(int _id)
    {
        id = _id;
        if (id == 0 || id == 28)
        {
            tankIcon.gameObject.SetActive(false);
            lookImg.SetActive(false);
            selectOk.SetActive(false);
        }
        else
        {
            // The unlock state is read again on every Info call, so calling Info a second time
            // picks up newly unlocked tanks.
            isLook = AppData.Instance.tankIds.Contains(id);
            tankIcon.sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", id));
            if (!isLook)
            {
                tankIcon.color = Color.black;
                lookImg.SetActive(true);
            }
            else
            {
                tankIcon.color = Color.white;
                lookImg.SetActive(false);
            }
        }
    }

    void Update()
    {
        if (id == 0 || id == 28)
        {
            return;
        }

        if (id == AppData.Instance.curTank)
        {
            selectOk.SetActive(true);
        }
        else
        {
            selectOk.SetActive(false);
        }
    }


}
