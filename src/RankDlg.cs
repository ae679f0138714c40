using UnityEngine;
using Enums;
using UnityEngine.UI;

public class RankDlg : BaseDlg
{

    public RankDlg()
    {
    }
}
