using UnityEngine;

/// <summary>
/// 资源不足窗口
/// </summary>
public class LackTipDlg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
