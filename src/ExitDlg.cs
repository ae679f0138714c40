/*
 * Exit confirmation dialog: every click plays the button sound, GoOnBtn closes the dialog and
 * ExitBtn quits the application.
 */
using UnityEngine;

public class ExitDlg : BaseDlg
{
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.UIBtn, false, null, 6);
        switch (btn.name)
        {
            case "GoOnBtn":
                OnHide();
                break;
            case "ExitBtn":
                Application.Quit();
                break;
        }
        
    }
}
