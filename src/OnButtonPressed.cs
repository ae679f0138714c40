/*
 * Handles pointer events by checking this GameObject's name. Pressing RotateBtn clears
 * MainTanks.Instance.rotateBool. Pressing CloseTeachBtn hides the tutorial and starts the player
 * moving and shooting. The up and exit handlers test the name but do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (this.gameObject.name == "RotateBtn")
        {
            MainTanks.Instance.rotateBool = false;
        }

        if (gameObject.name == "CloseTeachBtn")
        {
            RunDlg._instance.gif.enabled = false;
            RunDlg._instance.CloseTeachBtn.gameObject.SetActive(false);
            // Setting moveZ is what lets ObsItem.LateUpdate start moving obstacles.
            Player.Instance.moveZ = true;
            Player.Instance.shootingInfo.shooting = true;
        }
    }

    //当我抬起的时候
    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.gameObject.name == "RotateBtn")
        {
        }
    }

    //滑动屏幕到按钮上
    public void OnPointerExit(PointerEventData eventData)
    {
        if (this.gameObject.name == "RotateBtn")
        {
        }
    }

    private void btnBack()
    {

    }
}
