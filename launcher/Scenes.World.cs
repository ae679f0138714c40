// The "Game" scene and the asset bundles: the showcase of the main screen and the world of a run
// (the player's tank and cameras, the road and its pools, the boss), the road segments and boss
// skins the bundles hold, the run's dialogs and the clips the run waits on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Launcher
{
    public static partial class Scenes
    {
        const int Levels = 27, RoadsPerLevel = 2, Obstacles = 35;

        /// <summary>
        /// The segments that levels lay for sure, in level order (Road: levels below 6 their own, a boss
        /// level its reward road); obstacle type n stands on segment n of this list, a lap further on each round.
        /// </summary>
        static readonly string[] laid = { "0_0", "0_1", "1_0", "1_1", "2_0", "2_1", "3_0", "3_1", "4_0", "5_0", "5_1", "9_1", "14_1", "19_0" };

        /// <summary>Layer and tag ("layer:tag") of each obstacle type's prefab, as PlayerTrigger and BulletItem test them.</summary>
        static readonly string[] obstacleKinds =
        {
            "Item1", "Item1", "Item3", "Item4", "Item4", "Item6", "Item6", "Item8", ":Item9", ":", "Item11", ":ShiTou",
            ":jindan", "Item1", ":ShiTou", "Item1:Tie", ":Jiasudai", ":TiaoBan", "Item1", "Item0", "Item0", "Item0", "Item0", "Item0",
            "Item0", "Item0", "Item0", "Item0", "Item0", "Item0", "Item0", "Item1", ":Item33", ":Lingzhui", ":DaChuiBox",
        };

        static void WorldTables()
        {
            foreach (string list in new[] { "colorList1", "colorList2", "colorList3", "colorList4", "colorList5", "colorList6", "skyMaterial", "building", "cubeColorList" })
                Count("Road." + list, SceneSkins);
            foreach (string c in new[] { "RunDlg.pos:3", "RunDlg.rightInf:2", "RunDlg.timeEffectList:2", "RunDlg.imgList:4", "ResultDlg.Lv_shows:3",
                "ResultDlg.Lv_T:3", "ResultDlg.topIconList:2", "ResultDlg.fillAmount:6", "ResultDlg.lvIdList:5", "ResultDlg.bossList:2",
                "CarFollowPoint.followPointList0:2", "CarFollowPoint.followPointList1:6", "RoadInitialization.carEndPointList:2",
                "SuccessCaidai.hengluList:2", "SuccessCaidai.targetV3:2", "CarFollow.carMaterialList:2", "WeaponItem.materialList:3",
                "WeaponItem.daChuiList:2", "WeaponItem.daChuiAnimList:2", "Item14Info.objList:2", "Item33RotateInfo.fengShanYeList:3",
                "LingZhuiInfo.lingZhuiList:2", "ObsItem.colorList:2", "ObsItem.colorList2:2" })
                Count(c.Split(':')[0], int.Parse(c.Split(':')[1]));
            Count("Player.peopleList", People);
            foreach (string f in new[] { "Road.testRoad", "Road.roadEnd", "Road.road_Boss", "Road.bossEndless", "Road.building", "BossPool.bossPrefab",
                "BulletPool.bulletPrefab", "TeXiaoPool.teXiaoPrefab", "WeaponPool.weaponPrefab", "UIPool.uiItemPrefab", "ObsControl.obsPrefabList",
                "AnimBack.bossItem", "CarFollow.attach", "CarFollow.target", "CameraLag.attach", "CameraLag.target", "Player.cameEndPoint",
                "DaChuiBox.obsItem", "Road.dieItem", "Road.endPos", "Road.bossPoint" })
                Build.Skip.Add(f);
            foreach (string f in new[] { "PlayerTrigger.objRigidbody", "PlayerTrigger.objBoxCollider", "BulletItem.mRigidbody", "BulletItem.bulletCollider",
                "WeaponItem.rigidbodyObj", "Pingpong.obj", "Item8Info.obj", "BaseBoss.boss", "DaChuiBox.weaponItem" })
                Build.Own.Add(f);
            Build.Handlers["RunDlg.CloseBtnClick"] = "closeBtn";
            Build.Extra["RunDlg.CloseTeachBtn"] = new[] { typeof(OnButtonPressed) };
            Build.Extra["RunDlg.ReadyAnima"] = new[] { typeof(SoundPlay) };
            Build.Extra["RunDlg.tipsAnim"] = new[] { typeof(Image) };
            Build.Extra["Player.obj"] = new[] { typeof(PlayerTrigger), typeof(BossStart) };
            Build.Extra["Player.peopleList"] = new[] { typeof(Animation) };
            Build.Extra["Player.cameraPlayer"] = new[] { typeof(CameraMove) };
            Build.Extra["Player.resultPlayerCamera"] = new[] { typeof(Camera), typeof(CameraLag) };
            Build.Extra["Player._reliveDes"] = new[] { typeof(ReliveDes), typeof(BoxCollider), typeof(Rigidbody) };
            Build.Extra["AdPlayer.texiao"] = new[] { typeof(ParticleSystem) };
            Build.Extra["BossItem.anim"] = new[] { typeof(AnimBack) };

            // The clips the run waits on, with the events only clips call.
            AnimationClip.Register("startDizuoAnima", 1);
            AnimationClip.Register("startMoveAnima", 1);
            AnimationClip.Register("readyGoAnima", 1.5f, false, Event(0, "PlayeReady"), Event(1, "PlayGo"));
            AnimationClip.Register("waitReliveAnima", 1);
            AnimationClip.Register("Attack", 1, false, Event(0.5f, "CreateWeapon1"), Event(1, "AttackBack1"));
            AnimationClip.Register("Hit", 0.5f, false, Event(0.5f, "HieBack1"));
            AnimationClip.Register("Die", 1, false, Event(1, "DieBack1"));
            AnimationClip.Register("Proud", 1, false, Event(1, "ProudBack1"));
            AnimationClip.Register("MoveObj2", 0.5f);
        }

        static AnimationEvent Event(float time, string method) { return new AnimationEvent { time = time, functionName = method }; }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void WorldDialog(BaseDlg dlg)
        {
        }

        /// <summary>Before MainLayer and the scene's RunDlg are filled: the pause panel and the UI pool.</summary>
        static void WorldFirst(MainLayer main, RunDlg run, Transform canvas)
        {
            // The pause panel holds its two buttons.
            run.PauseUI = Build.Child(run.transform, "PauseUI");
            run.GoOnBtn = Build.Child(run.PauseUI.transform, "GoOnBtn", typeof(Image), typeof(Button)).GetComponent<Button>();
            run.ExitBtn = Build.Child(run.PauseUI.transform, "ExitBtn", typeof(Image), typeof(Button)).GetComponent<Button>();
            UIPool pool = Build.Child(canvas, "UIPool").AddComponent<UIPool>();
            pool.uiItemPrefab = Enumerable.Range(0, 2).Select(i => Build.Root("UIItem" + i, typeof(Image), typeof(UIItem))).ToList();
        }

        // ------------------------------------------------------------ prefabs

        static List<GameObject> Prefabs(string name, int n, params Type[] types)
        {
            return Enumerable.Range(0, n).Select(i =>
            {
                GameObject g = Build.Root(name + i, types);
                foreach (Component c in g.GetComponents<MonoBehaviour>()) Build.Fill(c);
                return g;
            }).ToList();
        }

        /// <summary>A box collider child (a trigger unless solid), tagged as the code tests it.</summary>
        static GameObject Box(Transform parent, string name, Vector3 at, Vector3 size, bool trigger = true)
        {
            GameObject g = Build.Child(parent, name);
            g.transform.localPosition = at;
            BoxCollider box = Build.Add<BoxCollider>(g);
            box.size = size;
            box.isTrigger = trigger;
            g.tag = name;
            return g;
        }

        /// <summary>An obstacle of each type (ObsControl indexes them by ObsType): a solid box with its parts.</summary>
        static GameObject Obstacle(ObsType type)
        {
            GameObject o = Build.Root(type.ToString(), typeof(BoxCollider), typeof(MeshRenderer), typeof(Rigidbody));
            o.GetComponent<Rigidbody>().isKinematic = true;
            ObsItem item = Build.Fill(Build.Add<ObsItem>(o));
            string[] kind = (obstacleKinds[(int)type] + ":").Split(':');
            if (kind[0] != "") o.layer = (int)typeof(ObjLayerId).GetField(kind[0]).GetValue(null);
            if (kind[1] != "") o.tag = kind[1];
            item.obsType = type;
            item.item11MoveBool = type == ObsType.Item11 || type == ObsType.Item24;
            if (type != ObsType.Item7) item.item7Anima = null;
            if (type == ObsType.Item3) Build.Add<MeshRenderer>(item.moveFront.cube).sharedMaterial = Build.Asset<Material>("cube");
            if (type == ObsType.Item7) Box(o.transform, "center", Vector3.zero, Vector3.one * 0.5f).layer = ObjLayerId.Item7;
            if (type == ObsType.Item10)
                for (int i = 0; i < 2; i++)
                {
                    GameObject brick = Box(item.item11Info.obj.transform, "brick" + i, new Vector3(i - 0.5f, 0, 0), Vector3.one * 0.8f, false);
                    brick.tag = "Untagged";
                    brick.layer = ObjLayerId.Item10;
                    Build.Add<Rigidbody>(brick);
                }
            return o;
        }

        /// <summary>A marker under obs_F that RoadItem.Info replaces with a pooled obstacle of its type.</summary>
        static void Mark(RoadItem road, ObsType type, float x, float z, bool moving = false)
        {
            GameObject m = Build.Child(road.obs_F, "Obs" + road.obs_F.childCount);
            ObsTypeChoose c = Build.Add<ObsTypeChoose>(m);
            c.ObsType = type;
            c.moveLeftRight = moving;
            if (type == ObsType.DaChui) c.itemDaChuiInfo.daChuiObj = Build.Child(m.transform, "daChuiObj").transform;
            m.transform.localPosition = new Vector3(x, type == ObsType.DaChui ? -3 : 0, z);
        }

        /// <summary>A road segment as the bundles and the scene hold it: 100 long, with its ground and die box.</summary>
        static RoadItem RoadPrefab(string name, params Type[] extra)
        {
            GameObject r = Build.Root(name);
            RoadItem road = Build.Fill(Build.Add<RoadItem>(r));
            road.dieItemBox.tag = "DieItem";
            Box(r.transform, "Ground", new Vector3(0, -1, 0), new Vector3(12, 1, 100), false);
            foreach (Type t in extra) Build.Fill(Build.Add(r, t));
            return road;
        }

        /// <summary>
        /// A segment of a level: a golden egg, a brick and a door (or a ramp, a gap it jumps and an egg) in
        /// the lane, its obstacle types aside; level 2 starts with a block that slides into the lane, level 3
        /// with a hammer rising in it.
        /// </summary>
        static RoadItem LevelRoad(int level, int i)
        {
            RoadItem road = RoadPrefab("Road" + level + "_" + i);
            for (int n = Array.IndexOf(laid, level + "_" + i); n >= 0 && n < Obstacles; n += laid.Length)
                Mark(road, (ObsType)n, n % 2 == 0 ? -2.4f : 2.4f, 20 * (n / laid.Length));
            if (level == 2 && i == 0) Mark(road, ObsType.Item2, 1, 10, true);
            else if (level == 3 && i == 0) Mark(road, ObsType.DaChui, 0, 10);
            else if (i == 0)
            {
                Mark(road, ObsType.Item13, 0, -35);
                Mark(road, ObsType.Item6, 0, -5);
                GameObject door = Box(road.transform, "Door", new Vector3(0, 0, 30), new Vector3(3, 3, 0.5f), false);
                Build.Add<MeshRenderer>(door);
                Build.Fill(Build.Add<Door>(door));
                GameObject car = door.GetComponent<Door>().carFollow.gameObject;
                Build.Add<BoxCollider>(car).isTrigger = true;
                Build.Add<Rigidbody>(car).isKinematic = true;
            }
            else
            {
                Box(road.transform, "TiaoBan", new Vector3(0, 0, -10), new Vector3(3, 0.4f, 3), false);
                // Past the ramp the ground has a gap that the ramp's jump clears; a tank that steers round
                // the ramp drives into the DieItem in it and falls.
                Transform ground = road.transform.Find("Ground");
                ground.localPosition = new Vector3(0, -1, -29);
                ground.GetComponent<BoxCollider>().size = new Vector3(12, 1, 42);
                Box(road.transform, "Ground", new Vector3(0, -1, 24), new Vector3(12, 1, 52), false);
                Box(road.transform, "DieItem", new Vector3(0, -0.5f, -4.5f), new Vector3(12, 1, 4));
                Mark(road, ObsType.Item13, 0, 20);
            }
            return road;
        }

        /// <summary>An end segment: the End and EndMove triggers, the points the tank and cars stop at, the side roads.</summary>
        static RoadItem EndRoad(string name)
        {
            RoadItem road = RoadPrefab(name, typeof(RoadInitialization), typeof(SuccessCaidai));
            RoadInitialization end = road.GetComponent<RoadInitialization>();
            Box(road.transform, "End", new Vector3(0, 0, -30), new Vector3(12, 6, 1));
            Box(road.transform, "EndMove", new Vector3(0, 0, -35), new Vector3(12, 6, 1));
            end.endPos.localPosition = new Vector3(0, 0, -30);
            end.endPoint.localPosition = new Vector3(0, 0, -20);
            end.cameEndPoint.localPosition = new Vector3(0, 3, -28);
            end.cameEndPointLeft.localPosition = new Vector3(-2, 3, -28);
            end.cameEndPointRight.localPosition = new Vector3(2, 3, -28);
            for (int i = 0; i < 2; i++) end.carEndPointList[i].localPosition = new Vector3(i * 4 - 2, 0, -22);
            return road;
        }

        /// <summary>The boss prefabs: BossItem with its moving part, body (tag Boss), points, Animator forwarding clip events, skin and BaseBoss.</summary>
        static GameObject Boss(int i)
        {
            GameObject b = Build.Root("Boss" + i, typeof(BossItem), typeof(BaseBoss));
            BossItem boss = Build.Fill(b.GetComponent<BossItem>());
            Build.Fill(b.GetComponent<BaseBoss>());
            boss.anim.GetComponent<AnimBack>().bossItem = boss;
            Box(boss.moveObj, "Body", new Vector3(0, 2, -8), new Vector3(4, 4, 10)).tag = "Boss";
            boss.shootIngPoint.SetParent(boss.moveObj, false);
            boss.shootIngPoint.localPosition = new Vector3(0, 2, -15);
            boss.lingZhuPoint.localPosition = boss.daChuiPoint.localPosition = new Vector3(0, 0, -16);
            Build.Child(Build.Child(boss.anim.transform, "bossSkin").transform, i.ToString());
            return b;
        }

        /// <summary>The weapons a boss throws and drops: 0 ball and 1 carrot (tag BossBall), 2-4 cones, 5 hammers.</summary>
        static GameObject Weapon(int i)
        {
            GameObject w = Build.Root("Weapon" + i, typeof(WeaponItem), typeof(BoxCollider));
            if (i == 5) Build.Add<DaChuiBox>(w);
            foreach (Component c in w.GetComponents<MonoBehaviour>()) Build.Fill(c);
            w.GetComponent<BoxCollider>().isTrigger = i > 0;
            w.GetComponent<Rigidbody>().isKinematic = i > 0;
            w.tag = i < 2 ? "BossBall" : i < 5 ? "Lingzhui" : "DaChuiBox";
            return w;
        }

        /// <summary>
        /// The manifest "Android" and its bundles: "models" (boss skins and their badges), "road_L"
        /// (the segments level L lays) and "roadgold" (the golden-egg roads).
        /// </summary>
        static void Bundles()
        {
            List<string> names = new List<string> { "models", "roadgold" };
            string[] skins = Enum.GetNames(typeof(Enums.BossSkinType));
            AssetBundle.Register("models", skins.Select(s => (UnityEngine.Object)Build.Root(s, typeof(Animator), typeof(IXTADOR.Core.AnimatorApi)))
                .Concat(skins.Select(s => Build.Asset<Sprite>("guanka_" + s))).ToArray());
            AssetBundle.Register("roadgold", Enumerable.Range(0, 5).Select(i =>
            {
                RoadItem road = EndRoad("RoadGold_" + i);
                for (int e = 0; e < 3; e++) Mark(road, ObsType.Item13, 0, -45 + e * 5);
                return (UnityEngine.Object)road.gameObject;
            }).ToArray());
            // A level's bundle, which ResourceManager reads before the Game scene, holds what the level lays:
            // its own two segments, from level 6 the presets of levels 11-17, on a boss level the reward
            // roads (road_4 and road_16 serve the levels from 27).
            List<UnityEngine.Object> roads = Enumerable.Range(0, Levels * RoadsPerLevel)
                .Select(n => (UnityEngine.Object)LevelRoad(n / RoadsPerLevel, n % RoadsPerLevel).gameObject).ToList();
            string[] rewards = { "Road4_0", "Road9_1", "Road14_1", "Road19_0", "Road24_0" };
            for (int l = 0; l < Levels; l++)
            {
                names.Add("road_" + l);
                IEnumerable<UnityEngine.Object> held = roads.GetRange(l * RoadsPerLevel, RoadsPerLevel);
                if (l >= 6) held = held.Concat(roads.GetRange(11 * RoadsPerLevel, 7 * RoadsPerLevel));
                if ((l + 1) % 5 == 0) held = held.Concat(roads.Where(r => rewards.Contains(r.name)));
                AssetBundle.Register("road_" + l, held.Distinct().ToArray());
            }
            AssetBundle.Register("Android", new AssetBundleManifest(names.ToArray()));
        }

        // ------------------------------------------------------------ the scene

        static void BuildGame()
        {
            List<GameObject> roots = new List<GameObject>();

            GameObject tanks = Build.Root("MainTanks");
            DailyGame(tanks.transform);
            Build.Fill(Build.Add<MainTanks>(tanks));
            roots.Add(tanks);

            Road road = Build.Add<Road>(Build.Root("Road"));
            road.checkpointInfo = new CheckpointInfo
            {
                checkpoint = Enumerable.Range(0, Levels).Select(l => new RoadInfo
                {
                    roadName = Enumerable.Range(0, RoadsPerLevel).Select(i => "Road" + l + "_" + i).ToList()
                }).ToList()
            };
            road.testRoad = RoadPrefab("RoadTest").gameObject;
            road.roadEnd = EndRoad("RoadEnd").gameObject;
            RoadItem boss = RoadPrefab("Road_Boss", typeof(Road_Boss));
            Box(boss.transform, "StartMoveBox", new Vector3(0, 0, -40), new Vector3(12, 6, 1));
            road.road_Boss = boss.gameObject;
            road.bossEndless = Enumerable.Range(0, 2).Select(i =>
            {
                RoadItem endless = RoadPrefab("RoadBossEnd_" + i);
                Box(endless.transform, "NextRoad", Vector3.zero, new Vector3(12, 6, 1));
                return endless.gameObject;
            }).ToList();
            road.building = Prefabs("Building", SceneSkins, typeof(BuildingItem));
            Build.Fill(road);
            roots.Add(road.gameObject);

            BossPool bosses = Build.Add<BossPool>(Build.Root("BossPool"));
            bosses.bossPrefab = Enumerable.Range(0, 2).Select(Boss).ToList();
            Build.Fill(bosses);
            roots.Add(bosses.gameObject);

            ObsControl obstacles = Build.Add<ObsControl>(Build.Root("ObsControl"));
            obstacles.obsPrefabList = Enumerable.Range(0, Obstacles).Select(t => Obstacle((ObsType)t)).ToList();
            roots.Add(Build.Fill(obstacles).gameObject);

            BulletPool bullets = Build.Add<BulletPool>(Build.Root("BulletPool"));
            bullets.bulletPrefab = Prefabs("Bullet", Bullets, typeof(BulletItem));
            foreach (GameObject b in bullets.bulletPrefab) b.layer = ObjLayerId.Bullet;
            roots.Add(Build.Fill(bullets).gameObject);

            TeXiaoPool effects = Build.Add<TeXiaoPool>(Build.Root("TeXiaoPool"));
            effects.teXiaoPrefab = Prefabs("TeXiao", 9, typeof(TeXiaoItem));
            roots.Add(Build.Fill(effects).gameObject);

            WeaponPool weapons = Build.Add<WeaponPool>(Build.Root("WeaponPool"));
            weapons.weaponPrefab = Enumerable.Range(0, 6).Select(Weapon).ToList();
            roots.Add(Build.Fill(weapons).gameObject);

            roots.Add(Build.Root("RestoreAllPool", typeof(RestoreAllPool)));

            GameObject player = Build.Root("Player");
            Player p = Build.Fill(Build.Add<Player>(player));
            PlayerTrigger tank = p.obj.GetComponent<PlayerTrigger>();
            tank.objRigidbody.isKinematic = true;
            tank.objBoxCollider.isTrigger = true;
            p.obj.localPosition = new Vector3(0, 0, -5);
            p.shootingInfo.bulletPoint.SetParent(p.obj, false);
            p.shootingInfo.bulletPoint.localPosition = new Vector3(0, 0, 1.2f);
            p.camera0.transform.SetParent(p.cameraPlayer, false);
            p.closeupPoint.localPosition = new Vector3(0, 4, 20);
            p._reliveDes.GetComponent<BoxCollider>().size = new Vector3(8, 4, 30);
            p._reliveDes.GetComponent<BoxCollider>().isTrigger = true;
            p._reliveDes.GetComponent<Rigidbody>().isKinematic = true;
            CameraLag lag = p.resultPlayerCamera.GetComponent<CameraLag>();
            lag.attach = p.cameraPlayer;
            lag.target = p.obj;
            // The cars' points follow the tank.
            CarFollowPoint follow = Build.Child(p.obj, "CarFollowPoint").AddComponent<CarFollowPoint>();
            Build.Fill(follow);
            for (int i = 0; i < 2; i++) follow.followPointList0[i].localPosition = new Vector3(i * 1.6f - 0.8f, 0, -3);
            for (int i = 0; i < 6; i++) follow.followPointList1[i].localPosition = new Vector3(0, 0, -3 - 2 * i);
            roots.Add(player);

            BossInPoint path = Build.Add<BossInPoint>(Build.Root("BossInPoint"));
            Build.Fill(path);
            foreach (Vector3 at in new[] { new Vector3(0, 15, 0), new Vector3(0, 8, -10), new Vector3(0, 2, -20), new Vector3(0, 0, -30) })
                Build.Child(path.obj, "Point" + path.obj.childCount).transform.localPosition = at;
            roots.Add(path.gameObject);
            Place(roots);
        }
    }
}
