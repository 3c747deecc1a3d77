/*
 * Checks the economy's rules from the player's side: spending and running short of gold, what each
 * store pack grants, the daily free-video count, the daily reward and hint sale, the hint price,
 * the gift timer, the offers and the lucky marquee. Each test seeds saved prefs through Seed,
 * starts the game with Boot, drives it with Do command strings and Run time steps, then reads
 * PlayerPrefs, GameManager statics and scene components found by Of. Seeding always comes before
 * Boot. Ad test flags are set before the time steps that would load a video. The asserts show that
 * a fresh save starts with 200 gold.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EconomyRulesTests : EconomyTest
    {
        /// <summary>
        /// Unix seconds, the same scale as the HintScaleTime and GiftTime strings the tests write
        /// and read, so Now + 3725 lies just over an hour ahead.
        /// </summary>
        static long Now { get { return DateTimeOffset.Now.ToUnixTimeSeconds(); } }

        [Fact]
        public void GoldIsSpentOnlyWhenTheBalanceCoversIt()
        {
            // From 200 gold, adding 50 gives 250 and spending all 250 leaves 0 with no tip.
            // Spending 1 more at 0 is refused: the balance stays 0 and the Uncoin tip shows.
            Boot();
            Do("call GameManager AddGoldCount 50");
            Assert.Equal(250, PlayerPrefs.GetInt("GoldCount"));
            Do("call GameManager SubGoldCount 250");
            Assert.Equal(0, PlayerPrefs.GetInt("GoldCount"));
            Assert.Null(Tip);
            Do("call GameManager SubGoldCount 1");
            Assert.Equal(0, Gold);
            Assert.Equal(Key("Uncoin"), Tip);
        }

        /// <summary>
        /// Each case is one string of commands joined by '|' and split into steps. A ball, a sight
        /// and a music track each cost more than the starting 200 gold, so the buy is refused and
        /// the ownership key stays 0.
        /// </summary>
        [Theory]
        [InlineData("call StartPanel ShowShop|call ShopPanel chooseShopClick 3|call BallPanel CellBtnClick 3", "list_ball3")]
        [InlineData("call StartPanel ShowShop|call ShopPanel chooseShopClick 2|call ShootPanel CellBtnClick 1", "list_sight1")]
        [InlineData("call StartPanel OpenMusic|call MusicPanel buyMusicView 2|call MusicPanel buyMusicClick", "musicList2")]
        public void TooLittleGoldShowsUncoinWhoseOkOpensTheShop(string buy, string ownership)
        {
            Boot();
            Do(buy.Split('|'));
            Assert.Equal(Key("Uncoin"), Tip);
            Assert.Equal(200, Gold);
            Assert.Equal(0, PlayerPrefs.GetInt(ownership));
            // The two shop paths leave the shop open. Closing it first means the final assert sees
            // the shop reopened by the tip's OK button, not one left over from the purchase.
            if (Active("ShopPanel")) Do("call ShopPanel CloseBtnClick", "run 1");
            Do("click btn_OK", "run 1");
            Assert.True(Active("ShopPanel"));
        }

        [Fact]
        public void SkinWithoutGoldIsNotBoughtButCanBeTriedOut()
        {
            // Skin 1 is neither owned nor affordable. The buy tap does nothing, shows no tip, and
            // hides its own button by scaling it to zero.
            Boot();
            Do("call StartPanel OpenSkin", "call SkinPanel ChooseSkinWithIndex 1", "call SkinPanel buySkinClick");
            Assert.Equal(0, PlayerPrefs.GetInt("SkinList1"));
            Assert.Null(Tip);
            Assert.Equal(Vector3.zero, Of<SkinPanelController>().buySkin.transform.localScale);

            // Trying the skin out switches THEME_TYPE and marks the skin in the in-memory
            // list_skin. The saved SkinList1 key stays 0 and no gold is taken.
            Do("call SkinPanel ChooseSkinWithIndex 1", "call SkinPanel tryOutSkinClick");
            Assert.Equal(1, GameManager.THEME_TYPE);
            Assert.Equal(1, GameManager.list_skin[1]);
            Assert.Equal(0, PlayerPrefs.GetInt("SkinList1"));
            Assert.True(Of<SkinCell>(c => c.cellType == 1).tryImage.gameObject.activeSelf);
            Assert.Equal(200, Gold);
        }

        [Theory]
        [InlineData("SkinList", 1)]
        [InlineData("musicList", 3)]
        [InlineData("soundList", 2)]
        [InlineData("list_ball", 11)]
        [InlineData("list_sight", 1)]
        public void EachListIsOwnedByItsKeyAndOwnsItsFirstEntry(string key, int index)
        {
            // Seeds one entry of the list as owned. After Boot the entry 0 key is owned as well,
            // and both entries show as 1 in the matching GameManager list.
            Seed(() => PlayerPrefs.SetInt(key + index, 1));
            Boot();
            // Maps each pref prefix to the static list it fills; a key outside these five would
            // throw KeyNotFoundException.
            List<int> list = new Dictionary<string, List<int>>
            {
                { "SkinList", GameManager.list_skin }, { "musicList", GameManager.list_music }, { "soundList", GameManager.list_sound },
                { "list_ball", GameManager.list_ball }, { "list_sight", GameManager.list_sight },
            }[key];
            Assert.Equal(1, PlayerPrefs.GetInt(key + 0));
            Assert.Equal(1, list[0]);
            Assert.Equal(1, list[index]);
        }

        [Theory]
        [InlineData("99", 700, 0)]
        [InlineData("499", 3200, 1)]
        [InlineData("999", 7700, 1)]
        [InlineData("special299", 2450, 1)]
        public void EachPackGivesItsGoldAndBigPacksRemoveAds(string pack, int gold, int noAds)
        {
            // Gold is added on top of the starting 200: 99 gives 500, 499 gives 3000, 999 gives
            // 7500 and special299 gives 2250. Only the 99 pack leaves NoAdsInAppBought and
            // SpecialShop at 0, so only then does the sale panel's special offer stay visible.
            Boot();
            Run(3);
            Pay();
            Do("call StartPanel ShowShop", "run 1");
            Buy("ShopPanel", "BuyItem", pack);
            Assert.Equal(gold, PlayerPrefs.GetInt("GoldCount"));
            Assert.Equal(noAds, PlayerPrefs.GetInt("NoAdsInAppBought"));
            Assert.Equal(noAds, PlayerPrefs.GetInt("SpecialShop"));
            Assert.Equal(noAds == 0, Of<SalePanelController>().SpecialObject.activeSelf);
        }

        [Theory]
        [InlineData(0, 5, 5, "Free")]
        [InlineData(0, 2, 2, "Free")]
        [InlineData(0, 0, 0, "Tomorrow")]
        [InlineData(-1, 0, 5, "Free")]
        public void FreeVideoCountIsKeptForTheDayAndResetOnTheNext(int resetDay, int stored, int count, string text)
        {
            // A resetDay of 0 stamps today, so the stored count is kept; a stored 0 shows Tomorrow
            // and a disabled button. A resetDay of -1 stamps yesterday, so even a stored 0 is
            // reset to 5 and the button reads Free.
            Seed(() =>
            {
                PlayerPrefs.SetInt("FreeCoinTime", stored);
                PlayerPrefs.SetString("FreeCoinReset", DateTime.Now.AddDays(resetDay).ToString("yyyyMMdd"));
            });
            Boot();
            Run(5);
            Assert.Equal(count, PlayerPrefs.GetInt("FreeCoinTime"));
            Do("call StartPanel ShowShop", "run 1.1");
            ShopPanelController shop = Of<ShopPanelController>();
            Assert.Equal(Key(text), shop.text_FreeCoin.text);
            Assert.Equal(count > 0, shop.btn_FreeCoin.interactable);
        }

        [Theory]
        [InlineData("call GamePanel PauseClick")]
        [InlineData("call TSUIController ShowOptionProp")]
        public void PauseAndPropPanelsPayFromTheSameDailyCount(string open)
        {
            // Either panel's video button draws on the one FreeCoinTime count. The count goes from
            // 5 to 4, 50 gold is added to the 200, and the game panel's counter shows 4 whichever
            // panel spent it.
            Boot();
            Do("call StartPanel GotoMode", "run 1", open, "run 0.5", "click Btn_Watchvideo", "run 0.2");
            Assert.Equal(250, Gold);
            Assert.Equal(4, PlayerPrefs.GetInt("FreeCoinTime"));
            Assert.Equal("4", Of<GamePanelController>().txt_freecount.text);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void RewardGuideNeedsAdsAndAReadyVideo(bool noAds, bool noVideo)
        {
            // Having bought no-ads, or having every video load fail, is enough to skip the reward
            // guide after the shop closes. The failure flag is set after Boot but before the five
            // seconds in which videos would load.
            Seed(() => PlayerPrefs.SetInt("NoAdsInAppBought", noAds ? 1 : 0));
            Boot();
            MobileAds.FailLoadsForTest = noVideo;
            Run(5);
            Do("call StartPanel ShowShop", "run 1", "call ShopPanel CloseBtnClick", "run 1");
            Assert.False(Active("ShopPanel"));
            Assert.False(Active("RewardGuidePanel"));
        }

        [Theory]
        [InlineData(1, 200, 100, 0)]
        [InlineData(2, 200, 50, 1)]
        public void LaterDailyRewardsGiveTheLightThemeAndAHintSale(int claimed, int gold, int hintPrice, int lightTheme)
        {
            // Yesterday's stamp makes the daily reward claimable again. With claimed 2 the light
            // theme is already enabled at Boot, and the claim starts a hint sale: the price drops
            // from 100 to 50 and HintScaleTime is set in the future. With claimed 1 the price
            // stays 100 and no future sale time is stored. Gold stays 200 in both cases and the
            // claim count rises by one.
            Seed(() =>
            {
                PlayerPrefs.SetInt("GetDailyReward", claimed);
                PlayerPrefs.SetString("DailyRewardReset", Yesterday);
            });
            Boot();
            Assert.Equal(lightTheme, PlayerPrefs.GetInt("LightThemeEnabled"));
            Do("call StartPanel ShowDailyGift", "run 0.5", "click ChooseBtn", "run 1.6");
            Assert.Equal(gold, Gold);
            Assert.Equal(hintPrice, GM.i_HintPrice);
            Assert.Equal(claimed + 1, PlayerPrefs.GetInt("GetDailyReward"));
            Assert.Equal(claimed == 2, long.Parse(PlayerPrefs.GetString("HintScaleTime", "0")) > Now);
            // A restart during the sale keeps its price.
            Boot();
            Assert.Equal(hintPrice, GM.i_HintPrice);
            Assert.Empty(Errors);
        }

        [Theory]
        [InlineData(100, 50, 50)]
        [InlineData(40, 50, 40)]
        [InlineData(100, 100, 100)]
        public void HintSaleOnlyLowersThePrice(int forever, int offered, int price)
        {
            // The offered price applies only when it is below the permanent one, so the result is
            // the smaller of the two. 100 and 50 give 50, 40 and 50 give 40, and 100 and 100 give
            // 100.
            BootReturning(1, () => PlayerPrefs.SetInt("ForeverHintPrice", forever));
            GM.RefreshHintTime(GameManager.i_HintSale_CD, offered);
            Run(1);
            Assert.Equal(price, GM.i_HintPrice);
        }

        [Fact]
        public void EndedHintSaleGoesBackToThePermanentPrice()
        {
            // The sale ends one second from now, and the price is forced to 40. While the sale
            // runs, 40 holds. Moving i_HintSale_time into the past makes the price fall back to
            // the saved 80 within a tenth of a second and resets HintScaleTime to the string 0.
            BootReturning(1, () =>
            {
                PlayerPrefs.SetInt("ForeverHintPrice", 80);
                PlayerPrefs.SetString("HintScaleTime", (Now + 1).ToString());
            });
            GM.i_HintPrice = 40;
            Run(1);
            Assert.Equal(40, GM.i_HintPrice);
            GameManager.i_HintSale_time = Now - 1;
            Run(0.1f);
            Assert.Equal(80, GM.i_HintPrice);
            Assert.Equal("0", PlayerPrefs.GetString("HintScaleTime"));
        }

        // A sale that ended while the game was closed: the button shows what a tap charges.
        [Fact]
        public void AHintSaleEndedWhileClosedShowsThePermanentPrice()
        {
            // The sale ended ten seconds before the start, while a sale price of 50 is still
            // stored. The label reads 100, and a hint takes 100 of the 200 gold.
            BootReturning(1, () =>
            {
                PlayerPrefs.SetString("HintScaleTime", (Now - 10).ToString());
                PlayerPrefs.SetInt("HintSalePrice", 50);
            });
            Run(3);
            Assert.Equal("100", GamePanelController.Instance.txt_HintPrice.text);
            Do("click btn_UseHint", "run 1");
            Assert.Equal(100, Gold);
        }

        [Fact]
        public void GiftBoxWaitsForItsTimer()
        {
            // 3725 seconds is 1 h 2 min 5 s, so the countdown reads 01:02:05. Only 01:02:0 is
            // checked, so a few seconds passing during Boot still match.
            Seed(() => PlayerPrefs.SetString("GiftTime", (Now + 3725).ToString()));
            Boot();
            StartPanelController menu = Of<StartPanelController>();
            Assert.False(menu.GiftBtn.interactable);
            Assert.StartsWith("01:02:0", menu.GiftCD.text);
        }

        [Theory]
        [InlineData(0, -1, true, false, true)]
        [InlineData(1, -1, false, true, true)]
        [InlineData(1, 0, false, false, false)]
        public void OffersFollowTheSpecialShopFlagAndDay(int special, int saleDay, bool specialOffer, bool sale, bool newComer)
        {
            // SpecialShop 0 shows the special offer and the newcomer pack but no sale. SpecialShop
            // 1 with a sale stamped yesterday swaps the special offer for the sale. Stamped today,
            // neither the sale nor the newcomer pack shows.
            BootReturning(1, () =>
            {
                PlayerPrefs.SetInt("SpecialShop", special);
                PlayerPrefs.SetString("SpecialShop2", DateTime.Now.AddDays(saleDay).ToString("yyyyMMdd"));
            });
            Run(3);
            BackToMenu();
            Do("call StartPanel ShowNewComerPackage");
            Assert.Equal(newComer, Active("NewComerPanel"));
            Do("call StartPanel ShowShop");
            SalePanelController offers = Of<SalePanelController>();
            Assert.Equal(specialOffer, offers.SpecialObject.activeSelf);
            Assert.Equal(sale, offers.SalesObject.activeSelf);
        }

        [Fact]
        public void MarqueeOfflineShowsTheNetworkButton()
        {
            // Marking the network unreachable before the level runs makes the marquee show its
            // network button at full scale. That button's tip is the OpenWLAN text.
            BootReturning(5);
            Application.internetReachability = NetworkReachability.NotReachable;
            Run(3);
            Win();
            MarqueeController marquee = Of<MarqueeController>();
            Assert.Equal(Vector3.one, marquee.btn_WLAN.transform.localScale);
            Do("call WinPanel ShowOpenWLANTips");
            Assert.Equal(Key("OpenWLAN"), Tip);
        }

        [Fact]
        public void MarqueeWithoutAVideoDoesNotSpin()
        {
            // With every video load failing, the spin gives nothing. Both the saved permanent
            // price, read with 100 as its default, and the live price stay 100.
            BootReturning(5);
            MobileAds.FailLoadsForTest = true;
            Run(3);
            Win();
            Do("call WinPanel LotteryBtnClick", "run 8");
            Assert.Equal(100, PlayerPrefs.GetInt("ForeverHintPrice", 100));
            Assert.Equal(100, GM.i_HintPrice);
        }

        [Fact]
        public void LightThemeConfirmAnsweredNoBuysNothing()
        {
            // Answering no closes the confirm panel and leaves the theme flags at 0. ThemeTime is
            // not the string 0 that the bought path writes.
            Boot();
            Do("call StartPanel GotoMode", "run 1", "call GamePanel PauseClick", "run 0.2", "call PausePanel showTool",
                "call TSUIController ShowConfirm 14", "click noBtn", "run 1");
            Assert.False(Active("ConfirmPanel"));
            Assert.Equal(0, PlayerPrefs.GetInt("LightThemeEnabled"));
            Assert.Equal(0, GameManager.THEME_TYPE);
            Assert.NotEqual("0", PlayerPrefs.GetString("ThemeTime"));
        }
    }
}
