/*
 * Stores two background objects and a day number set in the inspector; OnEnable and Update are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour
{
    [Header("今天没领取的背景")]
    public GameObject nowBG;
    [Header("已经领取的背景")]
    public GameObject alreadyBG;
    [Header("第几天")]
    public int index=1;

    private void OnEnable()
    {
    }

    private void Update()
    {

    }
}
