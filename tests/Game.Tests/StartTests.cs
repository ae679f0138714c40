/*
 * Session-level tests run from a fresh save: the splash and first main screen, writing the save on
 * focus loss and quit and reading it back, time away and a clock set back, the reset of daily
 * counters on a new day, and an ad's success and failure. A fresh save shows 10K coins, 0
 * diamonds, 0 hearts and the first level.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Boot, save and resume, the daily reset and the ads, from the start (J1, J2, J3, J36).</summary>
    public class StartTests
    {
        [Fact]
        public void BootShowsSplashThenMainScreenWithTheSave()
        {
            Play play = new Play();
            string shown = play.Run("wait 0.6; show SplashLayer; wait 3; show MainLayer; show StatusBarDlg");
            // The splash's loading text has reached 100% by 0.6 s.
            Assert.Contains("loadSliderText \"100%\"", shown);
            Assert.Contains("coinCount \"10K\"", shown);
            Assert.Contains("diamondsCount \"0\"", shown);
            Assert.Contains("reliveCoinCount \"0\"", shown);
            Assert.Contains("curLevel \"第1关\"", shown);
            Assert.Contains("StatusBarDlg(Clone)", shown);
            Assert.DoesNotContain("Exception", play.Log);
        }

        [Fact]
        public void SaveOnFocusLossAndQuitResumesAndAwayTimeIsMeasured()
        {
            Play play = new Play();
            play.Run("wait 3; tap AdDiaBtn; wait 0.1; tap closeTipBtn; wait 3; focus off; quit");
            Assert.Equal(20, (double)play.Save["diamonds"]);
            // A new Run starts from the written save, so the 20 diamonds come back.
            string shown = play.Run("wait 3; show MainLayer/diamondsCount");
            Assert.Contains("diamondsCount \"20\"", shown);

            // The 2.5 s sleep between focus off and focus on is saved as switchTime, which must
            // fall between 2 and 4.
            play.Type("wait 3", "focus off", "sleep 2.5", "focus on", "focus off", "quit");
            ulong away = (ulong)play.Save["switchTime"];
            Assert.InRange(away, 2UL, 4UL);

            // The clock set back an hour before the saved exit time: no time away, no offline earnings.
            play.Edit(app => app["outTime"] = (ulong)app["outTime"] + 3600);
            play.Run("wait 0.1; focus off");
            Assert.Equal(0UL, (ulong)play.Save["outSpanTime"]);
        }

        [Fact]
        public void NewDayResetsSpinAdsTasksAndMovesSignIn()
        {
            Play play = new Play();
            play.Run("focus off");
            play.Edit(app =>
            {
                // A myTime value from a past day, so the next session applies the daily reset.
                app["myTime"] = "200011";
                app["turntableNum"] = 0;
                app["adDian"] = 0;
                app["dayHaveNum"] = new Newtonsoft.Json.Linq.JArray(4, 2, 1, 3, 5);
                app["taskBool"][0] = true;
                app["nowDayHave"] = true;
                app["yesDay"] = 6;
            });
            play.Run("wait 0.1; focus off");
            Newtonsoft.Json.Linq.JObject save = play.Save;
            Assert.Equal(1, (int)save["turntableNum"]);
            // The daily ad count returns to 3 and the spin count to 1.
            Assert.Equal(3, (int)save["adDian"]);
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, save["dayHaveNum"].ToObject<int[]>());
            Assert.False((bool)save["taskBool"][0]);
            Assert.Equal(0, (int)save["yesDay"]);
            Assert.False((bool)save["nowDayHave"]);
        }

        [Fact]
        public void AdPaysOnSuccessAndShowsTipOnFailure()
        {
            Play play = new Play();
            string shown = play.Run("wait 3; tap AdDiaBtn; wait 0.1; show RewardTip/infoObj/tipText; tap closeTipBtn; wait 3; show MainLayer/diamondsCount;"
                + " ad fail; tap AdDiaBtn; wait 0.1; show TipDlg; wait 3; show MainLayer/diamondsCount");
            Assert.Contains("tipText \"恭喜获得20钻石\"", shown);
            Assert.Contains("tip \"广告播放失败！\"", shown);
            // The balance reads 20 after the successful ad and still 20 after the failed one.
            Assert.Equal(2, shown.Split("diamondsCount \"20\"").Length - 1);
            Assert.Contains("SDK showAd", play.Log);
        }
    }
}
