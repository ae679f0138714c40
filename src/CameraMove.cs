/*
 * Shakes the camera in local space. Awake publishes the static _instance. Callers use Init to
 * reset the camera and choose a step count, then SetShake to start. While no shake is running,
 * Update keeps recording the rest position. While shaking, Update offsets the camera along (1,1,1)
 * by a random amount in the range -0.1 to 0.1 on each step, then returns it to rest.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{

    public static CameraMove _instance;

    private Vector3 _currentPosition; //相机的静止位置
    private float _shakeTime = 0.0f;   //震动的残余时间
    public bool _isShake;       //进入抖动
    private float _shakeCD = 0.002f; //相机颤抖频率
    private int _shakeCount = -1;

    void Awake()
    {
        //初始化成员

        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        _isShake = false;
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(20, 30);
    }


    public void Init(int num1 = 20, int num2 = 30)
    {
        _isShake = false;
        transform.localPosition = Vector3.zero;
        _currentPosition = transform.localPosition;
        // Random.Range on ints leaves out the upper bound, so Init(10, 15) picks 10 to 14 steps.
        _shakeCount = Random.Range(num1, num2);
    }

    public void SetShake()
    {
        _isShake = true;
        SDKTool.Instance.Vibrations(100);
    }

    void Update()
    {
        if (!_isShake)
        {
            _currentPosition = transform.localPosition;
            return;
        }

        // _shakeCD is 0.002 s, shorter than a frame, so in practice there is one step per frame
        // until _shakeCount runs out.
        if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
        {
            _shakeCount--;

            float offset = Random.Range(-0.1f, 0.1f);
            // The step that brings the count to 1 sets a zero offset and ends the shake. For a
            // count of 10, the steps that reach 9 down to 2 jitter (8 frames), and then the camera
            // is back at rest.
            if (_shakeCount == 1)
            {
                offset = 0;
                _isShake = false;
            }
            _shakeTime = Time.time;
            transform.localPosition = _currentPosition + Vector3.one * offset;
        }
    }
}
