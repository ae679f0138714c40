/*
 * Shows UIMgr's tip text on enable and hides itself after 120 Update calls. This is a frame count,
 * so how long the tip stays depends on the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;
public class TipNoAd : MonoBehaviour
{
    public Text tipText;
    int time = 0;
    bool go = true;

    private void OnEnable() {
        time = 0;
        go = true;
        tipText.text = UIMgr.Instance.tipText;
    }

    // Update is called once per frame
    void Update()
    {
        if (go) {
           time++;
           if(time >= 120) {
                time = 0;
                go = false;
                gameObject.SetActive(false);
           }
        }
    }
}
