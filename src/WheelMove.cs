/*
 * Spins a wheel and scrolls a material's texture while the Player singleton reports moveZ.
 * OnEnable puts rotation and texture offset back to zero. Each frame, Update applies whichever
 * motions are switched on.
 */
using UnityEngine;

public class WheelMove : MonoBehaviour
{
    [Header("轮子旋转")]
    public bool rotateBool = false;
    [Header("材质转动")]
    public bool materialBool = false;

    //材质
    [Header("材质")]
    public Material material;

    float offset = 0;
    float materialOffset = 0;

    /// <summary>
    /// 轮子 正旋转变化速度
    /// </summary>
    [Header("轮子速度")]
    public float speed1 = 7f;

    /// <summary>
    /// 材质移动速度。(负向滚动)
    /// </summary>
    [Header("材质速度")]
    public float speed2 = 2.5f;

    /// <summary>
    /// 贴图材质的xy偏移量默认0,0
    /// </summary>
    private Vector2 v2 = new Vector2(0f, 0f);

    [Header("材质的正负")]
    public bool zheng = true;

    private void OnEnable()
    {
        if (rotateBool)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        if(material!=null)
        {
            offset = 0f;
            materialOffset = 0f;
            material.mainTextureOffset = v2;
        }
    }

    void Update ()
    {
        if (MonoSingleton<Player>.Instance.moveZ)
        {
            if (rotateBool)
            {
                MoveRotate();
            }

            if (materialBool)
            {
                if (material != null)
                {
                    MoveMaterial();
                }
            }
        }
    }

    /// <summary>
    /// 轮子转动
    /// </summary>
    private void MoveRotate()
    {
        // Adds speed1 degrees each frame around local X, without deltaTime, so the spin rate
        // follows frame rate.
        offset += speed1;
        transform.localRotation = Quaternion.Euler(offset, 0, 0);

        // The value is wrapped by whole turns to keep float precision, so the wheel does not jump.
        if (offset >= 9999)
        {
            // With speed1 at 7, offset reaches 10003 and wraps to 283, the same angle.
            offset %= 360;
        }
    }

    /// <summary>
    /// 材质转动
    /// </summary>
    private void MoveMaterial()
    {
        if(zheng)
        {
            // Unlike the rotation, this is scaled by deltaTime: at 2.5 the offset moves 2.5 UV
            // units per second, with zheng choosing the sign.
            materialOffset += (Time.deltaTime * speed2);
        }
        else
        {
            materialOffset -= (Time.deltaTime * speed2);
        }

        material.mainTextureOffset = new Vector2(materialOffset, 0f);

        if (materialOffset >= 9999 || materialOffset <= -9999)
        {
            // Once the offset reaches 9999 in either direction it restarts from zero.
            materialOffset = 0;
        }
    }
}
