// The "Game" scene and the asset bundles: the showcase of the main screen and the world of a run
// (the player's tank, the road and its pools), and the road segments the bundles hold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Launcher
{
    public static partial class Scenes
    {
        const int Levels = 27, RoadsPerLevel = 2;

        static void WorldTables()
        {
            foreach (string list in new[] { "colorList1", "colorList2", "colorList3", "colorList4", "colorList5", "colorList6", "skyMaterial", "building", "cubeColorList" })
                Count("Road." + list, Scenes6);
            Count("Road.bossEndless", 2);
            Count("BossPool.bossPrefab", 2);
            Build.Skip.Add("Road.testRoad");
            Build.Skip.Add("Road.roadEnd");
            Build.Skip.Add("Road.road_Boss");
            Build.Skip.Add("Road.bossEndless");
            Build.Skip.Add("Road.building");
            Build.Skip.Add("BossPool.bossPrefab");
        }

        /// <summary>Before a dialog prefab is filled.</summary>
        static void WorldDialog(BaseDlg dlg)
        {
        }

        /// <summary>Before MainLayer and the scene's RunDlg are filled.</summary>
        static void WorldFirst(MainLayer main, RunDlg run, Transform canvas)
        {
        }

        /// <summary>A road segment as the bundles and the scene hold it.</summary>
        static GameObject RoadPrefab(string name, params Type[] extra)
        {
            GameObject r = Build.Root(name);
            Build.Fill(Build.Add<RoadItem>(r));
            foreach (Type t in extra) Build.Fill(Build.Add(r, t));
            return r;
        }

        /// <summary>
        /// The manifest "Android" and its bundles: "models" (what the boss and showcase load by name),
        /// "road_L" (the segments of level L: RoadL_0, RoadL_1) and "roadgold" (the golden-egg roads).
        /// </summary>
        static void Bundles()
        {
            List<string> names = new List<string> { "models", "roadgold" };
            AssetBundle.Register("models");
            AssetBundle.Register("roadgold", Enumerable.Range(0, 5).Select(i => (UnityEngine.Object)RoadPrefab("RoadGold_" + i)).ToArray());
            for (int l = 0; l < Levels; l++)
            {
                names.Add("road_" + l);
                AssetBundle.Register("road_" + l, Enumerable.Range(0, RoadsPerLevel).Select(i => (UnityEngine.Object)RoadPrefab("Road" + l + "_" + i)).ToArray());
            }
            AssetBundle.Register("Android", new AssetBundleManifest(names.ToArray()));
        }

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
            road.testRoad = RoadPrefab("RoadTest");
            road.roadEnd = RoadPrefab("RoadEnd", typeof(RoadInitialization));
            road.road_Boss = RoadPrefab("Road_Boss");
            road.bossEndless = new List<GameObject> { RoadPrefab("RoadBossEnd_0"), RoadPrefab("RoadBossEnd_1") };
            road.building = Enumerable.Range(0, Scenes6).Select(i => Build.Root("Building" + i, typeof(BuildingItem))).ToList();
            Build.Fill(road);
            roots.Add(road.gameObject);

            BossPool bosses = Build.Add<BossPool>(Build.Root("BossPool"));
            bosses.bossPrefab = Enumerable.Range(0, 2).Select(i => Build.Root("Boss" + i, typeof(BossItem))).ToList();
            Build.Fill(bosses);
            roots.Add(bosses.gameObject);

            roots.Add(Build.Fill(Build.Add<ObsControl>(Build.Root("ObsControl"))).gameObject);

            GameObject player = Build.Root("Player");
            Build.Fill(Build.Add<Player>(player));
            roots.Add(player);
            Place(roots);
        }
    }
}
