/*
 * Tests the daily, settings, skin and guide screens in two ways: DailyTests drives the game
 * through Play scripts, while DailyRuleTests boots a launcher host in this process and calls game
 * classes directly. A Play keeps its save between Run calls, and Edit rewrites that save, so a
 * test can set the day, counters or owned items that the next run starts from. LauncherScene
 * clears the AppData singleton before each boot, and DailyRuleTests shares one xUnit collection
 * because its tests read static game state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The daily and collection screens from the start (J4, J5, J21-J27), and their rules.</summary>
    public class DailyTests
    {
        /// <summary>
        /// Written into myTime so that a run counts as today; the month and day are appended
        /// without zero padding.
        /// </summary>
        static readonly string Today = DateTime.Now.Year.ToString() + DateTime.Now.Month + DateTime.Now.Day;

        [Fact]
        public void SettingsStopAndRestartMusicSilenceEffectsAndAreSaved()
        {
            Play play = new Play();
            // show prints the object's name, its children indented two spaces beneath it, a Text's
            // caption in quotes, [button] for buttons and playing= for a sounding source; when
            // nothing active matches, it prints an error line instead, which is how the closed
            // SetDlg is checked.
            string shown = play.Run("wait 4; tap SetUpBtn; wait 0.5; tap MusicToggle; wait 0.1; show SoundManager; tap MusicToggle; wait 0.1; show MusicRoot;"
                + " tap PowerToggle; tap ShockToggle; wait 1.2; tap HideBtn; show EffectRoot; show SetDlg; focus off");
            // After the first MusicToggle tap the music source plays nothing while the effect
            // source plays the click, and the second tap brings Main_Synthesis back.
            Assert.Contains("SoundManager\n  MusicRoot\n  EffectRoot playing=UIBtn", shown);
            Assert.Contains("MusicRoot playing=Main_Synthesis\nEffectRoot\nerror: show SetDlg", shown);
            JObject save = play.Save;
            Assert.True((bool)save["isMusicOn"]);
            Assert.False((bool)save["isEffectOn"]);
            Assert.False((bool)save["isShock"]);
            // The second run starts at level 2 with the settings just saved, so the play that
            // follows shows how the saved isShock flag is used.
            play.Edit(app => { app["levelId"] = 2; app["showLevel"] = 2; });
            play.Run("wait 3; tap StartBtn; wait 10.5; focus off");
            // With ShockToggle off, vibration is still requested during play, but always with
            // False.
            Assert.Contains("SDK getVibrations 100 False", play.Log);
            Assert.DoesNotContain("SDK getVibrations 100 True", play.Log);
        }

        [Fact]
        public void CaptionsShowTheSystemLanguage()
        {
            const string script = "wait 4; tap SetUpBtn; tap TaskBtn; wait 0.1; show SetDlg/title; show taskInfo/title";
            Assert.Equal("title \"设置\"\ntitle \"任务\"\n", new Play().Run(script));
            // The same script prints English captions when the run is given an English locale
            // string.
            Assert.Equal("title \"Settings\"\ntitle \"Tasks\"\n", new Play().Run(script, lang: "en_US.UTF-8"));
        }

        [Fact]
        public void SignInPaysTheDayOnceAndMovesOnTheNextDay()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; tap topLeft/SignInBtn; wait 0.2; show SignInDlg/day2; tap OkBtn; wait 3; show SignInDlg/noBtn; show OkBtn; focus off");
            // After the claim, the dialog shows noBtn and no active OkBtn is left.
            Assert.Equal("day2\n  nowBG\nnoBtn\nerror: show OkBtn: no active object OkBtn\n", shown);
            JObject save = play.Save;
            Assert.Equal(12, (int)save["peopleId"]);
            Assert.True((bool)save["peopleOk"][12]);
            Assert.Equal(0, (double)save["diamonds"]);

            // An older myTime makes this run a new day, and the yesDay of 2 asserted below shows
            // the slot moved on. With all four guides in completeGuids, the next script expects
            // the sign-in dialog to be open without tapping SignInBtn.
            play.Edit(app =>
            {
                app["myTime"] = "2000101";
                app["completeGuids"] = new JArray(0, 1, 2, 3);
            });
            shown = play.Run("wait 4; show SignInDlg/day3; tap AdBtn; wait 3; show MainLayer/diamondsCount; focus off");
            // The ad claim on the day3 slot gives 150 diamonds, five times the 30 that OkBtn pays
            // on the same slot in the rules test below.
            Assert.Equal("day3\n  nowBG\ndiamondsCount \"150\"\n", shown);
            Assert.Equal(2, (int)play.Save["yesDay"]);
            Assert.Contains("SDK showAd Video 400005", play.Log);
        }

        [Fact]
        public void TurntableSpinsFreeOnceADayThenForDiamondsOrAnAd()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; tap TurntableBtn; wait 0.2; show turntable/FreeBtn; tap FreeBtn; wait 9; show turntable/FreeBtn; show turntable/DiamondsBtn;"
                + " tap DiamondsBtn; wait 0.1; show getDiamonds/wenben; tap closeTipBtn; wait 3; tap turntable/AdBtn; wait 0.1; focus off");
            // After the free spin, FreeBtn is gone and DiamondsBtn takes its place; with no
            // diamonds, tapping it opens the free-claim dialog.
            Assert.StartsWith("FreeBtn [button]\nerror: show turntable/FreeBtn", shown);
            Assert.Contains("DiamondsBtn [button]\nwenben \"免费领取(3/3)\"", shown);
            Assert.Contains("SDK showAd Video 400019", play.Log);
            JObject s = play.Save;
            Assert.Equal(0, (int)s["turntableNum"]);
            // The slot is random, so this accepts the mark left by any of the eight prizes, one
            // condition per slot: hearts, airdrop tanks, speed time, the character, income boost,
            // coins, the bullet and the dance.
            Assert.True((int)s["airdropCount"] > 0 || (float)s["curQuickTime"] > 0 || (float)s["ProfitRateTime"] > 0 || (double)s["reliveCoin"] == 3
                || (double)s["coinCount"] >= 19000 || (bool)s["peopleOk"][1] || (bool)s["bulletOk"][1] || (bool)s["animationOk"][1]);
        }

        [Fact]
        public void TasksShowProgressAndAFinishedOnePaysItsDiamondsAndClearsTheDot()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; tap BuyTankBtn; wait 1; drag boxes1/airPort/Tank boxes0/airPort/Tank; wait 1; tap TaskBtn; wait 0.2; show dayContent; focus off");
            // fill 0.1 with nowNum 1 is one merge out of the task's ten.
            Assert.Contains("describe1 \"合成坦克10次\"\n    sliderValue fill=0.1\n    nowNum \"1\"", shown);

            play.Edit(app =>
            {
                // myTime set to today keeps the run on the same day, and a first dayHaveNum entry
                // of 10 meets the ten merges, so the task's red dot should be up.
                app["myTime"] = Today;
                app["dayHaveNum"] = new JArray(10, 0, 0, 0, 0);
            });
            shown = play.Run("wait 4; show topLeft/redList1; tap TaskBtn; wait 0.2; tap HvaeBtn; wait 3; show topLeft/redList1; show dayContent/taskItem/noHaveBtn; focus off");
            // Claiming with HvaeBtn hides redList1 and shows noHaveBtn on the row, and the 10
            // diamonds paid are the whole balance.
            Assert.Equal("redList1\nerror: show topLeft/redList1: no active object topLeft/redList1\nnoHaveBtn\n", shown);
            Assert.True((bool)play.Save["taskBool"][0]);
            Assert.Equal(10, (double)play.Save["diamonds"]);
        }

        [Fact]
        public void SkinsEquipOwnedAndUnlockForDiamondsOrAnAd()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; tap SkinInfoBtn; wait 0.2; tap people1; wait 0.1; show getDiamonds/wenben; tap people2; wait 1.5; show skinInfo/mName;"
                + " tap people0; wait 0.1; show people0; show people2; focus off");
            // With no diamonds, people1 opens the free-claim dialog; people2 ends up owned and
            // named, and tapping people0 moves selectOk to it and sets peopleId back to 0.
            Assert.Equal("wenben \"免费领取(3/3)\"\nmName \"背信男\"\npeople0 [button]\n  selectOk\npeople2 [button]\n  texiao\n", shown);
            Assert.True((bool)play.Save["peopleOk"][2]);
            Assert.Equal(0, (int)play.Save["peopleId"]);

            play.Edit(app => app["diamonds"] = 120);
            shown = play.Run("wait 4; tap SkinInfoBtn; wait 0.2; tap BulletBtn; wait 0.1; tap bullet1; wait 1.5; show bullet1; show MainLayer/diamondsCount; focus off");
            // 120 − 21 = 99 diamonds paid for bullet1, the same x99 price that anim1 shows below.
            Assert.Equal("bullet1 [button]\n  selectOk\n  texiao\ndiamondsCount \"21\"\n", shown);
            Assert.Equal(1, (int)play.Save["bulletId"]);

            shown = play.Run("wait 4; tap AnimBtn; wait 0.2; show skinInfo/animScrollView/anim1; show peopleScrollView");
            // The dance tab shows anim1 locked with its price, and the character list is hidden.
            Assert.Equal("anim1 [button]\n  lockImg\n  diamBuyBtn\n    diamNum \"x99\"\nerror: show peopleScrollView: no active object peopleScrollView\n", shown);
        }

        [Fact]
        public void ChooseTankSnapsToTheDraggedPageAndChoosesAnOwnedTank()
        {
            Play play = new Play();
            play.Run("wait 1; focus off");
            // The first run creates the save, and this Edit gives the player tanks 1 and 2 so the
            // page dragged to holds an owned tank.
            play.Edit(app => app["tankIds"] = new JArray(1, 2));
            string shown = play.Run("wait 4; tap TankBtn; wait 0.5; show chooseTanke/lv; drag scrollHelper lv; wait 1; show chooseTanke/tankeName; tap ChooseBtn; wait 0.2;"
                + " show chooseTanke/selectBtn; drag scrollHelper tankeName; wait 1; show chooseTanke/lv; focus off");
            // Dragging onto lv snaps to tank 2's page, ChooseBtn selects it and saves curTank 2,
            // and dragging back returns to the Lv:1 page.
            Assert.Equal("lv \"Lv:1\"\ntankeName \"坦克2\"\nselectBtn\nlv \"Lv:1\"\n", shown);
            Assert.Equal(2, (int)play.Save["curTank"]);
        }

        [Fact]
        public void StatusBarOpensAndBackOffersAnExitThatQuits()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; tap OpenBtn; show StatusBarDlg/bg; tap OpenBtn; wait 1.2; show StatusBarDlg/bg; tap statusBarInfoAnim/SignInBtn; wait 0.2;"
                + " show SignInDlg/title; back; show ExitDlg/GoOnBtn; tap GoOnBtn; show ExitDlg; back; tap ExitBtn; show MainLayer");
            // OpenBtn toggles the status bar, back opens ExitDlg and GoOnBtn closes it. The
            // expected text has no line for the last show MainLayer, so after ExitBtn that command
            // prints nothing, yet a save still exists.
            Assert.Equal("bg\nerror: show StatusBarDlg/bg: no active object StatusBarDlg/bg\ntitle \"每日签到\"\nGoOnBtn [button]\nerror: show ExitDlg: no active object ExitDlg\n", shown);
            Assert.NotNull(play.Save);
        }

        [Fact]
        public void GuidesLeadFromBuyingToMergingToStarting()
        {
            Play play = new Play();
            string shown = play.Run("wait 4; show guideBuyTankBtn/backGround/BuyTankBtn; tap BuyTankBtn; wait 1; show guideBuyTankBtn/backGround; show guideSynthesisTank/backGround/boxes1/GuideFinger;"
                + " drag boxes1/airPort/Tank boxes0/airPort/Tank; wait 1; show guideSynthesisTank/backGround; show guideStartBtn/backGround; tap MergeDlg/HideBtn; wait 1;"
                + " show guideStartBtn/backGround/StartBtn/GuideFinger; tap StartBtn; wait 0.1; show guideStartBtn/backGround; focus off");
            string[] lines = shown.Split('\n');
            Assert.Equal("BuyTankBtn [button]", lines[0]);
            Assert.Equal("  GuideFinger", lines[1]);
            Assert.StartsWith("error: show guideBuyTankBtn/backGround", lines[2]);
            Assert.Equal("GuideFinger", lines[3]);
            Assert.StartsWith("error: show guideSynthesisTank/backGround", lines[4]);
            Assert.StartsWith("error: show guideStartBtn/backGround", lines[5]);
            Assert.Equal("GuideFinger", lines[6]);
            Assert.StartsWith("error: show guideStartBtn/backGround", lines[7]);
            Assert.Equal(new[] { 0, 1, 2, 3 }, play.Save["completeGuids"].ToObject<int[]>());

            // A merge before the merge guide has lifted the slots leaves them on the pad.
            shown = new Play().Run("wait 4; tap BuyTankBtn; drag boxes1/airPort/Tank boxes0/airPort/Tank; wait 1; show layoutBox");
            Assert.Equal("2,-,-,-", PadTests.Pads(shown)[0]);
        }

        // ------------------------------------------------------------ rules

        [Fact]
        public void SignInRewardByDayAndCharactersOnTheSecondAndSeventhDay()
        {
            Play play = new Play();
            play.Run("wait 1; focus off");
            // Indexed by yesDay: OkBtn pays these diamonds, so index 1 pays none but gives
            // character 12, and index 6 pays 50 plus character 13.
            double[] diamonds = { 20, 0, 30, 40, 50, 50, 50 };
            for (int day = 0; day < 7; day++)
            {
                play.Edit(app =>
                {
                    // myTime is today and nowDayHave is false, so each run claims the slot set by
                    // yesDay with no day change in between.
                    app["myTime"] = Today;
                    app["yesDay"] = day;
                    app["nowDayHave"] = false;
                    app["diamonds"] = 0;
                    app["peopleId"] = 0;
                });
                play.Run("wait 4; tap topLeft/SignInBtn; tap OkBtn; wait 3; focus off");
                JObject save = play.Save;
                Assert.Equal(diamonds[day], (double)save["diamonds"]);
                Assert.Equal(day == 1 ? 12 : day == 6 ? 13 : 0, (int)save["peopleId"]);
                Assert.True((bool)save["nowDayHave"]);
            }
            // The ad button gives the day's character too.
            foreach (int day in new[] { 1, 6 })
            {
                // Ownership of characters 12 and 13 is cleared so that the ad claim has to grant
                // them again.
                play.Edit(app => { app["yesDay"] = day; app["nowDayHave"] = false; app["peopleId"] = 0; app["peopleOk"][12] = false; app["peopleOk"][13] = false; });
                play.Run("wait 4; tap topLeft/SignInBtn; tap AdBtn; wait 3; focus off");
                Assert.Equal(day == 1 ? 12 : 13, (int)play.Save["peopleId"]);
                Assert.True((bool)play.Save["peopleOk"][day == 1 ? 12 : 13]);
            }
        }

        [Fact]
        public void GuideShownOnAStartFollowsTheCompletedOnes()
        {
            // Rows follow done = 1…4, with guides 0 up to done − 1 completed; columns are the buy,
            // merge and start guides. Only guide 0 done shows the buy guide, guides 0–2 done show
            // the start guide, and other counts show none.
            string[][] expected =
            {
                new[] { "backGround", "error", "error" },
                new[] { "error", "error", "error" },
                new[] { "error", "error", "backGround" },
                new[] { "error", "error", "error" },
            };
            for (int done = 1; done <= 4; done++)
            {
                Play play = new Play();
                play.Run("wait 1; focus off");
                play.Edit(app => app["completeGuids"] = new JArray(Enumerable.Range(0, done)));
                // Indented child lines and empty lines are dropped, and each remaining line is cut
                // at its first colon, so a found guide leaves backGround and a missing one leaves
                // error.
                string[] shown = play.Run("wait 4; show guideBuyTankBtn/backGround; show guideSynthesisTank/backGround; show guideStartBtn/backGround")
                    .Split('\n').Where(l => !l.StartsWith(" ") && l.Length > 0).Select(l => l.Split(':')[0]).ToArray();
                Assert.Equal(expected[done - 1], shown);
            }
        }
    }

    /// <summary>The launcher's scene in this process, for rules that only code reaches.</summary>
    static class LauncherScene
    {
        /// <summary>
        /// Each boot gets a new directory under the temp path, so no earlier save is present, then
        /// runs the same wait 4 that the scripts open with.
        /// </summary>
        public static Launcher.Host Boot(TextWriter shown = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "tankgame-" + Guid.NewGuid().ToString("N"));
            UnityEngine.Debug.Out = TextWriter.Null;
            // AppData holds its instance in this static field; clearing it makes the host booted
            // next build a new AppData instead of reusing one from an earlier test in this
            // process.
            typeof(AppData).GetField("_sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Launcher.Host host = new Launcher.Host(dir, shown ?? TextWriter.Null);
            host.Boot();
            host.Execute("wait 4");
            return host;
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time; these tests read static state such as
    /// AppData.Instance and UIMgr.Instance.
    /// </summary>
    [Collection("engine")]
    public class DailyRuleTests
    {
        [Fact]
        public void TurntableLandsByItsWeightsAndPaysEachSlotsPrize()
        {
            Launcher.Host host = LauncherScene.Boot();
            Turntable wheel = UIMgr.Instance.turntable.GetComponent<Turntable>();
            UIMgr.Instance.turntable.SetActive(true);
            // Seeds UnityEngine.Random so that the 10000 draws repeat from run to run.
            UnityEngine.Random.InitState(7);
            MethodInfo roll = typeof(Turntable).GetMethod("RandomIndex", BindingFlags.NonPublic | BindingFlags.Instance);
            int[] hits = new int[8], weights = { 14, 23, 23, 3, 23, 10, 3, 1 };
            for (int i = 0; i < 10000; i++)
            {
                roll.Invoke(wheel, null);
                hits[wheel.index]++;
                // Eight slots 45 degrees apart: for example, index 3 with cycleNum 5 must give end
                // = 1800 + 135 = 1935.
                Assert.Equal(wheel.cycleNum * 360 + 45 * wheel.index, wheel.end);
            }
            // The weights add up to 100, so slot i should land about weights[i] × 100 times in
            // 10000 draws, within 150. For slot 7, with weight 1, that range is −50 to 250.
            for (int i = 0; i < 8; i++) Assert.InRange(hits[i], weights[i] * 100 - 150, weights[i] * 100 + 150);

            AppData app = AppData.Instance;
            // Starting at 1750, slot 2's 150 seconds would reach 1900, but 1800 is expected below,
            // so the speed time is capped there.
            app.curQuickTime = 1750;
            string[] tips = { "恭喜获得3颗复活爱心", "恭喜获得6个空投坦克", "恭喜获得双倍加速150s", null, "恭喜获得5倍收益60s", "恭喜获得半小时金币收益" };
            // showIndex counts only the slots with a tip, so slot 3 is skipped, slot 4 shows as 3
            // and slot 5 as 4.
            int[] shownAs = { 0, 1, 2, -1, 3, 4 };
            for (int i = 0; i < 8; i++)
            {
                wheel.index = i;
                wheel.RewardInfo();
                // Slots 3, 6 and 7 pay skins and have no text checked here; they are checked
                // through the owned and equipped ids below.
                if (i < 6 && tips[i] != null)
                {
                    Assert.Equal(tips[i], RewardTip.Instance.turntTipInfo.tipText.text);
                    Assert.Equal(shownAs[i], RewardTip.Instance.showIndex);
                }
            }
            Assert.Equal(6, app.airdropCount);
            Assert.Equal(1800, app.curQuickTime);
            Assert.Equal(60, app.ProfitRateTime, 1);
            Assert.True(app.peopleOk[1] && app.bulletOk[1] && app.animationOk[1]);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { app.peopleId, app.bulletId, app.animationId });
            // The boosts won start at once: double speed, and five times the income counting down.
            host.Execute("wait 1");
            Assert.Equal(2, app.quickRate);
            Assert.Equal(5, app.tankProfitRate);
            Assert.True(app.ProfitRateTime < 60);

            // With every skin owned, the skin slots pay diamonds instead: 100 for a character, 50 for a bullet or a dance.
            foreach (List<bool> owned in new[] { app.peopleOk, app.bulletOk, app.animationOk })
                for (int i = 0; i < owned.Count; i++) owned[i] = true;
            // RefreshInfo runs after every skin is marked owned, so the skin slots that follow pay
            // diamonds.
            wheel.RefreshInfo();
            foreach (int i in new[] { 3, 6, 7 })
            {
                // diamonds is reset before each slot, so the amount read after closing the tip and
                // waiting three seconds is that slot's prize alone.
                app.diamonds = 0;
                wheel.index = i;
                wheel.RewardInfo();
                Assert.Equal(i == 3 ? "恭喜获得100钻石" : "恭喜获得50钻石", RewardTip.Instance.turntTipInfo.tipText.text);
                host.Execute("tap closeTipBtn");
                host.Execute("wait 3");
                Assert.Equal(i == 3 ? 100 : 50, app.diamonds);
            }

            // The wheel stops turned the way it spun, with the won slot where the spin brought it.
            do roll.Invoke(wheel, null); while (wheel.index % 4 == 0);
            host.Execute("wait 10");
            Assert.Equal((360 - 45 * wheel.index) % 360, wheel.turnInfo.localRotation.eulerAngles.z, 0);
        }

        [Fact]
        public void AchievementDotAndRowReadTheCounterOfTheirKind()
        {
            LauncherScene.Boot();
            TaskIndex[] kinds = { TaskIndex.addHeCheng, TaskIndex.addChe, TaskIndex.addJinDan, TaskIndex.addGuanKa, TaskIndex.addAd, TaskIndex.addDia };
            AppData app = AppData.Instance;
            UIMgr.Instance.taskInfo.SetActive(true);
            Engine.Step(2);
            TaskInfo tasks = UIMgr.Instance.taskInfo.GetComponent<TaskInfo>();
            tasks.BtnClickList(tasks.transform.Find("AchievementBtn").gameObject);
            Engine.Step(2);
            // Achievements 5–34 take their counter kind in turn: for example, id 12 gives (12 − 5)
            // % 6 = 1, so addChe. Every other achievement is marked taken in taskBool, so only the
            // one under test can raise the dot.
            for (int id = 5; id < 35; id++)
            {
                int need = ConfigManager.Instance.taskConfig.GetTaskInfo(id).needNum;
                for (int i = 5; i < 35; i++) app.taskBool[i] = i != id;
                foreach (int have in new[] { need - 1, need })
                {
                    // Each pass starts from all-zero counters and sets only this kind's counter:
                    // one short of need, then exactly need.
                    app.achHaveNum = new List<int> { 0, 0, 0, 0, 0, 0 };
                    app.achHaveNum[(int)kinds[(id - 5) % 6]] = have;
                    UIMgr.Instance.ShowRed1();
                    Engine.Step(2);
                    // The red dot is up only when the counter reaches need, and the row's nowNum
                    // shows the counter as it is.
                    Assert.Equal(have == need, UIMgr.Instance.achievementRed);
                    tasks.Refresh();
                    Assert.Equal(have.ToString(), tasks.achievementItemList.Single(t => t.id == id).nowNum.text);
                }
            }
        }

        [Fact]
        public void ChangeLanguageRefreshesShownCaptionsAndHiddenOnesWhenShown()
        {
            Launcher.Host host = LauncherScene.Boot();
            host.Execute("tap SetUpBtn");
            // title is found once and is still read after the dialog is closed and reopened, so
            // the last check passes only if reopening shows this same object with its caption
            // updated while hidden.
            Text title = GameObject.Find("SetDlg(Clone)/title").GetComponent<Text>();
            LocalizationManager.Instance.ChangeLanguage(SystemLanguage.ChineseSimplified);
            Assert.Equal("设置", title.text);
            LocalizationManager.Instance.ChangeLanguage(SystemLanguage.English);
            Assert.Equal("Settings", title.text);
            host.Execute("tap SetDlg/HideBtn");
            LocalizationManager.Instance.ChangeLanguage(SystemLanguage.ChineseSimplified);
            host.Execute("tap SetUpBtn");
            Assert.Equal("设置", title.text);

            // A row holding only its key loads as a key with no captions; the other rows load all the same.
            LanguageConfig table = ScriptableObject.CreateInstance<LanguageConfig>();
            table.ReSetData(new List<string> { "key", "ChineseSimplified", "English" },
                new List<List<string>> { new List<string> { "blank" }, new List<string> { "set", "设置", "Settings" } });
            // OnEnable runs after ReSetData, so the lookups below read the rows just given.
            table.OnEnable();
            Assert.Equal("Settings", table.GetString("set", SystemLanguage.English));
            Assert.Null(table.GetString("blank", SystemLanguage.English));
        }

        [Fact]
        public void SavedVolumeReachesTheMusicAndEveryEffectSource()
        {
            Play play = new Play();
            play.Run("wait 1; focus off");
            play.Edit(app => app["volume"] = 0.25);
            UnityEngine.Debug.Out = TextWriter.Null;
            typeof(AppData).GetField("_sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Unlike LauncherScene.Boot, this host is given play.Data, the place the scripted run
            // and Edit saved to, so it starts with volume 0.25.
            Launcher.Host host = new Launcher.Host(play.Data, TextWriter.Null);
            host.Boot();
            host.Execute("wait 4");
            SoundManager sound = SoundManager.Instance;
            Assert.Equal(0.25f, sound.musicAudio.volume);
            // Eight coin effects are played back to back so that at least eight effect sources
            // exist, and each of them is checked for the saved volume.
            for (int i = 0; i < 8; i++) sound.Play(Enums.SoundId.Coin, false, null, -1);
            Assert.True(sound.effectAudios.Count >= 8);
            Assert.All(sound.effectAudios, a => Assert.Equal(0.25f, a.volume));
        }
    }
}
