/*
 * Each test drives engine objects directly: tank items and flying UI icons are taken from their
 * pools, parked and reused, and a BaseBehavior subclass records its init hooks. The tests share
 * the engine collection, and each starts from Engine.Reset, so pools, singletons and frames carry
 * nothing between tests. Items copied out before a pool empties its live list are later compared
 * by reference, which shows reuse rather than fresh instances.
 */
using System.Collections.Generic;
using System.Linq;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The pool framework as the game's pools use it, and the staged init of BaseBehavior.</summary>
    [Collection("engine")]
    public class PoolTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        public PoolTests() { Engine.Reset(); }

        [Fact]
        public void TankPoolWarmsUpHandsOutTakesBackAndReuses()
        {
            TankCultivatePool pool = new GameObject("TankCultivatePool").AddComponent<TankCultivatePool>();
            pool.Create(1);
            pool.Create(2);
            pool.Create(3);
            // Copied, because Initialize empties the live list that the later checks compare
            // against.
            List<TankItem> first = pool.tankItemList.ToList();
            Transform poolNode = first[0].transform.parent;
            Assert.Equal(3, first.Distinct().Count());
            Assert.All(first, t => Assert.True(t.gameObject.activeInHierarchy));
            Assert.All(first, t => Assert.Same(poolNode, t.transform.parent));

            pool.Initialize();
            Assert.Empty(pool.tankItemList);
            Pool_Comp comp = poolNode.GetComponent<Pool_Comp>();
            Assert.All(first, t => Assert.False(t.gameObject.activeInHierarchy));
            Assert.All(first, t => Assert.Same(comp.m_idle.transform, t.transform.parent));
            // Restoring an item that Initialize already parked leaves three children under the
            // idle node, not four.
            first[0].restore();
            Assert.Equal(3, comp.m_idle.transform.childCount);

            pool.Create(4);
            TankItem again = pool.tankItemList.Single();
            Assert.Contains(again, first);
            Assert.True(again.gameObject.activeInHierarchy);
            Assert.Equal(2, comp.m_idle.transform.childCount);
            // Three TankItems under the pool node, counting inactive ones: the fourth request made
            // no new instance, and the idle count fell from 3 to 2.
            Assert.Equal(3, poolNode.GetComponentsInChildren<TankItem>(true).Length);
        }

        [Fact]
        public void FlyingIconsPayOnArrivalAndThoseRestoredInFlightPayNothing()
        {
            Launcher.Host host = LauncherScene.Boot();
            UIAnimPool pool = UIAnimPool._instance;
            GameObject counter = MainLayer.Instance.diamondsImg;
            AppData app = AppData.Instance;
            double before = app.diamonds;
            pool.Create(0, Vector3.zero, counter, 4, 20);
            host.Execute("wait 2");
            Assert.Equal(before + 20, app.diamonds);
            Assert.Empty(pool.uiAnimItemList);

            pool.Create(0, Vector3.zero, counter, 4, 20);
            List<UIAnimItem> flying = pool.uiAnimItemList.ToList();
            host.Execute("wait 0.2");
            // Recalled 0.2 s into a flight that the first batch finished within 2 s, so the 20
            // from this batch is never paid.
            pool.RestoreAll();
            pool.Create(0, Vector3.zero, counter, 1, 10);
            UIAnimItem again = pool.uiAnimItemList.Single();
            Assert.Contains(again, flying);
            Quaternion turned = flying.First(i => i != again).transform.rotation;
            host.Execute("wait 2");
            // 20 from the first batch plus 10 from the third; the recalled batch added nothing.
            Assert.Equal(before + 30, app.diamonds);
            // A recalled icon keeps the rotation it had, so nothing goes on turning it after the
            // recall.
            Assert.Equal(turned, flying.First(i => i != again).transform.rotation);
            Assert.Empty(pool.uiAnimItemList);
        }

        class Staged : BaseBehavior
        {
            public readonly List<string> calls = new List<string>();
            protected override void OnInitFirst() { calls.Add("first"); }
            protected override void OnInitSecond() { calls.Add("second"); }
            protected override void OnUpdate() { calls.Add("update"); }
        }

        [Fact]
        public void BaseBehaviorInitsInOrderOnceEach()
        {
            Staged s = new GameObject("s").AddComponent<Staged>();
            // On an active object, OnInitFirst runs as soon as the component is added, before any
            // frame.
            Assert.Equal(new[] { "first" }, s.calls);
            Engine.Step(2);
            Assert.Equal(new[] { "first", "second", "update", "update" }, s.calls);

            GameObject off = new GameObject("off");
            off.SetActive(false);
            Staged forced = off.AddComponent<Staged>();
            forced.DoInit(InitState.SecondInited);
            forced.DoInit(InitState.FirstInited);
            off.SetActive(true);
            Engine.Step(1);
            // Requesting SecondInited first, then FirstInited, then activating still yields each
            // stage once and in order.
            Assert.Equal(new[] { "first", "second", "update" }, forced.calls);
        }
    }
}
