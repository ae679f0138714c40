// The main screen's parking pad and its shop and offers: what MainLayer's pad (AirportManager,
// LayoutBox, Box, DragOnPic, DelArea, the showcase) and the shop dialogs hold.
using System;
using UnityEngine;

namespace Launcher
{
    public static partial class Scenes
    {
        static void PadTables()
        {
            Count("LayoutBox.boxes", 12);
            Count("MainLayer.quickSprites", 2);
            Build.Extra["MainLayer.airportManager"] = new[] { typeof(AirportManager) };
            Build.Extra["MainLayer.delArea"] = new[] { typeof(DelArea) };
        }

        /// <summary>Before MainLayer is filled: the pad's objects the scene places itself.</summary>
        static void PadFirst(MainLayer main, Transform canvas)
        {
        }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void PadDialog(BaseDlg dlg)
        {
        }
    }
}
