/*
 * Shared helpers plus the economy's main flows, tested end to end. EconomyTest adds to GameTest:
 * reading gold, looking up scene components, approving the store, two-tap buying, a two-coin win,
 * a returning start and a return to the menu. EconomyTests then uses these helpers for each flow.
 * Tests boot, act through Do command strings and Run time steps, and check PlayerPrefs,
 * GameManager statics, component state and the calls logged in EngineHost.Asked. Store and ad
 * behaviour is switched with test flags on UnityPurchasing, MobileAds and RewardBasedVideoAd, set
 * before the step they should affect.
 */
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    // The economy's shared moves: gold, tips, panels and cells found in the scene, a paying store.
    public abstract class EconomyTest : GameTest
    {
        /// <summary>
        /// Reads gold from GM in memory; some tests read the GoldCount pref directly to check what
        /// was saved.
        /// </summary>
        protected static int Gold { get { return GM.GoldCount; } }

        // The newest component of that type in the scene, active or not, that matches.
        protected static T Of<T>(Func<T, bool> match = null) where T : Component
        {
            // Maps every scene object to its component of type T, drops nulls and non-matches, and
            // takes the last one left. With no match the result is null, and a null match accepts
            // any component.
            return EngineHost.SceneObjects().Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null && (match == null || match(c)));
        }

        // The store approves from now on.
        protected static void Pay()
        {
            UnityPurchasing.ApprovePurchasesForTest(true);
        }

        // Buys through a panel's button: the first tap signs in, the second reaches the store.
        protected void Buy(string panel, string method, string arg = "")
        {
            // Two rounds of the call, each followed by 0.2 seconds. Trim drops the trailing space
            // when arg is empty, so panel NewComerPanel and method DailyBuyBtnClick give call
            // NewComerPanel DailyBuyBtnClick.
            for (int i = 0; i < 2; i++) Do(("call " + panel + " " + method + " " + arg).Trim(), "run 0.2");
        }

        // The level on screen, won with both coins.
        protected void Win()
        {
            // One second to settle, then a shot. Both coins and the end point are then hit, and
            // four seconds let the win screen come up.
            Do("run 1");
            Shoot();
            Do("hit Coin", "hit Coin", "hit EndPoint", "run 4");
        }

        protected void BootReturning(int level = 1, Action more = null)
        {
            // Returning(level) and then any extra prefs run inside the seed action, which is
            // queued before Boot so both are in place at start.
            Seed(() =>
            {
                Returning(level);
                more?.Invoke();
            });
            Boot();
        }

        protected void BackToMenu()
        {
            // Pauses, then leaves for the main menu through the pause panel, with waits between
            // the steps.
            Do("call GamePanel PauseClick", "run 0.2", "call PausePanel BackToMain", "run 1");
        }
    }

    public class EconomyTests : EconomyTest
    {
        [Fact]
        public void ShopSellsCoinPacksOnlyWhenTheStorePays()
        {
            Boot();
            Do("call StartPanel ShowShop", "run 1", "call ShopPanel CloseBtnClick", "run 1");
            Assert.False(Active("ShopPanel"));
            // Three seconds pass before buying. Without approval the 99 pack's purchase fails, is
            // logged with IAPController.identifier1, and leaves gold at 200.
            Run(3);
            Do("call StartPanel ShowShop", "run 1");
            Buy("ShopPanel", "BuyItem", "99");
            Assert.Contains("[log] Purchase failed: " + IAPController.identifier1, Output);
            Assert.Equal(200, Gold);

            UnityPurchasing.ApprovePurchasesForTest(true);
            // Bought where the locale writes decimals with a comma: the revenue still reads 0.99.
            CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = comma;
            try { Do("call ShopPanel BuyItem 99", "run 0.2"); } finally { CultureInfo.CurrentCulture = culture; }
            Assert.Contains("appsflyer: event af_purchase af_currency=USD, af_revenue=0.99, af_quantity=1", EngineHost.Asked);
            // The 99 pack adds 500 to 200, giving 700, without removing ads. The 299 pack then
            // adds 1650, reaching 2350, and sets NoAdsInAppBought.
            Assert.Equal(700, PlayerPrefs.GetInt("GoldCount"));
            Assert.Equal(LocalizationService.Instance.GetTextByKey_1("GetCoin", "500"), Tip);
            Assert.Equal(0, PlayerPrefs.GetInt("NoAdsInAppBought"));
            Do("call ShopPanel BuyItem 299", "run 0.2");
            Assert.Equal(2350, Gold);
            Assert.Equal(1, PlayerPrefs.GetInt("NoAdsInAppBought"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void NoAdsIsBoughtNotRestored()
        {
            Boot();
            Run(3);
            // Restoring purchases leaves the no-ads flag at 0; only buying the noads item sets it.
            // After that purchase, the sale panel's and the shop's no-ads offers are hidden and
            // the in-game video button is scaled to zero.
            Do("call StartPanel ShowShop", "run 1", "call GameManager RestorePurchases", "run 0.2");
            Assert.Equal(0, PlayerPrefs.GetInt("NoAdsInAppBought"));

            Pay();
            Buy("ShopPanel", "BuyItem", "noads");
            Assert.Equal(1, PlayerPrefs.GetInt("NoAdsInAppBought"));
            Assert.Equal(Key("NoadsSuccess"), Tip);
            Assert.False(Of<SalePanelController>().NoadsObject.activeSelf);
            Do("call ShopPanel CloseBtnClick", "run 1", "call StartPanel ShowShop", "run 1");
            Assert.False(Of<ShopPanelController>().obj_Noads.activeSelf);
            Do("call ShopPanel CloseBtnClick", "run 1", "call StartPanel GotoMode", "run 1");
            Assert.Equal(Vector3.zero, Of<GamePanelController>().Btn_Watchvideo.transform.localScale);
        }

        [Fact]
        public void VideoInGameGivesFiftyGoldOnlyWhenWatched()
        {
            Boot();
            Do("call StartPanel GotoMode", "run 6");
            GamePanelController game = Of<GamePanelController>();
            Assert.True(game.Btn_Watchvideo.interactable);
            // HoldShowForTest keeps the video open while focus is away for eleven seconds.
            // FinishForTest(false) then ends it unwatched, so no gold is given and the daily count
            // stays 5.
            RewardBasedVideoAd.HoldShowForTest = true;
            Do("click Btn_Watchvideo", "run 0.2", "focus off", "run 11", "focus on");
            RewardBasedVideoAd.Instance.FinishForTest(false);
            Run(0.2f);
            Assert.Equal(200, Gold);
            // The return from the video is not a wake-up.
            Assert.DoesNotContain(EngineHost.Asked, a => a.Contains("interstitial_wakeup"));
            Assert.Equal(5, PlayerPrefs.GetInt("FreeCoinTime"));

            // With the hold off, the video completes: 200 becomes 250, and the count drops to 4 in
            // both the pref and the on-screen counter.
            RewardBasedVideoAd.HoldShowForTest = false;
            Do("run 6", "click Btn_Watchvideo", "run 0.2");
            Assert.Equal(250, Gold);
            Assert.Equal(4, PlayerPrefs.GetInt("FreeCoinTime"));
            Assert.Equal("4", game.txt_freecount.text);
        }

        [Fact]
        public void VideoInTheShopGivesFiftyGoldAndCountsDown()
        {
            // After five seconds the shop's free-coin button is ready. One tap adds 50, shows 4
            // left and stamps FreeCoinReset with today.
            Boot();
            Run(5);
            Do("call StartPanel ShowShop", "run 1.1");
            ShopPanelController shop = Of<ShopPanelController>();
            Assert.True(shop.btn_FreeCoin.interactable);
            Do("click btn_FreeCoin", "run 0.2");
            Assert.Equal(250, Gold);
            Assert.Equal("4", shop.txt_FreeTimes.text);
            Assert.Equal(Today, PlayerPrefs.GetString("FreeCoinReset"));
        }

        [Fact]
        public void RewardGuideAfterTheShopGivesFiftyGold()
        {
            // Closing the shop after videos had five seconds to load opens the reward guide
            // offering 50. GetGiftClick with 3 grants the 50 and closes the guide.
            Boot();
            Run(5);
            Do("call StartPanel ShowShop", "run 1", "call ShopPanel CloseBtnClick", "run 1");
            Assert.False(Active("ShopPanel"));
            Assert.True(Active("RewardGuidePanel"));
            Assert.Equal("50", Of<RewardGuideController>().CountText.text);
            Do("call RewardGuidePanel GetGiftClick 3", "run 0.1");
            Assert.Equal(250, Gold);
            Assert.False(Active("RewardGuidePanel"));
        }

        [Fact]
        public void MarqueeAfterAWinLowersTheHintPrice()
        {
            // A spin after a won level lowers the permanent hint price from 100 to 95, both saved
            // and live. The game panel label shows 95 once the reward background closes.
            BootReturning(5);
            Run(3);
            Win();
            Do("click btn_Spin", "run 8");
            Assert.Equal(95, PlayerPrefs.GetInt("ForeverHintPrice"));
            Assert.Equal(95, GM.i_HintPrice);
            Do("call WinPanel CloseRewardBg", "run 0.5");
            Assert.Equal("95", Of<GamePanelController>().txt_HintPrice.text);
            Assert.Empty(Errors);
        }

        [Fact]
        public void DailyRewardGivesAHundredGoldOncePerDay()
        {
            // Claiming adds 100 to 200, counts one claim, clears the DailyReward flag, closes the
            // panel and schedules the daily reward notification. Opening the panel again the same
            // day finds the choose button disabled.
            Boot();
            Do("call StartPanel ShowDailyGift", "run 0.5", "click ChooseBtn", "run 0.6");
            Assert.Equal(300, Gold);
            Assert.Equal(1, PlayerPrefs.GetInt("GetDailyReward"));
            Assert.Equal(0, PlayerPrefs.GetInt("DailyReward"));
            Assert.False(Active("DailyRewardPanel"));
            Assert.Contains(UTNotifications.Manager.Instance.Scheduled, n => n.Id == TSNotification.DAILY_REWARD);

            Do("call StartPanel ShowDailyGift", "run 0.5");
            Assert.False(Of<DailyRewardPanelController>().ChooseBtn.interactable);
        }

        [Fact]
        public void GiftBoxOpensFromTheMenu()
        {
            // With no GiftTime saved, the countdown text is empty and the button opens the gift
            // box.
            Boot();
            StartPanelController menu = Of<StartPanelController>();
            Assert.Equal("", menu.GiftCD.text);
            Assert.True(menu.GiftBtn.interactable);
            Do("click GiftBtn");
            Assert.True(Active("GiftBoxPanel"));
            Do("click CloseBtn");
            Assert.False(Active("GiftBoxPanel"));
        }

        [Fact]
        public void NewComerOfferSellsTheSale()
        {
            // After three seconds of a returning start, the menu offers the newcomer pack. Buying
            // it adds 3750 to 200, giving 3950, stamps SpecialShop2 with today, hides the second
            // gift button and leaves the time-limit panel reachable.
            BootReturning();
            Run(3);
            BackToMenu();
            Do("call StartPanel ShowNewComerPackage");
            Assert.True(Active("NewComerPanel"));
            Assert.Equal(Key("NewComer"), Of<NewComerBoxController>().txtTitle.text);

            Pay();
            Buy("NewComerPanel", "DailyBuyBtnClick");
            Assert.Equal(3950, Gold);
            Assert.Equal(Today, PlayerPrefs.GetString("SpecialShop2"));
            Assert.Equal(Vector3.zero, Of<StartPanelController>().secondGiftBtn.transform.localScale);
            Do("call StartPanel ShowTimeLimit");
            Assert.True(Active("TimeLimitPanel"));
        }

        [Fact]
        public void SkinsAreBoughtForThreeThousandAndPicked()
        {
            // 3000 gold buys skin 1 exactly, leaving 0. Picking skin 0 afterwards costs nothing
            // and sets ThemeType and THEME_TYPE back to 0.
            Seed(() => PlayerPrefs.SetInt("GoldCount", 3000));
            Boot();
            Do("call StartPanel OpenSkin");
            Assert.False(Of<SkinCell>(c => c.cellType == 0).tryImage.gameObject.activeSelf);
            Do("call SkinPanel ChooseSkinWithIndex 1", "call SkinPanel buySkinClick", "run 2");
            Assert.Equal(1, PlayerPrefs.GetInt("SkinList1"));
            Assert.Equal(1, PlayerPrefs.GetInt("ThemeType"));
            Assert.Equal(0, Gold);
            Do("call SkinPanel ChooseSkinWithIndex 0");
            Assert.Equal(0, PlayerPrefs.GetInt("ThemeType"));
            Assert.Equal(0, GameManager.THEME_TYPE);
        }

        [Theory]
        [InlineData(3, "BallPanel", "list_ball", "BallType", 2, 200)]
        [InlineData(2, "ShootPanel", "list_sight", "SightType", 1, 500)]
        public void BallsAndSightsAreBoughtAtTheirPriceAndPicked(int tab, string panel, string owned, string type, int cell, int price)
        {
            // From 600 gold, ball 2 costs 200, leaving 400, and sight 1 costs 500, leaving 100.
            // Choosing cell 0 afterwards costs nothing and sets the type pref back to 0.
            Seed(() => PlayerPrefs.SetInt("GoldCount", 600));
            Boot();
            Do("call StartPanel ShowShop", "call ShopPanel chooseShopClick " + tab, "call " + panel + " CellBtnClick " + cell, "run 2");
            Assert.Equal(1, PlayerPrefs.GetInt(owned + cell));
            Assert.Equal(cell, PlayerPrefs.GetInt(type));
            Assert.Equal(600 - price, Gold);
            Do("call " + panel + " CellBtnClick 0", "run 2");
            Assert.Equal(0, PlayerPrefs.GetInt(type));
            Assert.Equal(600 - price, Gold);
        }

        [Fact]
        public void MusicIsBoughtAtItsCostAndPicked()
        {
            // Track 2 costs 1000 of the 1500 and is then saved, selected and played. Choosing cell
            // 0 saves 0, plays music0 and closes the music panel.
            Seed(() => PlayerPrefs.SetInt("GoldCount", 1500));
            Boot();
            Do("call StartPanel OpenMusic", "call MusicPanel buyMusicView 2", "call MusicPanel buyMusicClick", "run 2");
            Assert.Equal(1, PlayerPrefs.GetInt("musicList2"));
            Assert.Equal(2, GameManager.MUSIC_TYPE);
            Assert.Equal(2, PlayerPrefs.GetInt("MusicType"));
            Assert.Equal(500, Gold);
            Assert.Equal("music2", TSSoundController.Instance.mainAudioSource.clip.name);
            Of<MusicCell>(c => c.cellType == 0).chooseMusic();
            Assert.Equal(0, PlayerPrefs.GetInt("MusicType"));
            Assert.Equal("music0", TSSoundController.Instance.mainAudioSource.clip.name);
            Assert.False(Active("MusicPanel"));
            // A try-out plays the track without saving it.
            Do("call StartPanel OpenMusic", "call MusicPanel buyMusicView 1", "call MusicPanel tryOutMusicClick");
            Assert.Equal("music1", TSSoundController.Instance.mainAudioSource.clip.name);
            Assert.Equal(0, PlayerPrefs.GetInt("MusicType"));
        }

        [Fact]
        public void SoundsArePickedOnlyWhenUnlocked()
        {
            Seed(() =>
            {
                PlayerPrefs.SetInt("soundList2", 1);
                PlayerPrefs.SetInt("musicList1", 1);
            });
            // Sound 2 is seeded as unlocked and sound 1 is not. Choosing sound 1 is ignored and
            // leaves the panel open. Choosing sound 2 saves and applies it and swaps the pickup
            // clip.
            Boot();
            Do("call StartPanel OpenSound", "run 1.1");
            Of<SoundCell>(c => c.cellType == 1).chooseSound();
            Assert.Equal(0, PlayerPrefs.GetInt("SoundType"));
            Assert.True(Active("SoundPanel"));
            Of<SoundCell>(c => c.cellType == 2).chooseSound();
            Assert.Equal(2, PlayerPrefs.GetInt("SoundType"));
            Assert.Equal(2, GameManager.SOUND_TYPE);
            Assert.Equal("sound2", TSSoundController.Instance.pickupClip.name);
        }

        [Fact]
        public void ThemeColoursPaintTaggedPartsKeepingTheirAlpha()
        {
            Seed(() => PlayerPrefs.SetInt("SkinList1", 1));
            Boot();
            // The backdrop is given half alpha first. The theme then sets its red, green and blue
            // from the dark palette's first colour, while the 0.5 alpha stays.
            UnityEngine.UI.Image backdrop = Of<ShopPanelController>().img_BlackBg;
            backdrop.color = new Color(0, 0, 0, 0.5f);
            Do("call StartPanel ShowShop");
            Color dark = GameDataController.Instance.darkColors[GameManager.THEME_TYPE_DARK][0];
            Assert.Equal(new Color(dark.r, dark.g, dark.b, 0.5f), backdrop.color);

            // Choosing skin 1, seeded as owned, switches to the light palette, whose fourth colour
            // then paints the free-times text.
            Do("call ShopPanel CloseBtnClick", "run 1", "call StartPanel OpenSkin", "call SkinPanel ChooseSkinWithIndex 1", "call StartPanel ShowShop");
            Color light = GameDataController.Instance.lightColors[GameManager.THEME_TYPE_LIGHT][3];
            Assert.Equal(light, Of<ShopPanelController>().txt_FreeTimes.color);
        }

        [Fact]
        public void LightThemeIsBoughtThroughTheToolPanel()
        {
            Boot();
            // Opening the tool panel sets GuideThemePoint to 1. BuyBtn asks for confirmation with
            // the CTBLT text. Yes enables the light theme, sets ThemeType 1, writes ThemeTime as 0
            // and logs the BuyLightTheme event exactly once.
            Do("call StartPanel GotoMode", "run 1", "call GamePanel PauseClick", "run 0.2", "call PausePanel showTool");
            Assert.True(Active("ToolPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("GuideThemePoint"));
            Do("click BuyBtn");
            Assert.Equal(Key("CTBLT"), Of<TSConfirmPanel>().txt_Content.text);
            Do("click yesBtn", "run 1");
            Assert.False(Active("ConfirmPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("LightThemeEnabled"));
            Assert.Equal(1, PlayerPrefs.GetInt("ThemeType"));
            Assert.Equal("0", PlayerPrefs.GetString("ThemeTime"));
            Assert.Single(EngineHost.Asked, a => a.StartsWith("firebase: event BuyLightTheme"));
        }
    }
}
