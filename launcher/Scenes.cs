// The game's scenes, prefabs, bundles and config assets, as Unity would load them: the first scene
// (UIMgr, its layers and panels, the managers) and "Game" (the showcase and the world of a run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Enums;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Scenes
    {
        /// <summary>
        /// BuildFirst builds the scene named First, and Register loads it once everything else is
        /// registered; BuildGame builds Game when that scene is loaded.
        /// </summary>
        public const string First = "Load", Game = "Game";
        /// <summary>
        /// Tanks sizes the tank lists here and the sprites "TankSprites/1" to "TankSprites/27" that
        /// Assets registers. SceneSkins sizes the Road colour lists and the buildings, and Bullets
        /// sizes the bullet prefabs.
        /// </summary>
        const int Tanks = 27, People = 14, Bullets = 12, Dances = 10, SceneSkins = 6;

        /// <summary>The dialog prefabs under Resources "Prefabs/UIs/Dlgs" and their ids (RunDlg is a scene dialog).</summary>
        static readonly Dictionary<Type, DlgId> dialogIds = new Dictionary<Type, DlgId>
        {
            { typeof(StatusBarDlg), DlgId.StatusBarDlg }, { typeof(TipDlg), DlgId.DlgTip }, { typeof(GetCoinDlg), DlgId.DlgGetCoin },
            { typeof(AdvancedDlg), DlgId.DlgAdvanced }, { typeof(TankShopDlg), DlgId.DlgTankShop }, { typeof(MergeDlg), DlgId.DlgMerge },
            { typeof(UpgradeDlg), DlgId.DlgUpgrade }, { typeof(OfflineDlg), DlgId.DlgOffline }, { typeof(AirdropDlg), DlgId.DlgAirdrop },
            { typeof(QuickenDlg), DlgId.DlgQuick }, { typeof(ReliveDlg), DlgId.DlgRelive }, { typeof(ResultDlg), DlgId.DlgResult },
            { typeof(SetDlg), DlgId.DlgSet }, { typeof(ExitDlg), DlgId.DlgExit }, { typeof(SignInDlg), DlgId.SignInDlg },
            { typeof(SkillTipDlg), DlgId.DlgSkillTip },
        };

        /// <summary>Everything the host holds before the first scene loads, then that scene.</summary>
        public static void Register()
        {
            // The order matters. Tables fills the keys that every later Build.Fill reads, Configs
            // loads the tables that BuildFirst and PadFirst hand out, and Assets registers
            // sprites, prefabs and bundles before any scene is built.
            Build.Reset();
            Tables();
            Configs();
            Assets();
            // Each dialog gets a root named after its type, its component and its id from
            // dialogIds. The three hooks then add the children that Fill cannot make, and only
            // after them does Fill wire the rest.
            foreach (KeyValuePair<Type, DlgId> t in dialogIds)
            {
                GameObject d = Build.Root(t.Key.Name);
                BaseDlg dlg = (BaseDlg)Build.Add(d, t.Key);
                dlg.id = t.Value;
                PadDialog(dlg);
                DailyDialog(dlg);
                WorldDialog(dlg);
                Build.Fill(dlg);
                // The path is the one PadFirst loads "Prefabs/UIs/Dlgs/TankShopDlg" from, so a
                // renamed dialog type also moves its prefab path.
                Build.Prefab("Prefabs/UIs/Dlgs/" + t.Key.Name, d);
            }
            // Only the First scene is loaded here; BuildGame runs only when something later loads
            // Game.
            SceneManager.Register(First, BuildFirst);
            SceneManager.Register(Game, BuildGame);
            SceneManager.LoadScene(First);
        }

        /// <summary>The list counts the code indexes, and the fields a scene wires itself.</summary>
        static void Tables()
        {
            // Clearing all six tables lets Register run again without keys from an earlier run
            // still applying.
            Build.Counts.Clear(); Build.Skip.Clear(); Build.Extra.Clear(); Build.Off.Clear(); Build.Own.Clear(); Build.Handlers.Clear();
            // Count keys are "Type.field", with the list length the code indexes; for example
            // ShowPlayer.tanks gets 27 entries.
            Count("ShowPlayer.tanks", Tanks);
            Count("ShowPeople.peopleList", People);
            Count("MainTanks.anim", People);
            Count("MainTanks.typeList", 3);
            Count("MainTanks.cannons", 13);
            Count("MainTanks.inAnim", 2);
            Count("StatusBarDlg.red", 2);
            Count("Player.tankeModelList", Tanks);
            Count("Player.tankeMaterialList", Tanks);
            Count("TaskInfo.iconList", 6);
            Count("TurntTipInfo.imgList", 8);
            // Handlers use the same "Type.member" keys, with a field name as the value;
            // RunDlg.CloseBtnClick is mapped the same way in WorldTables.
            Build.Handlers["RewardTip.CloseBtn"] = "closeTipBtn";
            // Skipped fields are the ones a scene builder assigns itself: BuildFirst sets this
            // pool's templates and both runDlg fields below.
            Build.Skip.Add("UIAnimPool.uiAnimItemPrefab");
            PadTables();
            DailyTables();
            WorldTables();
            Build.Skip.Add("MainLayer.runDlg");
            Build.Skip.Add("App.runDlg");
            Build.Skip.Add("SoundManager.musicAudio");
            // These panels come from the types Fill adds, and BuildFirst then moves them under the
            // canvas and hides them.
            Build.Extra["UIMgr.adPlayer"] = new[] { typeof(AdPlayer) };
            Build.Extra["UIMgr.getDiamonds"] = new[] { typeof(GetDiamonds) };
            Build.Extra["UIMgr.tipNoAd"] = new[] { typeof(TipNoAd) };
            Build.Extra["UIMgr.turntable"] = new[] { typeof(Turntable) };
            Build.Extra["UIMgr.taskInfo"] = new[] { typeof(TaskInfo) };
            Build.Extra["UIMgr.chooseTanke"] = new[] { typeof(ChooseTanke) };
        }

        /// <summary>
        /// A later Count with the same key replaces the earlier length.
        /// </summary>
        static void Count(string key, int n) { Build.Counts[key] = n; }

        // ------------------------------------------------------------ configs and assets

        static List<List<string>> Csv(string name, out List<string> head)
        {
            // The file is read from a Config folder beside the executable, and lines that are
            // empty or only whitespace are dropped before the first kept line is taken as the
            // header.
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Config", name + ".csv"))
                .Where(l => l.Trim().Length > 0).ToArray();
            head = lines[0].Split(',').ToList();
            // Every data line is split on each comma with no quoting, so "1,2.5,x" gives the cells
            // "1", "2.5" and "x".
            return lines.Skip(1).Select(l => l.Split(',').ToList()).ToList();
        }

        static T Config<T>(string name) where T : BaseConfig
        {
            List<string> head;
            List<List<string>> rows = Csv(name, out head);
            T imported = ScriptableObject.CreateInstance<T>();
            // The editor's importer read the tables whatever the machine's culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // With the invariant culture, a cell such as "2.5" parses as two and a half whatever
            // the machine's own culture is; the saved culture is put back straight afterwards.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            imported.ReSetData(head, rows);
            CultureInfo.CurrentCulture = culture;
            imported.name = name;
            // The imported asset, as the player loads it: OnEnable runs with its data.
            T asset = UnityEngine.Object.Instantiate(imported);
            // The copy is given the table name again, so the asset keeps the name it was imported
            // under.
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// These are kept between Register and BuildFirst, which passes them to ConfigManager and
        /// LocalizationManager; PadFirst also gives tankConfig to the stats panel.
        /// </summary>
        static TankConfig tankConfig;
        static TaskConfig taskConfig;
        static LanguageConfig languageConfig;

        static void Configs()
        {
            tankConfig = Config<TankConfig>("TankConfig");
            taskConfig = Config<TaskConfig>("TaskConfig");
            languageConfig = Config<LanguageConfig>("LanguageConfig");
        }

        static void Assets()
        {
            // Sprite keys start at 1, so tank 27's sprite is "TankSprites/27".
            for (int i = 1; i <= Tanks; i++) Resources.Register("TankSprites/" + i, Build.Asset<Sprite>(i.ToString()));
            GameObject tank = Build.Root("Tank");
            Build.Add<Image>(tank);
            Build.Fill(Build.Add<DragOnPic>(tank));
            Build.Prefab("TankUIPrefabs/Tank", tank);
            GameObject gift = Build.Root("GiftBox", typeof(Canvas), typeof(Animation));
            Build.Add<Image>(gift).sprite = Build.Asset<Sprite>("GiftBox");
            DragOnPic giftPic = Build.Fill(Build.Add<DragOnPic>(gift));
            // Only the gift box's DragOnPic is set to -1; the Tank prefab keeps the id that Fill
            // gives it.
            giftPic.id = -1;
            Build.Prefab("TankUIPrefabs/GiftBox", gift);
            Bundles();
        }

        // ------------------------------------------------------------ the first scene

        static void BuildFirst()
        {
            GameObject ui = Build.Root("UIMgr");
            ((RectTransform)ui.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            Transform canvas = Build.Child(ui.transform, "Canvas", typeof(Canvas)).transform;
            Transform layers = Build.Child(canvas, "Layer").transform;
            // PadFirst finds this object with canvas.Find("Dlg") to place the shop dialog, so its
            // name must stay "Dlg".
            Transform dlgs = Build.Child(canvas, "Dlg", typeof(GameDlg)).transform;
            Build.Fill(dlgs.GetComponent<GameDlg>());

            SplashLayer splash = Build.Child(layers, "SplashLayer").AddComponent<SplashLayer>();
            splash.gameObject.SetActive(false);
            splash.id = LayerId.LayerSplash;
            Build.Fill(splash);

            // RunDlg stays unfilled until WorldFirst has added its pause panel.
            RunDlg run = Build.Child(dlgs, "RunDlg").AddComponent<RunDlg>();
            run.id = DlgId.DlgRun;
            run.gameObject.SetActive(false);

            UIMgr mgr = Build.Add<UIMgr>(ui);
            // Set writes through reflection, so these fields are wired even if they are not
            // public.
            Set(mgr, "_layerRoot", layers);
            Set(mgr, "_dlgRoot", dlgs);
            Build.Fill(mgr);
            // These are the six panel fields that the UIMgr Extra entries supply; each is moved
            // under the canvas without keeping its world position and starts hidden.
            foreach (GameObject panel in new[] { mgr.adPlayer, mgr.getDiamonds, mgr.tipNoAd, mgr.turntable, mgr.taskInfo, mgr.chooseTanke })
            {
                panel.transform.SetParent(canvas, false);
                panel.SetActive(false);
            }

            RewardTip tip = Build.Child(canvas, "RewardTip").AddComponent<RewardTip>();
            UIAnimPool flying = Build.Child(canvas, "UIAnimPool").AddComponent<UIAnimPool>();
            // The four UIAnimItem roots are the pool's templates, which is why Tables skips this
            // field.
            flying.uiAnimItemPrefab = Enumerable.Range(0, 4).Select(i => Build.Root("UIAnimItem" + i, typeof(Image), typeof(UIAnimItem))).ToList();
            Build.Fill(flying);

            // MainLayer starts inactive, and the three hooks add their parts before it, the run
            // dialog and the tip are filled, in that order.
            MainLayer main = Build.Child(layers, "MainLayer").AddComponent<MainLayer>();
            main.gameObject.SetActive(false);
            main.id = LayerId.LayerMain;
            main.runDlg = run.gameObject;
            PadFirst(main, canvas);
            DailyFirst(main, canvas);
            WorldFirst(main, run, canvas);
            Build.Fill(main);
            Build.Fill(run);
            Build.Fill(tip);

            List<GameObject> roots = new List<GameObject>();
            roots.Add(Build.Root("EventManager", typeof(EventManager)));
            App app = Build.Root("App", typeof(App)).GetComponent<App>();
            app.runDlg = run.gameObject;
            roots.Add(app.gameObject);

            SoundManager sound = Build.Root("SoundManager", typeof(SoundManager)).GetComponent<SoundManager>();
            // One SoundInfo is made per SoundId: ids whose names start with "BG" or "Main", plus
            // BossBG, are music and the rest are effects. Each clip is the asset with the id's
            // name.
            Set(sound, "soundInfos", Enum.GetValues(typeof(SoundId)).Cast<SoundId>().Select(id => new SoundInfo
            {
                id = id,
                type = id.ToString().StartsWith("BG") || id.ToString().StartsWith("Main") || id == SoundId.BossBG ? SoundType.SoundMusic : SoundType.SoundEffect,
                clip = Build.Asset<AudioClip>(id.ToString()),
            }).ToList());
            roots.Add(sound.gameObject);

            ResourceManager res = Build.Root("ResourceManager", typeof(ResourceManager)).GetComponent<ResourceManager>();
            // Both names are bundles registered in Bundles: the boss skins and level 0's roads.
            Set(res, "syncLoadAssets", new List<string> { "models", "road_0" });
            roots.Add(res.gameObject);

            ConfigManager config = Build.Root("ConfigManager", typeof(ConfigManager)).GetComponent<ConfigManager>();
            config.tankConfig = tankConfig;
            config.taskConfig = taskConfig;
            roots.Add(config.gameObject);

            LocalizationManager loc = Build.Root("LocalizationManager", typeof(LocalizationManager)).GetComponent<LocalizationManager>();
            loc.languageConfig = languageConfig;
            roots.Add(loc.gameObject);

            roots.Add(Build.Root("HTTP", typeof(Net.HTTP)));
            roots.Add(Build.Root("SDKTool", typeof(SDKTool)));
            roots.Add(ui);
            // The UI root is added last, after the managers, and every root enters the scene
            // together in one Place call.
            Place(roots);
        }

        // ------------------------------------------------------------ helpers

        /// <summary>Roots enter the loaded scene and wake, as a scene's objects do when it loads.</summary>
        static void Place(List<GameObject> roots)
        {
            Engine.Place(roots.ToArray());
        }

        static void Set(object target, string field, object value)
        {
            // The field is looked up by exact name, so if a name does not match, GetField returns
            // null and SetValue throws.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .SetValue(target, value);
        }
    }
}
