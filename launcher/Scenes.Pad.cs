// The main screen's parking pad and its shop and offers: what MainLayer's pad (AirportManager,
// LayoutBox, Box, DragOnPic, DelArea, the showcase) and the shop dialogs hold.
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Scenes
    {
        static void PadTables()
        {
            Count("LayoutBox.boxes", 4);
            Count("MainLayer.quickSprites", 2);
            Build.Off.Add("AirportManager.boxItem");
            Build.Extra["Box.tankCoin"] = new[] { typeof(Text) };
            Build.Extra["MainLayer.getTankCoin"] = new[] { typeof(Animator) };
            Build.Extra["TankShopItem.tankImg"] = new[] { typeof(Animator) };
            Build.Extra["MergeDlg.hide"] = new[] { typeof(Text) };
            // The merge particle is a template (saved inactive); each clone removes itself.
            Build.Off.Add("Box.mergePlanePartic");
            Build.Extra["Box.mergePlanePartic"] = new[] { typeof(DestroyParticle) };
        }

        /// <summary>Before MainLayer is filled: the pad's objects the scene places itself.</summary>
        static void PadFirst(MainLayer main, Transform canvas)
        {
            // The pad: each slot's container is the drop target tagged "Box" (its tank is a child).
            GameObject pad = Build.Child(main.transform, "airportManager", typeof(CanvasGroup), typeof(AirportManager));
            main.airportManager = pad.GetComponent<CanvasGroup>();
            foreach (Box box in Build.Fill(pad.GetComponent<AirportManager>()).GetComponentsInChildren<Box>(true)) box.airPort.tag = "Box";
            // The recycle area (its first child plays the cloud) and the equip area over the showcase.
            GameObject del = Build.Child(main.transform, "delArea", typeof(Image), typeof(DelArea));
            del.tag = "DelArea";
            Build.Child(del.transform, "cloud", typeof(Animator));
            Set(main, "delArea", del);
            Build.Child(main.transform, "AirportMain", typeof(Image)).tag = "AirportMain";
            // The airdrop icon is the button its handler hides.
            GameObject airdrop = Build.Child(main.transform, "Airdrop");
            airdrop.SetActive(false);
            Set(main, "airdrop", airdrop);
            // Each boost's timer stands under its point, which MainLayer hides when the time runs out.
            foreach (string[] p in new[] { new[] { "quickPoint", "doubleTime" }, new[] { "profitPoint", "fiveTime" } })
            {
                GameObject point = Build.Child(main.transform, p[0]);
                Set(main, p[0], point);
                Set(main, p[1], Build.Child(point.transform, p[1], typeof(Text)).GetComponent<Text>());
            }
            // The shop is a scene dialog under Dlg: buying refreshes it before it was ever opened.
            GameObject shop = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UIs/Dlgs/TankShopDlg"), canvas.Find("Dlg"));
            shop.name = "TankShopDlg";
            shop.SetActive(false);
            // Where a dragged tank is lifted while the merge guide runs, and the stats panel.
            Build.Fill(Build.Child(canvas, "OutPoint", typeof(OutPoint)).GetComponent<OutPoint>());
            Attribute stats = Build.Child(canvas, "Attribute", typeof(Attribute)).GetComponent<Attribute>();
            stats.date = tankConfig;
            Build.Fill(stats);
        }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void PadDialog(BaseDlg dlg)
        {
            // Reward rows, which the dialog shows or hides through each text's parent.
            if (dlg is UpgradeDlg)
                foreach (string row in new[] { "coin", "diamonds" })
                    Set(dlg, row, Build.Child(Build.Child(dlg.transform, row + "Row").transform, row, typeof(Text)).GetComponent<Text>());
            // The close button that shows after a delay.
            if (dlg is AdvancedDlg) Set(dlg, "hideBtn", Build.Child(dlg.transform, "HideBtn"));
            // The shop's list: the item template (saved inactive) under the scrolled content.
            if (dlg is TankShopDlg)
            {
                GameObject item = Build.Child(Build.Child(dlg.transform, "content").transform, "item", typeof(TankShopItem));
                item.SetActive(false);
                Set(item.GetComponent<TankShopItem>(), "adBtn", Build.Child(item.transform, "AdBtn"));
                Set(dlg, "item", Build.Fill(item.GetComponent<TankShopItem>()));
            }
            // The new tank's holder: its second child (name and stats) shows once the reveal ends.
            if (dlg is MergeDlg) foreach (string part in new[] { "tank", "info" }) Build.Child(Build.Child(dlg.transform, "plane").transform, part);
        }
    }
}
