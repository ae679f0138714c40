/*
 * Shows a frames-per-second reading in a UI Text, recomputed after each UpdateInterval seconds of
 * real time.
 */
using UnityEngine;
using UnityEngine.UI;

//手机调试工具
public class ShowFPS : MonoBehaviour {

    private float _lastInterval;
    private int _frames = 0;
    private float _fps;
    public float UpdateInterval = 0.5f;

    public Text FPS;

    // Use this for initialization
    void Start() {
        _frames = 0;
    }

    // Update is called once per frame
    void Update() {
        _frames++;
        if (Time.realtimeSinceStartup > _lastInterval + UpdateInterval) {
            // Averages over the elapsed window: 30 frames in 0.5 seconds gives 60.00.
            // realtimeSinceStartup is not affected by timeScale.
            _fps = _frames / (Time.realtimeSinceStartup - _lastInterval);
            _frames = 0;
            _lastInterval = Time.realtimeSinceStartup;
        }
        // The text is written every frame, but its value only changes when a window closes.
        FPS.text = _fps.ToString("f2");
    }
}
