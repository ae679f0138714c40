/*
 * Dialog subclass of BaseDlg with only an empty constructor.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Enums;

public class NoticeDlg : BaseDlg
{


	public NoticeDlg()
	{

	}
}
