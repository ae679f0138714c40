/*
 * Checks the parking pad through Play sessions. Each test writes a save with a first session, then
 * edits the AppData JSON in playerprefs.json and, where needed, the CoinRatesData counts. It then
 * runs a command script and checks both the shown UI text and the save left afterwards. Pads turns
 * show layoutBox output into one comma-separated string per block, so pad contents compare
 * directly. Ids reads the saved airIds, where -2 marks an empty slot. The later tests pin the
 * numbers: price growth per purchase, merge experience, sell refunds and the offline cap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The parking pad from the start: buy, move, merge, sell, equip, gift boxes, income (J6-J13).</summary>
    public class PadTests
    {
        /// <summary>A save left by a first session, then changed as a later one would have left it.</summary>
        internal static Play Saved(Action<JObject> change, Dictionary<int, int> rates = null)
        {
            Play play = new Play();
            // "wait 3; focus off" lets the first session create playerprefs.json, which Edit and
            // the rates step read.
            play.Run("wait 3; focus off");
            play.Edit(change);
            if (rates != null)
            {
                // CoinRatesData is a JSON string inside playerprefs.json, so it is parsed, given
                // each rate under its key as a string, and written back compact as a string again.
                string path = Path.Combine(play.Data, "playerprefs.json");
                JObject prefs = JObject.Parse(File.ReadAllText(path));
                JObject saved = JObject.Parse((string)prefs["CoinRatesData"]);
                foreach (KeyValuePair<int, int> r in rates) saved[r.Key.ToString()] = r.Value;
                prefs["CoinRatesData"] = saved.ToString(Newtonsoft.Json.Formatting.None);
                File.WriteAllText(path, prefs.ToString());
            }
            return play;
        }

        /// <summary>Each `show layoutBox` as its slots: a tank's level, "G" a gift box, "A" an airdrop, "-" empty.</summary>
        internal static List<string> Pads(string shown)
        {
            List<List<string>> pads = new List<List<string>>();
            List<string> cur = null;
            // An unindented line starts a block; lines with one or two leading spaces are slots
            // and start as "-"; deeper lines replace the last slot. For "layoutBox", "  boxes0", "
            // Tank(Clone) sprite=1", "  boxes1" the result is "1,-"; 19 is the length of
            // "Tank(Clone) sprite=".
            foreach (string line in shown.Replace("\r", "").Split('\n'))
            {
                string t = line.Trim();
                // Only a "layoutBox" block gets a list; other roots get null, so their children
                // are skipped until the next unindented line.
                if (!line.StartsWith(" ")) pads.Add(cur = line == "layoutBox" ? new List<string>() : null);
                else if (cur == null) continue;
                else if (!line.StartsWith("   ")) cur.Add("-");
                else if (t.StartsWith("Tank(Clone) sprite=")) cur[cur.Count - 1] = t.Substring(19);
                else if (t.StartsWith("GiftBox(Clone)")) cur[cur.Count - 1] = t.EndsWith("airDrop") ? "A" : "G";
            }
            // Null blocks, including the one the trailing empty line opens, are dropped.
            return pads.Where(p => p != null).Select(p => string.Join(",", p)).ToList();
        }

        /// <summary>
        /// airIds lists each pad slot's tank level left to right, with -2 for an empty slot.
        /// </summary>
        static int[] Ids(Play play) { return play.Save["airIds"].ToObject<int[]>(); }

        [Fact]
        public void BuyTankTakesThePriceAndParksItOrTipsOrOffers()
        {
            Play play = new Play();
            // A fresh save starts with one level 1 tank in slot 0; the two buys fill slots 1 and
            // 2.
            string shown = play.Run("wait 3; show MainLayer/cost; tap BuyTankBtn; tap BuyTankBtn; wait 0.1; show layoutBox; quit");
            Assert.Contains("cost \"100\"", shown);
            Assert.Equal("1,1,1,-", Pads(shown)[0]);
            Assert.Equal(new[] { 1, 1, 1, -2 }, Ids(play));
            // Each purchase raises the price by 7%: 100 then 107, from the starting 10000 coins.
            Assert.Equal(10000 - 100 - 107, (double)play.Save["coinCount"], 3);

            play.Edit(app => app["airIds"] = new JArray(1, 1, 1, 1));
            // With all four slots full the buy only shows the tip and charges nothing.
            shown = play.Run("wait 3; tap BuyTankBtn; wait 0.1; show TipDlg; focus off");
            Assert.Contains("tip \"停车坪已满，请先合成或回收坦克\"", shown);
            Assert.Equal(10000 - 100 - 107, (double)play.Save["coinCount"], 3);

            play.Edit(app => { app["airIds"] = new JArray(-2, -2, -2, -2); app["coinCount"] = 50; });
            // An empty pad but too few coins opens GetCoinDlg instead of buying.
            Assert.Contains("GetCoinDlg(Clone)", play.Run("wait 3; tap BuyTankBtn; wait 0.1; show Dlg"));

            play.Edit(app => { app["coinCount"] = 1000; app["curMaxTankLevel"] = 6; app["gailv"] = 99; });
            // With gailv at 99 and top level 6 the buy is charged the third price, 100 × 1.07² ≈
            // 114.49, but opens AdvancedDlg offering Lv6 and parks nothing; gailv is then saved as
            // 3.
            shown = play.Run("wait 3; tap BuyTankBtn; wait 0.1; show AdvancedDlg; show layoutBox; focus off");
            Assert.Contains("nextLV \"Lv6\"", shown);
            Assert.Equal("-,-,-,-", Pads(shown)[0]);
            Assert.Equal(1000 - 100 * 1.07 * 1.07, (double)play.Save["coinCount"], 3);
            Assert.Equal(3, (int)play.Save["gailv"]);
        }

        [Fact]
        public void DragMovesSwapsOrSendsBackAndSavesThePad()
        {
            Play play = Saved(app => app["airIds"] = new JArray(1, 2, -2, -2));
            // Slot 0 holds level 1 and slot 1 level 2; the drags move to an empty slot, swap two
            // tanks of different levels, then drop on "-".
            string shown = play.Run("wait 3; drag boxes0/airPort/Tank boxes2/airPort; wait 0.1; show layoutBox;"
                + " drag boxes1/airPort/Tank boxes2/airPort/Tank; wait 0.1; show layoutBox;"
                + " drag boxes2/airPort/Tank -; wait 0.1; show layoutBox; focus off");
            // A drop on "-" sends the tank back, so the last two pads match.
            Assert.Equal(new[] { "-,2,1,-", "-,1,2,-", "-,1,2,-" }, Pads(shown));
            Assert.Equal(new[] { -2, 1, 2, -2 }, Ids(play));
        }

        [Fact]
        public void MergeLevelsUpAddsExperienceOpensMergeThenUpgrade()
        {
            Play play = Saved(app =>
            {
                // Two level 3 tanks at top level 3 with 5 experience, so their merge reaches a new
                // top level.
                app["airIds"] = new JArray(3, 3, -2, -2);
                app["curMaxTankLevel"] = 3;
                app["tankIds"] = new JArray(1, 2, 3);
                app["curLevelExp"] = 5;
            });
            string shown = play.Run("wait 3; drag boxes0/airPort/Tank boxes1/airPort/Tank; wait 0.3; show MergeDlg;"
                + " tap MergeDlg/HideBtn; wait 0.1; show UpgradeDlg; tap UpgradeDlg/GetBtn; wait 3; show layoutBox; show MainLayer/diamondsCount; focus off");
            // The new top level 4 opens MergeDlg; hiding it shows UpgradeDlg for player level 2
            // with one diamond, and taking it adds a fifth pad slot.
            Assert.Contains("MergeDlg(Clone)", shown);
            Assert.Contains("level \"2\"", shown);
            Assert.Contains("diamonds \"+1\"", shown);
            Assert.Equal("-,4,-,-,-", Pads(shown)[0]);
            Assert.Contains("diamondsCount \"1\"", shown);
            JObject save = play.Save;
            Assert.Equal(2, (int)save["playerLevel"]);
            // The level 3 merge adds 4 experience; 5 + 4 = 9 passes the 6 needed for level 2,
            // leaving 3.
            Assert.Equal(5 + 4 - 6, (double)save["curLevelExp"], 3);
            Assert.Equal(4, (int)save["curMaxTankLevel"]);
            Assert.Equal(new[] { 1, 2, 3, 4 }, save["tankIds"].ToObject<int[]>());
            Assert.Equal(5, save["airIds"].Count());

            // From player level 10 the shown coins are paid too, on either button; at level 18 they pass the int range.
            foreach (string btn in new[] { "GetBtn", "AdGetBtn" })
            {
                play.Edit(app =>
                {
                    // Level 17 with 2e6 experience, so merging the two level 4 tanks raises the
                    // player to 18.
                    app["airIds"] = new JArray(4, 4, -2, -2, -2);
                    app["curMaxTankLevel"] = 4;
                    app["playerLevel"] = 17;
                    app["curLevelExp"] = 2e6;
                    app["coinCount"] = 0;
                });
                shown = play.Run("wait 3; drag boxes0/airPort/Tank boxes1/airPort/Tank; wait 0.3; tap MergeDlg/HideBtn; wait 0.1; show coinRow/coin;"
                    + " tap UpgradeDlg/" + btn + "; wait " + (btn == "GetBtn" ? "0.1" : "3") + "; show MainLayer/coinCount; focus off");
                // Both buttons show and pay the same amount, written with B for billions.
                Assert.Equal("coin \"金币+5.6B\"\ncoinCount \"5.6B\"\n", shown);
            }
            // The saved coins keep the full value, above the int range.
            Assert.InRange((double)play.Save["coinCount"], 5.62e9, 5.63e9);
        }

        [Fact]
        public void SellOnDelAreaRemovesTheTankAndPaysTheRefund()
        {
            // One level 3 tank, with the level 3 purchase count set to 2.
            Play play = Saved(app => app["airIds"] = new JArray(3, -2, -2, -2), new Dictionary<int, int> { { 3, 2 } });
            string shown = play.Run("wait 3; drag boxes0/airPort/Tank delArea; wait 2; show MainLayer/getTankCoin; show layoutBox; focus off");
            // 4960 × 1.380625 × 0.038 ≈ 260.2, shown as "+260".
            double refund = 3.1 * 1600 * 1.175 * 1.175 * 0.038;
            Assert.Contains("getTankCoin \"+260\"", shown);
            Assert.Equal("-,-,-,-", Pads(shown)[0]);
            Assert.Equal(10000 + refund, (double)play.Save["coinCount"], 1);
        }

        [Fact]
        public void DropOnAirportMainEquipsTheTank()
        {
            // curTank 3 shows the tanks2 model; dropping the level 1 tank on AirportMain shows
            // tanks0 and saves curTank 1, leaving the pad unchanged.
            Play play = Saved(app => { app["airIds"] = new JArray(1, 3, -2, -2); app["curTank"] = 3; });
            string shown = play.Run("wait 3; show MainTanks/showPlayer; drag boxes0/airPort/Tank AirportMain; wait 0.1; show MainTanks/showPlayer; show layoutBox; focus off");
            Assert.Contains("showPlayer\n  tanks2\n", shown.Replace("\r", ""));
            Assert.Contains("showPlayer\n  tanks0\n", shown.Replace("\r", ""));
            Assert.Equal("1,3,-,-", Pads(shown)[0]);
            Assert.Equal(1, (int)play.Save["curTank"]);
        }

        [Fact]
        public void AirdropsDropGiftBoxesComeEveryTwentySecondsAndOpen()
        {
            Play play = Saved(app =>
            {
                app["completeGuids"] = new JArray(0, 1, 2);
                app["airIds"] = new JArray(1, -2, -2, -2);
                app["airdropCount"] = 2;
            });
            // The four shows fall at 2, 8, 22 and 22.1 seconds. By then two airdrops land, open
            // into level 1 tanks, a gift box arrives, and the tap parks a fourth level 1 tank.
            List<string> pads = Pads(play.Run("wait 2; show layoutBox; wait 6; show layoutBox; wait 14; show layoutBox;"
                + " tap GiftBox; wait 0.1; show layoutBox; focus off"));
            Assert.Equal(2, pads[0].Count(c => c == 'A'));
            Assert.Equal("1,1,1", string.Join(",", pads[1].Split(',').Where(s => s != "-")));
            Assert.Equal(1, pads[2].Count(c => c == 'G'));
            Assert.Equal("1,1,1,1", pads[3]);
            // Both pending airdrops were used, and the filled pad is saved.
            Assert.Equal(0, (int)play.Save["airdropCount"]);
            Assert.Equal(new[] { 1, 1, 1, 1 }, Ids(play));
        }

        [Fact]
        public void ParkedTanksPayOverTimeAndFasterUnderTheBoost()
        {
            // The first session's single level 1 tank is the only earner.
            Play play = Saved(app => app["coinCount"] = 0);
            string shown = play.Run("wait 3; show MainLayer/coinCount; wait 30; show MainLayer/coinCount; show boxes0/tankCoin");
            Assert.Contains("coinCount \"0\"", shown);
            // 30 s pay 60, and each payout label shows +12.
            Assert.Contains("coinCount \"60\"", shown);
            Assert.Contains("tankCoin \"+12\"", shown);

            play.Edit(app => app["coinCount"] = 0);
            // QuickBtn raises the rate: 108 in the same 30 s, with about two minutes of boost
            // left.
            shown = play.Run("wait 3; tap QuickBtn; wait 30; show MainLayer/coinCount; show quickPoint/doubleTime");
            Assert.Contains("coinCount \"108\"", shown);
            Assert.Contains("doubleTime \"02:0", shown);

            // A saved boost ends: no time left pays plain, 30 s of five times pays five times, then plain.
            play.Edit(app => { app["coinCount"] = 0; app["quickRate"] = 2; app["curQuickTime"] = 0; app["ProfitRateTime"] = 30; });
            // Takes the number after each coinCount, from shows at 33 and 63 seconds.
            long[] coins = Regex.Matches(play.Run("wait 33; show MainLayer/coinCount; wait 30; show MainLayer/coinCount"), "coinCount \"(\\d+)\"")
                .Cast<Match>().Select(m => long.Parse(m.Groups[1].Value)).ToArray();
            Assert.True(coins[0] > 200);
            Assert.True(coins[1] - coins[0] <= 60);
        }

        [Fact]
        public void OfflineEarningsPayOnceTwiceForDiamondsOrFiveTimesByAd()
        {
            Action<JObject> away = app =>
            {
                // Moves the last exit 620 seconds back and zeroes coins, so the run opens with
                // offline earnings pending.
                app["outTime"] = (ulong)app["outTime"] - 620;
                app["completeGuids"] = new JArray(0, 1, 2);
                app["coinCount"] = 0;
                app["diamonds"] = 10;
            };
            Play play = Saved(away);
            string shown = play.Run("wait 3; show OfflineDlg/offlineCoin; tap OfflineDlg/OfflineBtn; wait 0.1; show getDiamonds/wenben;"
                + " tap getDiamonds/HideBtn; tap OfflineDlg/AdOfflineBtn; wait 3; show Dlg; focus off");
            // The base is 5 per second of outSpanTime: 620 s gives 3100, shown as 3.1K.
            Assert.Contains("offlineCoin \"3.1K\"", shown);
            // With 10 diamonds OfflineBtn only opens the getDiamonds prompt and spends nothing;
            // the ad button then pays five times the base.
            Assert.Contains("wenben", shown);
            // The last show Dlg output begins after the final "Dlg\n"; OfflineDlg must be gone
            // from it.
            Assert.DoesNotContain("OfflineDlg", shown.Substring(shown.LastIndexOf("Dlg\n", StringComparison.Ordinal)));
            JObject save = play.Save;
            Assert.Equal(5 * 5 * (double)save["outSpanTime"], (double)save["coinCount"], 3);
            Assert.Equal(10, (double)save["diamonds"]);

            play.Edit(away);
            play.Edit(app => app["diamonds"] = 30);
            // With 30 diamonds OfflineBtn pays twice the base and costs 25 diamonds.
            play.Run("wait 3; tap OfflineDlg/OfflineBtn; wait 3; focus off");
            save = play.Save;
            Assert.Equal(2 * 5 * (double)save["outSpanTime"], (double)save["coinCount"], 3);
            Assert.Equal(5, (double)save["diamonds"]);
        }

        // ------------------------------------------------------------ the rules the pad rests on

        [Fact]
        public void BuyPriceIsTheCheapestWeightedLevelAndRisesWithItsPurchases()
        {
            // At top level 10 the levels 2..6 are offered; each higher one is judged at half weight.
            Play play = Saved(app => app["curMaxTankLevel"] = 10, new Dictionary<int, int> { { 2, 2 } });
            // With level 2 bought twice, level 2 is the cheaper choice at 2.2K.
            string shown = play.Run("wait 3; show MainLayer/cost; show MainLayer/curBuyTankImg");
            Assert.Contains("cost \"2.2K\"", shown);
            Assert.Contains("curBuyTankImg sprite=2", shown);

            play = Saved(app => app["curMaxTankLevel"] = 10, new Dictionary<int, int> { { 2, 3 } });
            shown = play.Run("wait 3; show MainLayer/cost; show MainLayer/curBuyTankImg");
            // One more level 2 purchase makes level 3 the cheaper weighted choice, so its 4.9K is
            // shown.
            Assert.Contains("cost \"4.9K\"", shown);
            Assert.Contains("curBuyTankImg sprite=3", shown);

            play = Saved(app => app["curMaxTankLevel"] = 3, new Dictionary<int, int> { { 1, 5 } });
            // Level 1 bought 5 times: 100 × 1.07⁵ ≈ 140.3, shown as 140.
            Assert.Contains("cost \"140\"", play.Run("wait 3; show MainLayer/cost"));
        }

        [Fact]
        public void MergeExperienceDoublesPerLevelAndSellRefundFollowsThePrice()
        {
            Play play = Saved(app =>
            {
                // With top level 8, merging the two level 5 tanks makes level 6 with no MergeDlg;
                // the level 1 and level 4 tanks are then sold.
                app["airIds"] = new JArray(5, 5, 1, 4);
                app["curMaxTankLevel"] = 8;
                app["tankIds"] = new JArray(1, 2, 3, 4, 5, 6, 7, 8);
                app["playerLevel"] = 5;
            }, new Dictionary<int, int> { { 1, 2 } });
            string shown = play.Run("wait 3; drag boxes0/airPort/Tank boxes1/airPort/Tank; wait 1; show Dlg;"
                + " drag boxes2/airPort/Tank delArea; wait 0.1; show MainLayer/getTankCoin; wait 2;"
                + " drag boxes3/airPort/Tank delArea; wait 0.1; show MainLayer/getTankCoin; wait 2; show layoutBox; focus off");
            Assert.DoesNotContain("MergeDlg", shown);
            // Level 1 with two purchases refunds 22, and level 4 refunds 584.
            Assert.Contains("getTankCoin \"+22\"", shown);
            Assert.Contains("getTankCoin \"+584\"", shown);
            Assert.Equal("-,6,-,-", Pads(shown)[0]);
            JObject save = play.Save;
            // A level 5 merge adds 16 experience, four times the 4 a level 3 merge gave.
            Assert.Equal(16, (double)save["curLevelExp"], 3);
            Assert.Equal(8, (int)save["curMaxTankLevel"]);
        }

        [Fact]
        public void OfflineEarningsAreCappedAtNinetyMinutesOfTheParkedTanksProfit()
        {
            // Two level 3 tanks earn 1 + 2 x 18 = 37 a second; a comma-decimal device still cuts at the point.
            Play play = Saved(app =>
            {
                // Three hours away, beyond the 90 minute cap.
                app["outTime"] = (ulong)app["outTime"] - 3 * 3600;
                app["completeGuids"] = new JArray(0, 1, 2);
                app["airIds"] = new JArray(3, 3, -2, -2);
                app["coinCount"] = 0;
            });
            // fr_FR uses a comma decimal separator, yet the label must still read with a point.
            string shown = play.Run("wait 3; show OfflineDlg/offlineCoin; tap OfflineDlg/HideBtn; wait 3; focus off", "fr_FR.UTF-8");
            Assert.Contains("offlineCoin \"199.8K\"", shown);
            // 5400 s × 37 = 199,800, shown as 199.8K and paid on HideBtn; averageProfit keeps the
            // per-second rate.
            Assert.Equal(5400 * 37, (double)play.Save["coinCount"], 3);
            Assert.Equal(37, (long)play.Save["averageProfit"]);
        }
    }
}
