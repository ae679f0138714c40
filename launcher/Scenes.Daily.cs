// The daily and collection screens: sign-in, turntable, tasks, skins, tank choice, the status bar,
// settings, guides and localised captions.
using System;
using System.Collections.Generic;
using System.Linq;
using Constants;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Scenes
    {
        /// <summary>The title caption of each screen: a LocalizationText holding #key# (src/Config/LanguageConfig.csv).</summary>
        static readonly Dictionary<Type, string> captions = new Dictionary<Type, string>
        {
            { typeof(SetDlg), "set" }, { typeof(SignInDlg), "signIn" }, { typeof(ExitDlg), "exit" }, { typeof(Turntable), "turntable" },
            { typeof(TaskInfo), "task" }, { typeof(SkinInfo), "skin" }, { typeof(ChooseTanke), "chooseTank" },
        };

        /// <summary>
        /// Fills Build's tables, keyed "Type.field", before any daily screen is filled. The numbers
        /// given to Count are the list lengths the code indexes.
        /// </summary>
        static void DailyTables()
        {
            Count("TopLeft.redList", 3);
            Count("SkinInfo.bulletSpriteList", Bullets);
            Count("SkinInfo.bgList", 4);
            Count("SkinInfo.btnImg", 2);
            Count("SkinInfo.shipeiTransList", 2);
            Count("Turntable.turntableItemList", 8);
            Count("Turntable.typeList", 6);
            Count("TaskInfo.btnStateList", 4);
            Count("TaskInfo.redList", 2);
            Count("ShowBullet.bulletList", Bullets);
            // A count of 0 never lengthens a list that exists. If the field is null, FillObject
            // gives it an empty list or array.
            foreach (string list in new[] { "TaskInfo.dayItemList", "TaskInfo.achievementItemList", "ChooseTanke.cTankItemList", "ScrollHelper.skinInfoList" })
                Count(list, 0);
            // Every one of these fields is set by hand in DailyFirst, so Fill must not make
            // children for them.
            foreach (string wired in new[] { "Turntable.btnList", "TaskItem.playBtn", "TaskItem.haveBtn", "ChooseTanke.chooseBtn", "ScrollHelper.listItem" })
                Build.Skip.Add(wired);
            // A child made for one of these fields also gets the listed components. Any from the
            // game's assembly are filled one level deeper.
            Build.Extra["MainLayer.topLeft"] = new[] { typeof(TopLeft) };
            Build.Extra["TaskInfo.taskItem"] = new[] { typeof(TaskItem) };
            Build.Extra["ChooseTanke.item"] = new[] { typeof(CTankItem) };
            Build.Extra["ChooseTanke.scrollHelper"] = new[] { typeof(ScrollRect) };
            Build.Extra["SkinItem.texiao"] = new[] { typeof(ParticleSystem) };
            // The task row and tank item children are saved inactive.
            Build.Off.Add("TaskInfo.taskItem");
            Build.Off.Add("ChooseTanke.item");
        }

        /// <summary>Before MainLayer is filled: the panels and guides the scene places itself.</summary>
        static void DailyFirst(MainLayer main, Transform canvas)
        {
            // The canvas must sit directly under the object holding UIMgr; otherwise mgr is null
            // and the next lines throw.
            UIMgr mgr = canvas.parent.GetComponent<UIMgr>();
            // The reward pop-up: what infoObj hides when it closes is inside it.
            RewardTip tip = canvas.Find("RewardTip").GetComponent<RewardTip>();
            // Made under the tip, so hiding infoObj hides the whole pop-up body.
            Transform info = Build.Child(tip.transform, "infoObj").transform;
            tip.infoObj = info.gameObject;
            tip.turntTipInfo = new TurntTipInfo
            {
                bG_Guang = Build.Child(info, "bG_Guang"),
                imgList = Enumerable.Range(0, Build.Counts["TurntTipInfo.imgList"]).Select(i => Build.Child(info, "imgList" + i)).ToList(),
                closeTipBtn = Build.Child(info, "closeTipBtn"),
                anim1 = Nest(info, "anim1", typeof(Animation)).GetComponent<Animation>(),
                anim2 = Nest(info, "anim2", typeof(Animation)).GetComponent<Animation>(),
                tipText = Nest(info, "tipText", typeof(Text)).GetComponent<Text>(),
            };
            Turntable wheel = mgr.turntable.GetComponent<Turntable>();
            // The three buttons must already exist under the turntable. The list holds them in the
            // order Free, Diamonds, Ad.
            wheel.btnList = new[] { "FreeBtn", "DiamondsBtn", "AdBtn" }.Select(n => wheel.transform.Find(n).GetComponent<Button>()).ToList();

            TaskInfo tasks = mgr.taskInfo.GetComponent<TaskInfo>();
            TaskItem row = tasks.taskItem.GetComponent<TaskItem>();
            // The row's buttons are looked up by the names they have under the row.
            row.playBtn = row.transform.Find("PlayBtn").gameObject;
            row.haveBtn = row.transform.Find("HvaeBtn").gameObject;
            // The content objects are moved under their scroll views.
            tasks.dayContent.SetParent(tasks.dayScrollView.transform, false);
            tasks.achievementContent.SetParent(tasks.achievementScrollView.transform, false);

            // The carousel: a view one page wide over 28 pages; a drag from it to lv (or tankeName), half a
            // page to its left (right), turns one page on.
            ChooseTanke choose = mgr.chooseTanke.GetComponent<ChooseTanke>();
            choose.chooseBtn = choose.transform.Find("ChooseBtn").gameObject;
            // Both casts throw unless these objects have RectTransforms.
            RectTransform content = (RectTransform)choose.content, view = (RectTransform)choose.scrollHelper.transform;
            content.SetParent(view, false);
            // The scroll helper and the ScrollRect are given the same content object.
            choose.scrollHelper.listItem = content.gameObject;
            choose.scrollHelper.GetComponent<ScrollRect>().content = content;
            // With Page at 400, the view is 400 wide and the content is 11200 wide.
            view.sizeDelta = new Vector2(Page, 300);
            content.sizeDelta = new Vector2(Page * 28, 300);
            // This puts lv at x -200 and tankeName at x 200, both 250 below the view's centre.
            choose.lv.transform.localPosition = new Vector3(-Page / 2, -250, 0);
            choose.tankeName.transform.localPosition = new Vector3(Page / 2, -250, 0);

            Caption(wheel.transform, captions[typeof(Turntable)]);
            Caption(tasks.transform, captions[typeof(TaskInfo)]);
            Caption(choose.transform, captions[typeof(ChooseTanke)]);
            main.skinInfo = Skins(main.transform).gameObject;

            // The guides, each lifting its targets above a dimmed background.
            Transform pad = Build.Child(Build.Child(main.transform, "airportManager").transform, "layoutBox").transform;
            // The guides form a chain through lastId: BuyTankBtn comes first (None), then
            // SynthesisTank, then StartBtn.
            main.guideBuyTankBtn = Guide<GuideBuyTankBtn>(main.transform, GuideId.BuyTankBtn, GuideId.None, g => g.target = Build.Child(main.transform, "BuyTankBtn"));
            Guide<GuideSynthesisTank>(main.transform, GuideId.SynthesisTank, GuideId.BuyTankBtn, g =>
            {
                g.target = Build.Child(pad, "boxes0");
                g.target2 = Build.Child(pad, "boxes1");
            });
            Guide<GuideStartBtn>(main.transform, GuideId.StartBtn, GuideId.SynthesisTank, g => g.target = Build.Child(main.transform, "StartBtn"));
        }

        /// <summary>
        /// One carousel page in pixels. It sets both the view width and the drag targets' offsets.
        /// </summary>
        const float Page = 400;

        static void Caption(Transform parent, string key)
        {
            // Reuses an existing "title" child. A key of "set" gives the text "#set#".
            Build.Child(parent, "title", typeof(LocalizationText)).GetComponent<LocalizationText>().text = "#" + key + "#";
        }

        static T Guide<T>(Transform parent, GuideId id, GuideId last, Action<T> targets) where T : BaseGuide
        {
            // The object is named from the id, so GuideId.StartBtn gives "guideStartBtn".
            T guide = Build.Add<T>(Build.Child(parent, "guide" + id));
            guide.id = id;
            guide.lastId = last;
            guide.backGround = Build.Child(guide.transform, "backGround", typeof(Image));
            Set(guide, "GuideFinger", Build.Child(guide.backGround.transform, "GuideFinger", typeof(Image)));
            Set(guide, "tip", Build.Child(guide.backGround.transform, "tip", typeof(Image)));
            // Targets and background are set before Fill, so Fill finds them non-null and makes no
            // extra children for them.
            targets(guide);
            Build.Fill(guide);
            // The background is hidden only after Fill, so the guide starts with nothing dimmed.
            guide.backGround.SetActive(false);
            return guide;
        }

        /// <summary>SkinInfo: a list view per tab (people, bullets, dances), each cell a SkinItem button.</summary>
        static SkinInfo Skins(Transform main)
        {
            SkinInfo skins = Build.Add<SkinInfo>(Build.Child(main, "skinInfo"));
            // Makes n cells named name+i under "<name>ScrollView". Cells at odd indices (1, 3, 5,
            // ...) are marked as diamond purchases.
            Func<string, UIItemType, int, List<SkinItem>> tab = (name, type, n) =>
            {
                Transform view = Build.Child(skins.transform, name + "ScrollView").transform;
                return Enumerable.Range(0, n).Select(i =>
                {
                    SkinItem cell = Build.Add<SkinItem>(Build.Child(view, name + i));
                    cell.uIItemType = type;
                    cell.index = i;
                    cell.diamBuyBool = i % 2 == 1;
                    cell.lockImg = Build.Child(cell.transform, "lockImg");
                    cell.lockImgAnim = Build.Add<Animation>(cell.lockImg);
                    cell.diamBuyBtn = Build.Child(cell.transform, "diamBuyBtn");
                    cell.diamNum = Build.Add<Text>(Build.Child(cell.diamBuyBtn.transform, "diamNum"));
                    // Fill runs after the hand-set fields, so it fills only the ones left empty,
                    // such as adBuyBtn and signText.
                    Build.Fill(cell);
                    // These three objects start hidden, including the two that Fill just made.
                    foreach (GameObject hidden in new[] { cell.diamBuyBtn, cell.adBuyBtn, cell.signText }) hidden.SetActive(false);
                    // The whole cell acts as the button and calls BtnClick.
                    cell.gameObject.AddComponent<Button>().onClick.AddPersistentListener(cell, "BtnClick");
                    return cell;
                }).ToList();
            };
            skins.peopleItemList = tab("people", UIItemType.peopleItem, People);
            skins.bulletItemList = tab("bullet", UIItemType.bulletItem, Bullets);
            skins.animItemList = tab("anim", UIItemType.animItem, Dances);
            // These find the views that tab made. typeInfo lists them in tab order: people,
            // bullet, anim.
            skins.peopleScrollView = skins.transform.Find("peopleScrollView");
            skins.bulletScrollView = skins.transform.Find("bulletScrollView");
            skins.animScrollView = skins.transform.Find("animScrollView");
            skins.typeInfo = new List<GameObject> { skins.peopleScrollView.gameObject, skins.bulletScrollView.gameObject, skins.animScrollView.gameObject };
            Caption(skins.transform, captions[typeof(SkinInfo)]);
            Build.Fill(skins);
            // Saved inactive after filling, so the skin screen starts closed.
            skins.gameObject.SetActive(false);
            return skins;
        }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void DailyDialog(BaseDlg dlg)
        {
            string key;
            // Only the dialog types listed in captions get a title.
            if (captions.TryGetValue(dlg.GetType(), out key)) Caption(dlg.transform, key);
            Transform t = dlg.transform;
            if (dlg is SetDlg)
            {
                Build.Add<Canvas>(dlg.gameObject);
                foreach (string name in new[] { "music", "power", "shock" })
                {
                    // The toggles are named by capitalising the first letter, for example "music"
                    // gives "MusicToggle". Each has a "switch" child with an Animator.
                    GameObject toggle = Build.Child(t, char.ToUpper(name[0]) + name.Substring(1) + "Toggle", typeof(Toggle));
                    Build.Child(toggle.transform, "switch", typeof(Animator));
                    Set(dlg, name, toggle.GetComponent<Toggle>());
                }
            }
            SignInDlg sign = dlg as SignInDlg;
            if (sign != null)
            {
                sign.haveBtn = Build.Child(t, "haveBtn");
                Build.Child(sign.haveBtn.transform, "OkBtn");
                Build.Child(sign.haveBtn.transform, "AdBtn");
                // Seven days named day1 to day7, with index running from 1, each filled as it is
                // made.
                sign.dayItemList = Enumerable.Range(1, 7).Select(i =>
                {
                    DayItem day = Build.Add<DayItem>(Build.Child(t, "day" + i));
                    day.index = i;
                    return Build.Fill(day);
                }).ToList();
            }
            if (dlg is StatusBarDlg)
            {
                // The bar slides out with its buttons; SDKDlg finds the badges by these paths.
                Transform bar = Build.Child(t, "statusBarInfoAnim", typeof(Animation)).transform;
                Build.Child(bar, "SetUpBtn");
                Build.Child(bar, "SignInBtn");
                // These are the badge objects under the task path, with the text badge showing
                // "!".
                Nest(t, "task/task/redXian", typeof(Text)).GetComponent<Text>().text = "!";
                Nest(t, "task/task/redCircle", typeof(Image));
                foreach (string badge in new[] { "Task/task/redCircle", "Paihangbang/redCircle", "Acvitity/redCircle" })
                    Nest(t, badge, typeof(Image)).SetActive(false);
                Nest(t, "TanksTechnology");
                Nest(t, "TanksLevel");
                // SDKDlg is added after every badge path above exists.
                Build.Add(dlg.gameObject, typeof(SDKDlg));
            }
        }

        /// <summary>The object at a /-path under parent, made (with its parents) if missing.</summary>
        static GameObject Nest(Transform parent, string path, params Type[] types)
        {
            // Each segment is found or made in turn: "a/b/c" makes a, then b under a, then c under
            // b. The types go on the last object only.
            foreach (string part in path.Split('/')) parent = Build.Child(parent, part).transform;
            foreach (Type type in types) Build.Add(parent.gameObject, type);
            return parent.gameObject;
        }

        /// <summary>Before the "Game" scene's MainTanks is filled: the bullet and character showcases.</summary>
        static void DailyGame(Transform tanks)
        {
            // Each showcase is made and filled at once, under typeList1 for bullets and typeList2
            // for people.
            Build.Fill(Build.Add<ShowBullet>(Build.Child(tanks, "typeList1")));
            Build.Fill(Build.Add<ShowPeople>(Build.Child(tanks, "typeList2")));
        }
    }
}
