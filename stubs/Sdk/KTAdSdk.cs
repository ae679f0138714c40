// Stand-in for the IXTADOR.KTAdSdk dialog dispatcher: the behaviour base whose OnInit the
// dispatcher calls when the object starts and whose OnDlgEvent gets the SDK dialogs' button
// events, the (empty) dialog data, and the button events SDKDlg handles.
using System;
using UnityEngine;

namespace IXTADOR.KTAdSdk
{
    public class IDispatchBehavior : MonoBehaviour
    {
        bool initialised;

        /// <summary>The dispatcher's OnInit, once per object. A subclass with its own Start calls base.Start().</summary>
        protected virtual void Start()
        {
            if (initialised) return;
            initialised = true;
            Debug.Log("KTAdSdk OnInit " + GetType().Name + ": " + OnInit(new DlgData()));
        }

        public virtual bool OnInit(DlgData dlgData) { return true; }

        public virtual bool OnDlgEvent(Enum eventType, object lParam = null, object rParam = null) { return true; }

        /// <summary>A button event of the SDK's own dialogs, sent to every dispatch behaviour in the scene.</summary>
        public static void Dispatch(ButtonType button)
        {
            foreach (IDispatchBehavior behavior in FindObjectsOfType<IDispatchBehavior>()) behavior.OnDlgEvent(button, button);
        }
    }

    public class DlgData { }

    public enum ButtonType
    {
        tuichu, fishingSceneOpen, fishingSceneShow,
        mainSceneAdShow, mainSceneAdBtn, mainSceneCandyShow, mainSceneCandyBtn, mainSceneTankShow, mainSceneTankBtn, mainSceneTank5Btn,
        mainSceneSkinShow, mainSceneSkinBtn, mainSceneSkinTankBtn, mainSceneSkinPlayerBtn, mainSceneSkinTankAdBtn, mainSceneSkinWeaponAdBtn,
        mainSceneSkinPlayerAdBtn, mainSceneSkinHidBtn,
        mainSceneManagerShow, mainSceneManagerbtn, mainSceneManagerdelectbtn, mainSceneManagerdelectnewbtn, mainSceneManagerSkinShow,
        mainSceneManagerSkinBtn, mainSceneManagerCandyShow, mainSceneManagerCandyBtn, mainSceneManagerBtnShow, mainSceneManagerBtnok,
        mainSceneManagerBtn,
        mainSceneTaskBtn, mainSceneTaskBtnShow, mainSceneTask2Show, mainSceneTask3Show,
        mainScenePaiHangBangBtn, mainSceneActivityBtn, mainSceneTanksTechnology, mainSceneTanksLevel, mainSceneManagerSkinHidBtn,
        peopleAd, peopleAdGetBtn,
        winDlgFishingOpen, winDlgFishingClick, winDlgToMainScene, winDlgDisCandyBtn, winDlgTripleCandyBtn, winDlgLuckyBoxBtn,
        winDlgLuckyBoxAdBtn, winDlgLuckyBoxGoldBtn, winDlgLuckyBoxCandyBoxGoldBtn, winDlgCandyBoxAdBtn, winDlgCandyBoxGoldBtn,
    }
}
