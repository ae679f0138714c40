/*
 * One wheel slot. Its red highlight is hidden on enable. Play shows and plays the highlight, and
 * when the animation ends it hides it again and calls Turntable's RewardInfo.
 */
using UnityEngine;
/// <summary>
/// 转盘的八个图标
/// </summary>

public class TurntableItem : MonoBehaviour
{
    public Animation red;
    public int id;

    public GameObject obj;
    private void OnEnable() {
        red.gameObject.SetActive(false);
    }

    public void Play() {
        red.gameObject.SetActive(true);
        red.Play("Red");
        StartCoroutine(UIMgr.Instance.AnimListener(red, "Red", () => {
            red.gameObject.SetActive(false);
            Turntable.Instance.RewardInfo();
        }));


        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
