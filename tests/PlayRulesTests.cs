// The rules the level-play jobs rest on: level unlock and status, the resume rule, the day
// rollover, coins per level, the hint price and the lose counters.
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayRulesTests : PlayTest
    {
        /// <summary>
        /// Writes a returning player's save: cookies 0, plus the last level, status and stars as
        /// nested arrays, with status and stars defaulting to empty ones.
        /// </summary>
        static void Returning(string lastLevel, string status = "[]", string stars = "[]")
        {
            PlayerPrefs.SetInt("cookies", 0);
            PlayerPrefs.SetString("lights_last_level", lastLevel);
            PlayerPrefs.SetString("lights_level_status", status);
            PlayerPrefs.SetString("lights_level_stars", stars);
        }

        // Every level's status 2 (both coins) but the given one's 0.
        static string AllWonBut(int level)
        {
            // Builds forty entries, all 2 except the given index. AllWonBut(3) gives
            // [[2,2,2,0,2,...]], and AllWonBut(-1) matches no index, so every level is 2.
            int[] row = new int[40];
            for (int i = 0; i < row.Length; i++) row[i] = i == level ? 0 : 2;
            return "[[" + string.Join(",", row) + "]]";
        }

        [Fact]
        public void LevelButtonsShowTheSavedProgress()
        {
            // Level 1 has status 2 and level 2 has status 0, so they show two coins and one coin.
            // Level 3 has no status and comes before the saved last level 4, so it shows as
            // skipped. Level 4 is current, and level 5 is locked with its button disabled, all on
            // page 1 of 2.
            Seed(() => Returning("[4]", "[[2,0]]", "[[2,2,1]]"));
            Boot();
            Do("call TSUIController ShowLevelSelect 0", "run 1");
            Assert.True(Shows("LevelBtn (1)", LevelBtnController.PANEL_PASS2));
            Assert.True(Shows("LevelBtn (2)", LevelBtnController.PANEL_PASS1));
            Assert.True(Shows("LevelBtn (3)", LevelBtnController.PANEL_SKIP));
            Assert.True(Shows("LevelBtn (4)", LevelBtnController.PANEL_CURR));
            Assert.True(Shows("LevelBtn (5)", LevelBtnController.PANEL_CANNOT));
            Assert.False(Get<UnityEngine.UI.Button>("LevelBtn (5)").enabled);
            Assert.Equal("1 / 2", Get<LevelPanelController>("LevelSelectPanel").txt_CurrLevelMark.text);
        }

        [Fact]
        public void TheLevelSelectOpensOnThePageOfTheLastLevel()
        {
            // Level 25 lies on the second page, so the page mark reads 2 / 2.
            Seed(() => Returning("[25]"));
            Boot();
            Do("call TSUIController ShowLevelSelect 0", "run 1");
            Assert.Equal("2 / 2", Get<LevelPanelController>("LevelSelectPanel").txt_CurrLevelMark.text);
            Assert.True(Shows("LevelBtn (25)", LevelBtnController.PANEL_CURR));
        }

        // With every level unlocked, a returning start resumes the first one not won with both
        // coins; with all of them won so, it opens the level select and the "WantMore" tip.
        [Theory]
        [InlineData("[41]", 3, 3)]
        [InlineData("[41]", -1, -1)]
        public void AReturningStartResumesByTheSavedProgress(string lastLevel, int unfinished, int resumed)
        {
            // Both cases save level 41 as the last level. Leaving level 3 unwon makes the start
            // resume it, while -1 leaves nothing to resume.
            Seed(() => Returning(lastLevel, AllWonBut(unfinished)));
            Boot();
            Assert.Equal(resumed >= 0, Active("GamePanel"));
            Assert.Equal(resumed < 0, Active("LevelSelectPanel"));
            if (resumed >= 0) Assert.Equal(resumed, GM.currentLevel);
            else Assert.Equal(Text("WantMore"), Get<TipPanelController>("TipPanel").txt_TipText.text);
        }

        [Theory]
        [InlineData("[1]", 0)]
        [InlineData("[5]", 2)]
        [InlineData("[18]", 1)]
        [InlineData("[2]", -1)]
        public void EachGuideOpensOnItsLevel(string lastLevel, int page)
        {
            // Last level 1 opens guide page 0, 5 opens page 2, 18 opens page 1, and 2 opens no
            // guide.
            Seed(() => Returning(lastLevel));
            Boot();
            Assert.Equal(page >= 0, Active("GuidePanel"));
            if (page >= 0) Assert.True(Get<GuidePanelController>("GuidePanel").pages[page].activeSelf);
        }

        // A new day since the last start, claim or reward sets the day's counters back; the same
        // day keeps them.
        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 4)]
        public void TheDayCountersResetOnANewDay(bool newDay, int count)
        {
            Seed(() =>
            {
                string day = newDay ? Yesterday : Today;
                PlayerPrefs.SetInt("cookies", 0);
                PlayerPrefs.SetString("LastLoginDate", day);
                PlayerPrefs.SetString("FreeCoinReset", day);
                PlayerPrefs.SetString("DailyRewardReset", day);
                PlayerPrefs.SetInt("TodayWinCount", 4);
                PlayerPrefs.SetInt("TodayLoseCount3", 4);
                PlayerPrefs.SetInt("FreeCoinTime", 0);
            });
            // On a new day both counters come back as 1, the free video count as 5 and the daily
            // reward flag as 1. On the same day they stay 4, 0 and 0. Either way the login date
            // becomes today.
            Boot();
            Assert.Equal(count, PlayerPrefs.GetInt("TodayWinCount"));
            Assert.Equal(count, PlayerPrefs.GetInt("TodayLoseCount3"));
            Assert.Equal(Today, PlayerPrefs.GetString("LastLoginDate"));
            Assert.Equal(newDay ? 5 : 0, PlayerPrefs.GetInt("FreeCoinTime"));
            Assert.Equal(newDay ? 1 : 0, PlayerPrefs.GetInt("DailyReward"));
        }

        // The coins taken set the level's status (-1 none, 0 or 1 the first or second coin, 2 both);
        // a later win never lowers it.
        [Theory]
        [InlineData(0, -1)]
        [InlineData(1, 0)]
        public void TheCoinsTakenSetTheLevelStatus(int coins, int status)
        {
            Play();
            Shoot();
            GameObject[] coinHolders = LevelInfoController.instance.obj_Coins;
            for (int i = 0; i < coins; i++) Do("hit Coin");
            // When the single hit emptied the second coin holder, the coin taken was the second
            // one, so the status to expect is 1, not 0.
            if (coins == 1 && coinHolders[1].transform.childCount == 0) status = 1;
            Do("hit EndPoint");
            WinButtonsRespond();
            Assert.Equal(status, (int)Saved("lights_level_status")[0][0]);
            Do("click btn_RestartBtn", "run 1.5");
            // A restart brings back only the coins not yet won: 2 with none taken, 1 with one
            // taken.
            Assert.Equal(2 - coins, GameObject.FindGameObjectsWithTag("Coin").Length);
            // A second win, taking whatever coins remain, leaves the status recorded by the first
            // win.
            Win();
            Assert.Equal(status, (int)Saved("lights_level_status")[0][0]);
        }

        [Theory]
        [InlineData(99, 100, 99, true)]
        [InlineData(60, 50, 10, false)]
        public void AHintCostsTheSavedPriceWhenTheGoldCoversIt(int gold, int price, int left, bool shop)
        {
            Seed(() =>
            {
                PlayerPrefs.SetInt("cookies", 0);
                PlayerPrefs.SetInt("GoldCount", gold);
                PlayerPrefs.SetInt("ForeverHintPrice", price);
            });
            // With 99 gold a 100 hint is refused: gold stays 99, the shop opens and the hint
            // button stays usable. With 60 gold a 50 hint leaves 10 and disables the button.
            Boot();
            Assert.Equal(price.ToString(), GamePanelController.Instance.txt_HintPrice.text);
            Do("call GamePanel DoHintAction");
            Assert.Equal(left, GM.GoldCount);
            Assert.Equal(shop, Active("ShopPanel"));
            Assert.Equal(shop, GamePanelController.Instance.btn_UseHint.interactable);
        }

        [Fact]
        public void LossesCountPerLevelAndDayAndAWinClearsTheStreak()
        {
            // Two losses on the level give a loseTime of 2. The daily lose counters and
            // LastLoseDate0 carry a numeric suffix and are checked separately. A win then sets
            // loseTime back to 0.
            Play();
            Lose();
            Do("call LosePanel RestartBtnClick", "run 1");
            Lose();
            Assert.Equal(2, GameManager.loseTime);
            Assert.Equal(3, PlayerPrefs.GetInt("TodayLoseCount0"));
            Assert.Equal(Today, PlayerPrefs.GetString("LastLoseDate0"));
            Assert.Equal(1, PlayerPrefs.GetInt("TodayLoseCount1"));
            Do("call LosePanel RestartBtnClick", "run 1");
            Win();
            Assert.Equal(0, GameManager.loseTime);
        }

        // The day's first loss on a level, after a first start or on a new day, rolls for an ad at
        // the "first" rate, set here to always while the later rates are never.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheDaysFirstLossRollsAtTheFirstRate(bool newDay)
        {
            if (!newDay) Play();
            else
            {
                Seed(() => { Returning("[1]"); PlayerPrefs.SetString("LastLoginDate", Yesterday); });
                Boot();
            }
            // The rates are set after Boot and before the loss: 1.0 for the first loss and 0.0 for
            // later ones. So the Eligible event can only come from the first-loss roll.
            FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object> { { "interstitial_failure_first", 1.0 }, { "interstitial_failure_second", 0.0 },
                { "interstitial_failure_others", 0.0 }, { "ad_enable_level", 5.0 }, { "timeout_interstitial_all", 180.0 } });
            Lose();
            Assert.Contains("firebase: event InterstitialAdNOReadyEvent interstitial_failure=Eligible", EngineHost.Asked);
            Assert.True(Active("LosePanel"));
            Assert.Empty(Errors);
        }
    }
}
