using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Slides the side-road transforms toward their end points while move is set, and puts them back at
/// their start every time the object is enabled.
/// </summary>
public class SuccessCaidai : MonoSingleton<SuccessCaidai> {
    [Header("侧路")]
    public List<Transform> hengluList;
    [Header("测路终点")]
    public List<Vector3> targetV3;
    [Header("测路起始")]
    List<Vector3> startV3 = new List<Vector3>();
    [Header("开始移动")]
    public bool move;
    // Start is called before the first frame update
    void Start() {
        // Start positions are captured once, so hengluList must already be at its start layout
        // when this first runs.
        for (int i = 0; i < hengluList.Count; i++) {
            startV3.Add(hengluList[i].localPosition);
        }
    }

    private void OnEnable() {
        move = false;
        // Iterates startV3 rather than hengluList, so on the first enable, before Start has
        // filled it, nothing is reset.
        for (int i = 0; i < startV3.Count; i++) {
            hengluList[i].localPosition = startV3[i];
        }
    }

    // Update is called once per frame
    void Update() {
        if (move) {
            // Only the first two entries are moved, so hengluList and targetV3 need at least two
            // elements; the step is 3 units per frame, not scaled by time.
            hengluList[0].localPosition = Vector3.MoveTowards(hengluList[0].localPosition, targetV3[0], 3f);
            hengluList[1].localPosition = Vector3.MoveTowards(hengluList[1].localPosition, targetV3[1], 3f);
        }
    }

    private void OnTriggerEnter(Collider other) {
    }
}
