/*
 * Keeps the body kinematic and gravity-free until the player is shooting and the body is within
 * the z-distance threshold of the player, then turns gravity on once. Each activation re-arms that
 * one-shot trigger. Each frame, the object is deactivated if its x position is NaN or infinite, or
 * if it leaves the vertical bounds.
 */
using UnityEngine;

public class OnTrigger : MonoBehaviour
{
    [Header("距离")]
    private float des2;
    [Header("触发")]
    private bool changeBool = true;
    /// <summary>
    /// OnEnable sets this to 100 on each activation.
    /// </summary>
    float des = 50;
    void OnEnable()
    {
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
        des = 100;
        // Re-arming here lets a pooled object trigger again after being deactivated.
        changeBool = true;
        // A NaN or infinite x cannot be placed sensibly, so the object is disabled before it ever
        // updates.
        if (this.transform.localPosition.x >= float.MaxValue ||
                this.transform.localPosition.x <= float.MinValue ||
                    float.IsInfinity(this.transform.localPosition.x) ||
                    float.IsNaN(this.transform.localPosition.x))
        {
            this.GetComponent<Rigidbody>().useGravity = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
            this.gameObject.SetActive(false);
        }

    }
    void Update()
    {
        if (this.transform.localPosition.x >= float.MaxValue ||
                this.transform.localPosition.x <= float.MinValue ||
                    float.IsInfinity(this.transform.localPosition.x) ||
                    float.IsNaN(this.transform.localPosition.x))
        {
            this.GetComponent<Rigidbody>().useGravity = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
            this.transform.localPosition = Vector3.zero;
            changeBool = false;
            this.gameObject.SetActive(false);
        }





        // The lower bound uses world y and the upper bound uses local y, so the object is dropped
        // once it falls to -11 or rises above 15.
        if (this.transform.position.y <= -11 || this.transform.localPosition.y > 15)
        {
            if (this.GetComponent<Rigidbody>() != null)
            {
                this.GetComponent<Rigidbody>().useGravity = false;
                this.GetComponent<Rigidbody>().isKinematic = true;
            }
            this.gameObject.SetActive(false);
            changeBool = false;
        }
        // Clearing changeBool makes the gravity switch happen at most once per activation.
        if (changeBool && Player.Instance.shootingInfo.shooting)//尚未触发 并且玩家开始发射
        {
            //判断是否在玩家的范围内 在范围内则开启重力
            des2 = this.transform.position.z - Player.Instance.obj.transform.position.z;
            // The absolute gap counts objects ahead of or behind the player; for example, z 130
            // against a player at 40 gives 90, which is within 100.
            if (Mathf.Abs(des2) <= des)
            {
                this.GetComponent<Rigidbody>().useGravity = true;
                this.GetComponent<Rigidbody>().isKinematic = false;
                changeBool = false;
            }
        }

    }

}
