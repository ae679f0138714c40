/*
 * Shop and main-screen offer tests, each building a Play on an edited save through Saved and
 * reading the pad slots through Pads, both imported from PadTests. Each Pads entry is one
 * comma-separated row of slots in which "-" marks an empty slot, and a save whose airIds are four
 * -2 values starts with an empty row. Coin and diamond balances in the save are checked against
 * the starting values the edits set, or against the 10000 coins of a fresh save where coinCount is
 * left alone.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game.Tests.PadTests;

namespace Game.Tests
{
    /// <summary>The shop and the offers of the main screen from the start (J14-J20).</summary>
    public class ShopTests
    {
        [Fact]
        public void TankShopListsEveryTankAndSellsForCoinsDiamondsOrAnAd()
        {
            Play play = Saved(app =>
            {
                app["curMaxTankLevel"] = 5;
                app["tankIds"] = new JArray(1, 2, 3, 4, 5);
                app["airIds"] = new JArray(5, -2, -2, -2);
                app["diamonds"] = 45;
            });
            string shown = play.Run("wait 3; tap TankShopBtn; wait 1; show TankShopDlg; tap content/item/BuyBtn#1; tap content/item/BuyBtn#3; wait 0.1;"
                + " tap content/item/BuyBtn#2; wait 0.1; show getDiamonds/wenben; tap getDiamonds/HideBtn; tap content/item/BuyBtn#4; wait 0.1; show TipDlg;"
                + " tap content/item/AdBtn; wait 0.1; tap TankShopDlg/HideBtn; wait 1.1; show layoutBox; show Dlg; focus off");
            // Each listed entry prints item(Clone) once, so the split count minus one counts the
            // 27 tanks listed.
            Assert.Equal(27, shown.Split("item(Clone)").Length - 1);
            Assert.Contains("tankName \"坦克3\"", shown);
            Assert.Contains("tankLv \"LV.3\"", shown);
            Assert.Contains("profit \"9/每秒\"", shown);
            Assert.Contains("tankCost \"30\"", shown);
            Assert.Contains("wenben", shown);
            Assert.Contains("tip \"金币不足\"", shown);
            // Only the last Dlg listing is searched, which is taken after the shop was hidden.
            Assert.DoesNotContain("TankShopDlg", shown.Substring(shown.LastIndexOf("\nDlg\n", System.StringComparison.Ordinal)));
            // The ad's tank 2 lands as a crate; the bought ones as crates too, or by the upgrade offer.
            Assert.Contains("5", Pads(shown)[0]);
            Assert.Contains("A", Pads(shown)[0]);
            JObject save = play.Save;
            // The coin buys total 100, compared to three decimal places.
            Assert.Equal(10000 - 100, (double)save["coinCount"], 3);
            // 45 less the 30-diamond tank leaves 15.
            Assert.Equal(15, (double)save["diamonds"]);
        }

        [Fact]
        public void UpgradeOfferGivesTheTopTankByAdTheBoughtOneOnCloseAndOneOnAFailedAd()
        {
            System.Func<string, string> offer = taps =>
            {
                Play play = Saved(app => { app["curMaxTankLevel"] = 6; app["gailv"] = 99; app["airIds"] = new JArray(-2, -2, -2, -2); });
                // Past the merge guide an empty slot is picked at random, so only the contents count.
                return string.Join(",", Pads(play.Run("wait 3; tap BuyTankBtn; wait 0.1; " + taps + "; wait 0.1; show layoutBox"))[0].Split(',').OrderBy(x => x));
            };
            // Watching the offer's ad gives the top tank, level 6.
            Assert.Equal("-,-,-,6", offer("tap AdvancedDlg/AdReceiveBtn"));
            // Closing after 3.1 s gives a level 1 tank.
            Assert.Equal("-,-,-,1", offer("wait 3.1; tap AdvancedDlg/HideBtn"));
            // A failed ad gives nothing by itself; closing afterwards still gives the level 1
            // tank, so one tank in all.
            Assert.Equal("-,-,-,1", offer("ad fail; tap AdvancedDlg/AdReceiveBtn; wait 3.1; tap AdvancedDlg/HideBtn"));
        }

        [Fact]
        public void NotEnoughCoinsTradesThirtyDiamondsOrAnAdForHalfAnHourOfProfit()
        {
            Play play = Saved(app => { app["coinCount"] = 50; app["diamonds"] = 40; });
            // With 50 coins, the buy button opens GetCoinDlg, and ReceiveBtn pays in diamonds.
            play.Run("wait 3; tap BuyTankBtn; wait 0.1; tap GetCoinDlg/ReceiveBtn; wait 3; focus off");
            // 1800 seconds of the 5-per-second profit added to the 50 coins gives 9050.
            Assert.Equal(50 + 5 * 1800, (double)play.Save["coinCount"], 3);
            // 30 of the 40 diamonds are spent.
            Assert.Equal(10, (double)play.Save["diamonds"]);

            play.Edit(app => app["coinCount"] = 50);
            // Now 10 diamonds are too few, so ReceiveBtn opens the diamond offer instead.
            string shown = play.Run("wait 3; tap BuyTankBtn; wait 0.1; tap GetCoinDlg/ReceiveBtn; wait 0.1; show getDiamonds/wenben;"
                + " tap getDiamonds/HideBtn; tap GetCoinDlg/AdReceiveBtn; wait 3; focus off");
            Assert.Contains("wenben", shown);
            Assert.Equal(50 + 5 * 1800, (double)play.Save["coinCount"], 3);
            // The ad path paid the same 9000 coins and spent no diamonds.
            Assert.Equal(10, (double)play.Save["diamonds"]);
        }

        [Fact]
        public void NotEnoughDiamondsShowsTheDailyCountAndPaysTwentyByAd()
        {
            Play play = Saved(app => { app["coinCount"] = 50; app["adDian"] = 1; });
            string shown = play.Run("wait 3; tap BuyTankBtn; wait 0.1; tap GetCoinDlg/ReceiveBtn; wait 0.1; show getDiamonds/wenben;"
                + " tap getDiamonds/AdBtn; wait 3; show getDiamonds/wenben; tap getDiamonds/AdBtn; wait 0.1; show getDiamonds; wait 3; show MainLayer/diamondsCount; focus off");
            // The ad count starts from the saved adDian of 1 out of 3 and drops to 0 after one ad.
            Assert.Contains("wenben \"免费领取(1/3)\"", shown);
            Assert.Contains("wenben \"免费领取(0/3)\"", shown);
            // At zero, the offer shows a No button instead of paying, so only one 20 is credited.
            Assert.Contains("No [button]", shown);
            Assert.Contains("diamondsCount \"20\"", shown);
            Assert.Equal(20, (double)play.Save["diamonds"], 3);
        }

        [Fact]
        public void AirdropIconComesEveryMinuteAndGivesFourTanksForDiamondsOrAnAd()
        {
            Play play = Saved(app => { app["curMaxTankLevel"] = 5; app["diamonds"] = 3; app["airIds"] = new JArray(-2, -2, -2, -2); });
            string shown = play.Run("wait 3; show MainLayer/Airdrop; wait 31; show MainLayer/Airdrop; wait 30; tap MainLayer/Airdrop; wait 0.1;"
                + " tap AirdropDlg/ReceiveBtn; wait 0.1; show getDiamonds/wenben; tap getDiamonds/HideBtn; tap AirdropDlg/AdReceiveBtn; wait 1.2; show layoutBox;"
                + " wait 6; show layoutBox; show Dlg");
            // Visible at 3 s, gone 31 s later, and tappable again after another 30 s.
            Assert.Contains("Airdrop [button]\nerror: show MainLayer/Airdrop", shown.Replace("\r", ""));
            Assert.Contains("wenben", shown);
            // Past the merge guide gift boxes (G) take slots every 20 s too; the crates (A) fill the rest and open into tanks.
            List<string> pads = Pads(shown);
            // Right after the ad, every slot is filled, some of them with crates.
            Assert.DoesNotContain("-", pads[0]);
            Assert.Contains("A", pads[0]);
            Assert.DoesNotContain("A", pads[1]);
            // Six seconds later the crates have opened, and the row is still full.
            Assert.DoesNotContain("-", pads[1]);
            Assert.DoesNotContain("AirdropDlg", shown);

            play.Edit(app => { app["diamonds"] = 5; app["airIds"] = new JArray(-2, -2, -2, -2); });
            // Now 5 diamonds cover the price, so ReceiveBtn pays directly.
            shown = play.Run("wait 3; tap MainLayer/Airdrop; wait 0.1; tap AirdropDlg/ReceiveBtn; wait 0.1; show TipDlg; wait 1.2; show layoutBox; focus off");
            Assert.Contains("tip \"4台战机\"", shown);
            Assert.Equal("A,A,A,A", Pads(shown)[0]);
            // The four crates cost 4 of the 5 diamonds.
            Assert.Equal(1, (double)play.Save["diamonds"]);
        }

        [Fact]
        public void QuickButtonAddsBoostTimeByAdThatCountsDown()
        {
            Play play = new Play();
            string shown = play.Run("wait 3; tap QuickBtn; wait 0.1; show quickPoint/doubleTime; wait 60; show quickPoint/doubleTime; focus off");
            // Reading 02:29 just after the tap means about 150 s were added; 60 s later it reads
            // 01:29, and about 89.9 s are saved at focus loss.
            Assert.Contains("doubleTime \"02:29\"", shown);
            Assert.Contains("doubleTime \"01:29\"", shown);
            Assert.InRange((double)play.Save["curQuickTime"], 89, 90);
        }

        [Fact]
        public void MainScreenAdsPayTwentyDiamondsAndTwoHeartsThroughTheRewardTip()
        {
            Play play = new Play();
            string shown = play.Run("wait 3; tap AdReliveCoinBtn; wait 0.1; show RewardTip/infoObj/tipText; tap closeTipBtn; wait 3; show MainLayer/reliveCoinCount;"
                + " tap AdDiaBtn; wait 0.1; show RewardTip/infoObj/tipText; show MainLayer/diamondsCount; tap closeTipBtn; wait 3; show MainLayer/diamondsCount; focus off");
            Assert.Contains("tipText \"恭喜获得2颗复活爱心\"", shown);
            Assert.Contains("reliveCoinCount \"2\"", shown);
            Assert.Contains("tipText \"恭喜获得20钻石\"", shown);
            // The counter still reads 0 while the reward tip is open, and it rises only after the
            // tip closes.
            Assert.Contains("diamondsCount \"0\"", shown);
            Assert.Contains("diamondsCount \"20\"", shown);
            Assert.Equal(2, (double)play.Save["reliveCoin"], 3);
            Assert.Equal(20, (double)play.Save["diamonds"], 3);
        }

        // ------------------------------------------------------------ the rules the offers rest on

        [Fact]
        public void ShopPricesTheTwoLevelsBelowTheSecondBestAndUnownedOnesInDiamonds()
        {
            // Top level 6: levels 3 and 4 and those above 6 cost diamonds, the rest coins.
            Play play = Saved(app =>
            {
                app["curMaxTankLevel"] = 6;
                app["tankIds"] = new JArray(1, 2, 3, 4, 5, 6);
                app["airIds"] = new JArray(-2, -2, -2, -2);
                app["diamonds"] = 50;
            });
            string shown = play.Run("wait 3; tap TankShopBtn; wait 1; show content/item#2; show content/item#4; show content/item#5; show content/item#7;"
                + " tap content/item/BuyBtn#2; tap content/item/BuyBtn#4; wait 0.1; focus off");
            // Splits the output into one block per shown item, dropping the text before the first.
            string[] items = shown.Replace("\r", "").Split("item(Clone)\n").Skip(1).ToArray();
            // Each cost line is followed by the sprite that tells which currency it is in.
            Assert.Contains("tankCost \"1.6K\"\n  costImg sprite=coinImg", items[0]);
            Assert.Contains("tankCost \"40\"\n  costImg sprite=diamImg", items[1]);
            Assert.Contains("tankCost \"47.6K\"\n  costImg sprite=coinImg", items[2]);
            Assert.Contains("tankCost \"70\"\n  costImg sprite=diamImg", items[3]);
            // The coin-priced item costs 1.6K, that is, 1600 coins.
            Assert.Equal(10000 - 1600, (double)play.Save["coinCount"], 1);
            // The diamond-priced item takes 40 of the 50 diamonds.
            Assert.Equal(10, (double)play.Save["diamonds"]);
        }

        [Fact]
        public void BoostTimeIsCappedAtHalfAnHour()
        {
            Play play = Saved(app => app["curQuickTime"] = 1750);
            string shown = play.Run("wait 3; tap QuickBtn; wait 0.1; show quickPoint/doubleTime; focus off");
            // 1750 plus a boost would pass 1800, so the total stops at 1800 and reads 29:59 a
            // moment later.
            Assert.Contains("doubleTime \"29:59\"", shown);
            Assert.InRange((double)play.Save["curQuickTime"], 1799, 1800);
        }
    }
}
