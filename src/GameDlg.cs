using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog root's view of the level: guanka shows the current boss badge.
/// </summary>
public class GameDlg : MonoBehaviour
{
    public Image guanka;
}
