/*
 * Pulses an image at a random local position. The image fades in and grows from 0 to 1, then fades
 * out and shrinks back to 0. Each time it reaches 0, it jumps to a new point inside
 * [x1,x2]×[y1,y2]. OnEnable places it once and starts it at a random phase T between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 过关窗口闪
/// </summary>
public class LevelShake : MonoBehaviour
{
    public Image shake;
    public float x1;
    public float x2;
    public float y1;
    public float y2;
    bool isRandom;
    bool isChange;
    float X;
    float Y;
    float T;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        isRandom = false;
        isChange = true;
        // T is both the alpha and the uniform scale of the image. isChange starts true, so the
        // first pulse rises from this random T.
        T = Random.Range(0f, 1f);
        X = Random.Range(x1, x2);
        Y = Random.Range(y1, y2);
        transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
        shake.color = new Color(1f, 1f, 1f, T);
        shake.transform.localScale = new Vector3(0F, 0f, 1f);
    }
    // Update is called once per frame
    void Update()
    {
        if (isRandom)
        {
            isRandom = false;
            X = Random.Range(x1, x2);
            Y = Random.Range(y1, y2);
            transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
            // isChange is already true here, so the scale set on this line is replaced later in
            // the same Update.
            shake.transform.localScale = new Vector3(T, T, 1f);
        }
        if (isChange)
        {
            // At 0.01 per frame, a rise or fall takes about 100 frames, so one full pulse takes
            // roughly 200 frames and depends on frame rate.
            T += 0.01f;
            if (T >= 1)
            {
                shake.color = new Color(1f, 1f, 1f, 1f);
                shake.transform.localScale = new Vector3(1f, 1f, 1f);
                isChange = false;
            }
            else
            {
                shake.color = new Color(1f, 1f, 1f, T);
                shake.transform.localScale = new Vector3(T, T, 1f);
            }
        }
        else 
        {
            T -= 0.01f;
            if (T <= 0)
            {
                shake.color = new Color(1f, 1f, 1f, 0f);
                shake.transform.localScale = new Vector3(0F, 0F, 1f);
                isChange = true;
                isRandom = true;

            }
            else
            {
                shake.color = new Color(1f, 1f, 1f, T);
                shake.transform.localScale = new Vector3(T, T, 1f);
            }
        }
    }
}
