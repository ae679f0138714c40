/*
 * On enable, positions the portrait container by the selected character id, keeping x and z. Ids
 * up to 8 set y to 0, and higher ids set y to 294.
 */
using UnityEngine;
using DG.Tweening;

public class PeopleInfo : MonoBehaviour
{
    public Transform content;//角色头像父节点

    private void OnEnable()
    {
        if (AppData.Instance.peopleId <= 8)
        {
            content.localPosition = new Vector3(content.localPosition.x, 0, content.localPosition.z);
        }
        if (AppData.Instance.peopleId > 8)
        {
            content.localPosition = new Vector3(content.localPosition.x, 294, content.localPosition.z);
        }
    }

    void Update()
    {

    }
}
