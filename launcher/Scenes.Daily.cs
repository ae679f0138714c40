// The daily and collection screens: sign-in, turntable, tasks, skins, tank choice, the status bar,
// settings, guides and localised captions.
using System;
using UnityEngine;

namespace Launcher
{
    public static partial class Scenes
    {
        static void DailyTables()
        {
            Count("TopLeft.redList", 3);
            Count("SkinInfo.bulletSpriteList", Bullets);
            Build.Extra["MainLayer.topLeft"] = new[] { typeof(TopLeft) };
            Build.Extra["MainLayer.skinInfo"] = new[] { typeof(SkinInfo) };
            Build.Off.Add("MainLayer.skinInfo");
        }

        /// <summary>Before MainLayer is filled: the panels and guides the scene places itself.</summary>
        static void DailyFirst(MainLayer main, Transform canvas)
        {
        }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void DailyDialog(BaseDlg dlg)
        {
        }
    }
}
