/*
 * End-to-end checks of a level run, each written as a Play script of waits, taps, swipes and show
 * commands whose printed object trees are then searched for names and texts. At builds a Play on
 * an edited save so that a test can start at any level, and Unlocked adds owned characters to such
 * a save. Percent and Roads parse the show output, and the saved JObject read through Play.Save
 * shows what a run paid or moved on. An absent object prints as an "error: show ... no active
 * object" line, so where something must be gone, the error itself is asserted.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The run from the start: a level, driving and shooting, obstacles, pause, death, win, a character for video (J28-J34).</summary>
    public class RunTests
    {
        /// <summary>A save that starts at a level (the roads of level 2 slide a block into the lane, level 4 is a boss level).</summary>
        internal static Play At(int level, Action<JObject> change = null)
        {
            Play play = new Play();
            // Focus loss writes the save, so Edit below has one to change.
            play.Run("focus off");
            play.Edit(app =>
            {
                app["levelId"] = level;
                app["showLevel"] = level;
                if (change != null) change(app);
            });
            return play;
        }

        /// <summary>
        /// Marks all 14 peopleOk entries true, so every character counts as owned.
        /// </summary>
        static void Unlocked(JObject app) { app["peopleOk"] = new JArray(Enumerable.Repeat(true, 14)); }

        /// <summary>
        /// Starts level 0 of a fresh save: 3 s to the main screen, the tutorial closed after the
        /// intro, then a 20-unit swipe.
        /// </summary>
        const string Level0 = "wait 3; tap StartBtn; wait 5; tap CloseTeachBtn; swipe 20 0; ";

        /// <summary>
        /// Takes the last percent value printed; for output showing "0%" and then "12%", it returns
        /// 12.
        /// </summary>
        static int Percent(string shown) { return Regex.Matches(shown, "percent \"(\\d+)%\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Last(); }

        [Fact]
        public void StartLaysTheLevelsRoadsAndPlaysTheIntroThenTheTutorials()
        {
            Play play = new Play();
            string shown = play.Run("wait 3; tap StartBtn; wait 1; show StatusBarDlg; show RunDlg/PauseBtn; show Road; wait 3; show RunDlg; wait 2; show RunDlg/percent;"
                + " tap CloseTeachBtn; wait 2; show RunDlg/percent");
            // The status bar is hidden once a run starts.
            Assert.Contains("error: show StatusBarDlg: no active object", shown);
            // No pause during the intro: the button comes with control after ready-go.
            Assert.Contains("error: show RunDlg/PauseBtn: no active object", shown);
            Assert.Contains("Road0_0(Clone)", shown);
            Assert.Contains("Road0_1(Clone)", shown);
            Assert.Contains("RoadEnd(Clone)", shown);
            Assert.Contains("currentPoint \"1\"", shown);
            Assert.Contains("CloseTeachBtn [button]", shown);
            Assert.Contains("TeachObj", shown);
            Assert.Contains("percent \"0%\"", shown);
            // Progress reads 0% while the tutorial is up and is above 5% two seconds after it is
            // closed.
            Assert.True(Percent(shown) > 5);

            shown = At(1).Run("wait 3; tap AgainBtn; wait 4; show RunDlg/jianTou; show RunDlg/closeBtn; tap closeBtn; wait 1; show RunDlg/PauseBtn");
            Assert.Contains("jianTou", shown);
            Assert.Contains("closeBtn [button]", shown);
            Assert.Contains("PauseBtn [button]", shown);
        }

        [Fact]
        public void BulletsBreakWhatTheyMeetEggsPayDoorsFreeACarRampsStopThem()
        {
            Play play = new Play();
            string shown = play.Run(Level0 + "wait 7; show Road/Pool_Road0_0; show RunDlg; wait 5; show bulletOutParent; wait 12; show ResultDlg");
            // Only the road listing, which is printed before the first RunDlg.
            string road = shown.Substring(0, shown.IndexOf("RunDlg"));
            Assert.DoesNotContain("Item13(Clone)", road);
            Assert.DoesNotContain("Item6(Clone)", road);
            Assert.Contains("Item1(Clone)", road);
            Assert.DoesNotContain("texiao", road);
            // The run's coin counter has moved off zero.
            Assert.DoesNotContain("coinGet \"0\"", shown);
            // Searched only in what follows bulletOutParent, so the bullets must be found under
            // that node.
            Assert.Contains("Bullet0(Clone)", shown.Substring(shown.IndexOf("bulletOutParent")));
            Assert.Contains("addDiamondNum \"+1\"", shown);
        }

        [Fact]
        public void ABlockSlidingIntoTheLaneOrOneSteeredIntoKillsTheTank()
        {
            // Level 2 kills the tank by 10.5 s without any input, and Item2 is then gone from the
            // road pool.
            string shown = At(2).Run("wait 3; tap StartBtn; wait 10.5; show ReliveDlg; show Road/Pool_Road2_0");
            Assert.Contains("toEnd \"还差71%就到终点\"", shown);
            Assert.DoesNotContain("Item2(Clone)", shown);
            // The side block of level 0 stands at the left bound; half way there the tank passes it.
            Assert.Contains("toEnd \"还差75%就到终点\"", new Play().Run("wait 3; tap StartBtn; wait 5; tap CloseTeachBtn; swipe -300 0; wait 6; show ReliveDlg/toEnd"));
            // A 150-unit swipe left does not kill the tank, so there is no relive dialog to show.
            Assert.Contains("error", new Play().Run("wait 3; tap StartBtn; wait 5; tap CloseTeachBtn; swipe -150 0; wait 6; show ReliveDlg/toEnd"));
            // The laser beside the first road of level 19 lights up as the tank comes near and kills one steered into it.
            shown = At(19).Run("wait 3; tap StartBtn; wait 3; swipe 300 0; wait 3; show obs_F/Item14(Clone)_0; wait 3; show ReliveDlg");
            Assert.Contains("teXiao", shown);
            Assert.Contains("ReliveDlg(Clone)", shown);
        }

        [Fact]
        public void PauseStopsTimeGoOnResumesAfterReadyGoExitReturnsToThePad()
        {
            string shown = new Play().Run(Level0 + "wait 1; tap PauseBtn; show RunDlg/percent; wait 3; show RunDlg/PauseUI; show RunDlg/percent;"
                + " tap GoOnBtn; show RunDlg/ReadyAnima; wait 3; show RunDlg/percent; tap PauseBtn; tap ExitBtn; wait 1; show StatusBarDlg; show MainLayer/curLevel");
            int[] percent = Regex.Matches(shown, "percent \"(\\d+)%\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            // The first two readings come 3 s apart while paused and are equal; the third, taken
            // after Go On and 3 s more, is higher.
            Assert.Equal(percent[0], percent[1]);
            Assert.True(percent[2] > percent[1]);
            Assert.Contains("GoOnBtn [button]", shown);
            Assert.Contains("ReadyAnima", shown);
            Assert.Contains("StatusBarDlg(Clone)", shown);
            // Exit brings back the status bar and the main screen's level label.
            Assert.Contains("curLevel \"第1关\"", shown);
        }

        [Fact]
        public void DeathOffersATrialCharacterThenSkipEndsInALoss()
        {
            Play play = At(2);
            string shown = play.Run("wait 3; tap StartBtn; wait 10.5; show ReliveDlg; wait 3.5; tap SkipBtn; wait 4; show ResultDlg; wait 3.5;"
                + " tap ReturnBtn; wait 1; show MainLayer/curLevel; focus off");
            Assert.Contains("mText \"复活体验\"", shown);
            // The relive dialog offers a character to try (showPlayer) before the skip.
            Assert.Contains("showPlayer", shown);
            Assert.Contains("Lose", shown);
            Assert.Contains("curLevel \"第3关\"", shown);
            // A loss does not advance levelId.
            Assert.Equal(2, (int)play.Save["levelId"]);
            // Dying also logs an SDK vibration call.
            Assert.Contains("SDK getVibrations 100 True", play.Log);
        }

        [Fact]
        public void ReviveSpendsAHeartOrMarksTheAdAndTheCountdownEndsTheRun()
        {
            Play hearts = At(2, app => { Unlocked(app); app["reliveCoin"] = 1; });
            string shown = hearts.Run("wait 3; tap StartBtn; wait 10.5; show ReliveDlg; tap ReliveBtn; wait 4; show RunDlg/PauseBtn; focus off");
            Assert.Contains("mText \"立即复活\"", shown);
            Assert.Contains("daojishiUI", shown);
            Assert.Contains("PauseBtn [button]", shown);
            // The single heart is spent, leaving reliveCoin at 0.
            Assert.Equal(0, (double)hearts.Save["reliveCoin"]);

            Play ad = At(2, Unlocked);
            // With no hearts, the relive button plays an ad, and the revived run goes on to a win.
            shown = ad.Run("wait 3; tap StartBtn; wait 10.5; tap ReliveBtn; wait 30; show ResultDlg/Win");
            Assert.Contains("Win", shown);
            Assert.Contains("SDK showAd", ad.Log);

            // Left alone, the relive countdown runs out and the run ends in a loss.
            shown = At(2, Unlocked).Run("wait 3; tap StartBtn; wait 18; show ResultDlg/Lose");
            Assert.Contains("Lose", shown);

            // Steered round a ramp, the tank falls into the gap past it; revived, it jumps the gap and wins.
            shown = At(1, app => { Unlocked(app); app["reliveCoin"] = 1; }).Run("wait 3; tap StartBtn; wait 4; tap closeBtn; swipe 300 0; wait 16; show ReliveDlg/toEnd;"
                + " tap ReliveBtn; wait 24; show ResultDlg/Win");
            Assert.Contains("toEnd \"还差34%就到终点\"", shown);
            Assert.Contains("Win", shown);
        }

        [Fact]
        public void WinPaysTheRunAndMovesToTheNextLevel()
        {
            Play play = At(0, Unlocked);
            // quit ends the session, so the later Run starts from the written save.
            string shown = play.Run(Level0 + "wait 24; show ResultDlg; tap GetBtn; wait 3; show StatusBarDlg; quit");
            Assert.Contains("Win", shown);
            Assert.Contains("currentPoint \"第2关\"", shown);
            Assert.Contains("addDiamondNum \"+1\"", shown);
            Assert.Contains("StatusBarDlg(Clone)", shown);
            Assert.DoesNotContain("error inside a tween callback", play.Log);
            Assert.Contains("curLevel \"第2关\"", play.Run("wait 3; show MainLayer/curLevel"));
            Assert.Equal(1, (int)play.Save["levelId"]);
            Assert.Equal(1, (int)play.Save["showLevel"]);
            // A fresh save starts with 0 diamonds, so the +1 shown on the result is the whole
            // balance.
            Assert.Equal(1, (double)play.Save["diamonds"]);
        }

        [Fact]
        public void ResultPaysTheRunsCoinsOnceAndDoubleGivesFiveTimes()
        {
            // An empty pad, so no idle income mixes in (the eggs pay from the saved average profit).
            Action<JObject> empty = app => { Unlocked(app); app["airIds"] = new JArray(-2, -2, -2, -2); app["averageProfit"] = 10; };
            // Reads the number after the plus sign in the result's addCoinNum text; for example,
            // "+230" gives 230.
            Func<string, long> added = shown => long.Parse(Regex.Match(shown, "addCoinNum \"\\+(\\d+)\"").Groups[1].Value);
            Play play = At(0, empty);
            long coins = added(play.Run(Level0 + "wait 24; show ResultDlg/addCoinNum; tap GetBtn; wait 3; focus off"));
            Assert.True(coins > 0);
            // A fresh save holds 10000 coins, so the shown amount was added exactly once.
            Assert.Equal(10000 + coins, (double)play.Save["coinCount"]);
            Play twice = At(5, empty);
            coins = added(twice.Run("wait 3; tap StartBtn; wait 28; show ResultDlg/addCoinNum; tap DoubleBtn; wait 3; focus off"));
            // DoubleBtn credits five times the shown amount instead.
            Assert.Equal(10000 + 5 * coins, (double)twice.Save["coinCount"]);
            Assert.Equal(5, (double)twice.Save["diamonds"]);
            // The win at level 5 moves levelId to 6.
            Assert.Equal(6, (int)twice.Save["levelId"]);
        }

        [Fact]
        public void CharacterForVideoUnlocksAndEquipsIt()
        {
            Play play = new Play();
            // After collecting, adPlayer offers a character for an ad; watching the ad shows oK,
            // and CloseBtn2 returns to the main screen.
            string shown = play.Run(Level0 + "wait 24; tap GetBtn; wait 3; show adPlayer; tap AdBtn; wait 0.5; show adPlayer; tap CloseBtn2; wait 1; show StatusBarDlg; focus off");
            Assert.Contains("AdBtn [button]", shown);
            Assert.Contains("CloseBtn2 [button]", shown);
            Assert.Contains("oK", shown);
            Assert.Contains("StatusBarDlg(Clone)", shown);
            int id = (int)play.Save["peopleId"];
            Assert.NotEqual(0, id);
            // The equipped id has changed away from 0, and that id is marked owned in peopleOk.
            Assert.True((bool)play.Save["peopleOk"][id]);
        }

        [Fact]
        public void LevelsLayTheirRoadsAndEveryFifthEndsInABossRoad()
        {
            string shown = At(3).Run("wait 3; show Road");
            // A normal level lays its two segments and then RoadEnd.
            Assert.Equal(new[] { "Road3_0", "Road3_1", "RoadEnd" }, Roads(shown));
            shown = At(4).Run("wait 3; tap StartBtn; wait 1; show Road");
            string[] boss = Roads(shown);
            // Level 4 lays one segment, then the boss road, then one of two boss end roads, with
            // gold roads also pooled.
            Assert.Equal(new[] { "Road4_0", "Road_Boss" }, boss.Take(2));
            Assert.Matches("RoadBossEnd_[01]", boss[2]);
            Assert.Contains("Pool_RoadGold_", shown);
            // Level 9 lists Road9_1 first.
            Assert.Equal("Road9_1", Roads(At(9).Run("wait 3; show Road"))[0]);
        }

        /// <summary>The active road segments in show's order (one under each pool).</summary>
        static string[] Roads(string shown)
        {
            // Matches lines indented exactly four spaces, like "    Road3_0(Clone)_0", and keeps
            // the name before (Clone), here Road3_0.
            return Regex.Matches(shown, "^    (Road\\w+)\\(Clone\\)_\\d+$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
