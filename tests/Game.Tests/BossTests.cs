/*
 * Runs scripted play from a save prepared with RunTests.At and checks the lines that the script's
 * show commands print, along with values left in the save. The first test plays a boss level to
 * the win screen; the second compares two levels' boss name, blood, skin and bossHit.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The boss level from the start (J35) and the rules it rests on.</summary>
    public class BossTests
    {
        [Fact]
        public void BossEntersIsShotDownAndTheGoldenEggRoadEndsTheLevel()
        {
            // curTank is set to 27 in the save before the run, and the tankeBloodVolume of 114
            // asserted below goes with that value.
            Play play = RunTests.At(4, app => app["curTank"] = 27);
            // Each wait places the next show: 16.5 seconds after StartBtn the boss panel is up, 5
            // seconds later percent reads the golden-egg road and the boss blood reads 0, and 10
            // more bring ResultDlg/Win.
            string shown = play.Run("wait 3; tap StartBtn; wait 16.5; show RunDlg; show bossSkin; show Dlg/guanka; wait 5; show RunDlg/percent; show RunDlg/bossBloodVolume;"
                + " wait 10; show ResultDlg/Win; focus off");
            Assert.Contains("bossName \"兔老大\"", shown);
            Assert.Contains("bossTipText \"Tips:建议使用4级以上坦克！\"", shown);
            Assert.Contains("bossBloodVolume \"2K\"", shown);
            Assert.Contains("tankeBloodVolume \"114\"", shown);
            Assert.Contains("TouKui(Clone)", shown);
            Assert.Contains("guanka sprite=guanka_TouKui", shown);
            Assert.Contains("percent \"金蛋奖励路段\"", shown);
            Assert.Contains("bossBloodVolume \"0\"", shown);
            Assert.Contains("Win", shown);
            Assert.Equal(5, (int)play.Save["levelId"]);
        }

        [Fact]
        public void BossBloodHitIdAndSkinFollowTheLevel()
        {
            Play fifth = RunTests.At(4);
            string shown = fifth.Run("wait 3; tap StartBtn; wait 16.5; show RunDlg; show bossSkin; focus off");
            Assert.Contains("bossName \"兔老大\"", shown);
            Assert.Contains("bossBloodVolume \"2K\"", shown);
            Assert.Contains("TouKui(Clone)", shown);
            Assert.Equal(15, (int)fifth.Save["bossHit"]);

            Play tenth = RunTests.At(9);
            shown = tenth.Run("wait 3; tap StartBtn; wait 16.5; show RunDlg; show bossSkin; focus off");
            Assert.Contains("bossName \"鸡太美\"", shown);
            Assert.Contains("bossBloodVolume \"2.8K\"", shown);
            Assert.Contains("UFO(Clone)", shown);
            Assert.Equal(16, (int)tenth.Save["bossHit"]);
        }
    }
}
