/*
 * Dialog with no behavior beyond BaseDlg's show and hide.
 */
using UnityEngine;

public class ListingDlg : BaseDlg
{
}
