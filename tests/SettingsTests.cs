/*
 * Drives the settings panel and the start menu's extras: sound, vibration, notifications,
 * language, rating, sharing, social pages, credits, leaderboard and debug tools. Each test checks
 * what these save in PlayerPrefs, show on screen and ask of the host. ServiceTest gathers the
 * readers shared with ServicesTests: texts by object name, host requests filtered by prefix,
 * opened URLs, shared texts and scheduled notifications, plus WinFirstLevel. Most tests reach the
 * panel through BootToSettings, which seeds before Boot so the game starts with the seeded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

namespace Tests
{
    // What the settings, social and service tests share: the texts, tips, URLs, shares and notifications the game asked for.
    public abstract class ServiceTest : GameTest
    {
        protected static string TextOf(string name) { return Commands.Find(name).GetComponent<Text>().text; }

        /// <summary>
        /// Keeps every recorded request that starts with the prefix, in the order it was asked, so
        /// tests can check counts as well as sequences.
        /// </summary>
        protected static List<string> AskedFor(string prefix) { return EngineHost.Asked.Where(a => a.StartsWith(prefix)).ToList(); }

        /// <summary>
        /// Drops the 17-character "device: open URL " prefix, leaving the URL itself.
        /// </summary>
        protected static List<string> Urls { get { return AskedFor("device: open URL ").Select(a => a.Substring(17)).ToList(); } }

        // The texts sent through the Android share chooser.
        protected static List<string> Shared
        {
            // For each putExtra request, keeps the text after its first ", " with the trailing
            // parentheses trimmed. So "i.putExtra (text, hello)" gives "hello".
            get { return EngineHost.Asked.Where(a => a.Contains(".putExtra (")).Select(a => a.Substring(a.IndexOf(", ") + 2).TrimEnd(')')).ToList(); }
        }

        protected static List<ScheduledNotification> Scheduled { get { return Manager.Instance.Scheduled; } }

        /// <summary>
        /// Sorted ascending, so the order in which the game schedules its reminders does not matter
        /// to the comparisons.
        /// </summary>
        protected static int[] ScheduledIds { get { return Scheduled.Select(n => n.Id).OrderBy(i => i).ToArray(); } }

        // From the start menu, once the ads are made at 3 s: Play, shoot, reach the goal, the win panel.
        protected void WinFirstLevel()
        {
            Do("run 3", "call StartPanel GotoMode", "run 1");
            Shoot();
            // The 4 s after the goal hit let the win panel open and pay before callers read gold,
            // scores or the share button.
            Do("hit EndPoint", "run 4");
        }
    }

    public class SettingsTests : ServiceTest
    {
        void OpenSettings() { Do("call StartPanel SettingBtnClick", "run 1"); }

        /// <summary>
        /// The seed, when given, is applied before Boot so the game starts with it.
        /// </summary>
        void BootToSettings(Action seed = null)
        {
            if (seed != null) Seed(seed);
            Boot();
            OpenSettings();
        }

        /// <summary>
        /// Opens the language panel and picks a language by its type number, running 1 s after each
        /// step for the panels to change.
        /// </summary>
        void ChooseLanguage(int type) { Do("call SettingPanel LanguageBtnClick", "run 1", "call LanguagePanel chooseLanguage " + type, "run 1"); }

        [Fact]
        public void SoundSwitchMutesTheGameAndIsSaved()
        {
            BootToSettings();
            // The first press saves 0 to UseSound, mutes both audio sources and swaps to
            // SoundImage1. A second press unmutes the main source.
            Do("call SettingPanel SoundButtonCkick");
            Assert.Equal(0, PlayerPrefs.GetInt("UseSound"));
            Assert.Equal(0, GameManager.Instance.bUseSound);
            Assert.True(TSSoundController.Instance.mainAudioSource.mute && TSSoundController.Instance.secondAudioSource.mute);
            Assert.True(Active("SoundImage1") && !Active("SoundImage0"));
            Do("call SettingPanel SoundButtonCkick");
            Assert.False(TSSoundController.Instance.mainAudioSource.mute);
        }

        [Fact]
        public void StartMenuSoundButtonShowsTheIconOfTheNewState()
        {
            Boot();
            // The start-menu button's sprite names the state it has just switched to: off after
            // the first click, on after the second.
            Image icon = Commands.Find("SoundBtn").GetComponent<Image>();
            Do("click SoundBtn");
            Assert.Equal(0, PlayerPrefs.GetInt("UseSound"));
            Assert.Equal(0, GameManager.Instance.bUseSound);
            Assert.EndsWith("icon_sound_off", icon.sprite.name);
            Do("click SoundBtn");
            Assert.EndsWith("icon_sound_on", icon.sprite.name);
        }

        [Fact]
        public void VibrationSwitchVibratesOnlyWhenTurnedOn()
        {
            BootToSettings();
            // Turning vibration off sends no vibrate request. Turning it back on sets bUseVibrate
            // to 1 and vibrates exactly once.
            Do("call SettingPanel VibrateButtonClick");
            Assert.Equal(0, PlayerPrefs.GetInt("UseVibrate"));
            Assert.Empty(AskedFor("device: vibrate"));
            Do("call SettingPanel VibrateButtonClick");
            Assert.Equal(1, GameManager.Instance.bUseVibrate);
            Assert.Single(AskedFor("device: vibrate"));
        }

        // A fresh install shows the switch on with nothing scheduled; the first tap turns it off, the second schedules
        // the reminders, the gift timer's only while one runs.
        [Theory]
        [InlineData(0, new[] { 1, 3, 5 })]
        [InlineData(3725, new[] { 1, 2, 3, 5 })]
        public void NotificationSwitchSchedulesTheRemindersAndCancelsThem(int giftSeconds, int[] ids)
        {
            // GiftTime is saved as Unix seconds. Now + 3725 puts the gift about an hour ahead, and
            // reminder 2 must then be due within the minute before that.
            if (giftSeconds > 0) Seed(() => PlayerPrefs.SetString("GiftTime", (DateTimeOffset.Now.ToUnixTimeSeconds() + giftSeconds).ToString()));
            BootToSettings();
            Assert.True(Active("NotiImage0"));
            Assert.Empty(Scheduled);
            Do("call SettingPanel NotiButtonClick");
            Assert.Equal(0, PlayerPrefs.GetInt("UseNoti"));
            Do("call SettingPanel NotiButtonClick");
            Assert.Equal(ids, ScheduledIds);
            if (giftSeconds > 0) Assert.InRange(Scheduled.Single(n => n.Id == 2).SecondsFromNow, giftSeconds - 60, giftSeconds);
            // A third tap turns the switch off again and cancels every reminder, id 2 included.
            Do("call SettingPanel NotiButtonClick");
            Assert.Empty(Scheduled);
        }

        [Fact]
        public void ChosenLanguageChangesThePanelTextsAndHoldsOnTheNextStart()
        {
            // With UseNoti on, choosing Chinese also retitles reminder 1. A second Boot keeps
            // language type 1 and the translated rate text.
            BootToSettings(() => PlayerPrefs.SetInt("UseNoti", 1));
            Assert.Equal("Rate Us", TextOf("txt_Rate"));
            ChooseLanguage(1);
            Assert.False(Active("LanguagePanel"));
            Assert.Equal("给我们评分", TextOf("txt_Rate"));
            Assert.Equal("每日礼物", Scheduled.Single(n => n.Id == 1).Title);

            Boot();
            Do("call TSUIController ShowSetting", "run 1");
            Assert.Equal("给我们评分", TextOf("txt_Rate"));
            Assert.Equal(1, GameManager.LANGUAGE_TYPE);
        }

        // CurrentLanguageType numbers the text files as the language panel's buttons do.
        [Fact]
        public void LanguageTypesMapToTheirTextFiles()
        {
            // A seeded type 3 boots with the Japan file. Each type from 0 to 4 is then chosen in
            // turn, and each must save both its number and its file name, be reported by
            // languageType and change the rate text.
            BootToSettings(() => PlayerPrefs.SetInt("CurrentLanguageType", 3));
            Assert.Equal("Japan", LocalizationService.Instance.Localization);
            string[] files = { "English", "Chinese", "ChineseTraditional", "Japan", "Korea" };
            string[] rate = { "Rate Us", "给我们评分", "為我們評分", "評価する", "평가하기" };
            for (int type = 0; type < files.Length; type++)
            {
                ChooseLanguage(type);
                Assert.Equal(type, PlayerPrefs.GetInt("CurrentLanguageType"));
                Assert.Equal(files[type], PlayerPrefs.GetString("Localization"));
                Assert.Equal(type, GameManager.Instance.languageType());
                Assert.Equal(rate[type], TextOf("txt_Rate"));
            }
        }

        // Rating waits for a star; four or more go to the store, fewer to the feedback mail.
        [Theory]
        [InlineData(4, "market://details?id=")]
        [InlineData(3, "mailto:")]
        public void RateSendsHighStarsToTheStoreAndLowStarsToMail(int stars, string url)
        {
            BootToSettings();
            // A rate press with no star chosen opens nothing. Star buttons count from 0, so 4
            // stars is StarBtn3. After rating, CanRate is 1, the panel closes within 0.2 s and the
            // button reads Feedback.
            Do("click RateBtn", "run 0.5", "click btnRate");
            Assert.Empty(Urls);
            Do("click StarBtn" + (stars - 1), "click btnRate");
            Assert.StartsWith(url, Assert.Single(Urls));
            Assert.Equal(1, PlayerPrefs.GetInt("CanRate"));
            Assert.True(GameManager.Instance.waitForRating);
            Do("run 0.2");
            Assert.False(Active("RatePanel"));
            Assert.Equal("Feedback", TextOf("txt_Rate"));
        }

        [Fact]
        public void FeedbackOpensTheMailOnceRated()
        {
            BootToSettings(() => PlayerPrefs.SetInt("CanRate", 1));
            Assert.Equal("Feedback", TextOf("txt_Rate"));
            // Once rated, the rate button and ToggleButton_1 each open a mail, making two mailto
            // URLs in all, and the rate panel stays closed.
            Do("click RateBtn", "call StartPanel ToggleButton_1", "run 0.5");
            Assert.Equal(2, Urls.Count(u => u.StartsWith("mailto:")));
            Assert.False(Active("RatePanel"));
        }

        [Fact]
        public void InviteAndAskFriendShareTheirTexts()
        {
            Boot();
            // ShowShare on the start menu and InviteFriend in settings both share SuccessShare.
            // AskFriend in a level shares AskFriendShare and logs its event.
            Do("call StartPanel ShowShare");
            OpenSettings();
            Do("call SettingPanel InviteFriend", "call SettingPanel CloseBtnClick", "run 1", "call StartPanel GotoMode", "run 1",
                "call GamePanel AskFriend");
            Assert.Equal(new[] { Key("SuccessShare"), Key("SuccessShare"), Key("AskFriendShare") }, Shared);
            Assert.Contains("firebase: event AskFriend", EngineHost.Asked);
        }

        // The progress card counts two-star levels of all levels, the share clamped to 0.1-99.9 %.
        [Theory]
        [InlineData(0, "0.1")]
        [InlineData(40, "99.9")]
        public void SharePanelSharesTheProgressCard(int perfect, string beat)
        {
            // The seed builds one chapter of 40 levels whose first perfect entries hold 2 stars. 0
            // of 40 clamps to 0.1 % and 40 of 40 to 99.9 %.
            Seed(() => PlayerPrefs.SetString("lights_level_stars", "[[" + string.Join(",", Enumerable.Range(0, 40).Select(i => i < perfect ? 2 : 0)) + "]]"));
            Boot();
            Do("call StartPanel ShowSharePanel", "run 1");
            Assert.Equal("1", TextOf("txt_Chapter"));
            Assert.Equal(perfect.ToString(), TextOf("txt_Level"));
            Assert.Equal(beat + "%", TextOf("txt_Beat"));
            // Capturing the screenshot shares only the percentage, and hiding closes the panel.
            Do("call SharePanel CaptureScreenShot", "call SharePanel HideShare", "run 1");
            Assert.Equal(new[] { beat }, Shared);
            Assert.False(Active("SharePanel"));
        }

        [Fact]
        public void SharingAWinPaysOnceADayOnReturn()
        {
            Boot();
            WinFirstLevel();
            int gold = GameManager.Instance.GoldCount;
            // Coming back after 11 s from a win's share pays 100 gold, logs no wake-up, stores
            // today in LastShareDate and shrinks obj_FirstShare to zero. A second share the same
            // day is sent but pays nothing.
            Do("call WinPanel ShowShare", "focus off", "run 11", "focus on");
            Assert.Equal(gold + 100, GameManager.Instance.GoldCount);
            // The return from the share is not a wake-up.
            Assert.DoesNotContain(EngineHost.Asked, a => a.Contains("interstitial_wakeup"));
            Assert.Equal(Today, PlayerPrefs.GetString("LastShareDate"));
            Assert.Equal(Vector3.zero, Commands.Find("obj_FirstShare").transform.localScale);
            Do("call WinPanel ShowShare", "focus off", "focus on");
            Assert.Equal(gold + 100, GameManager.Instance.GoldCount);
            Assert.Equal(2, Shared.Count);
        }

        [Fact]
        public void FacebookAndTwitterButtonsOpenThePages()
        {
            Boot();
            // The start menu and settings open the same two pages, Facebook then Twitter, giving
            // four URLs in that order.
            Do("call StartPanel FbPraise", "call StartPanel TwitterPraise");
            OpenSettings();
            Do("call SettingPanel FollowFB", "call SettingPanel FollowTwitter");
            Assert.Equal(new[] { "YOUR_FACEBOOK_PAGE_URL", "YOUR_TWITTER_PAGE_URL", "YOUR_FACEBOOK_PAGE_URL", "YOUR_TWITTER_PAGE_URL" }, Urls);
        }

        // Each opening ignores a close for its first two seconds.
        [Fact]
        public void CreditsRollUntilClosedAfterTwoSeconds()
        {
            Boot();
            // A close 0.5 s after opening is ignored and one Credits clone runs. After 2.5 s a
            // close works and the clone is gone. Reopening restarts the 2 s wait.
            Do("call StartPanel InfoBtnClick", "run 0.5", "call CreditsPanel closeClick");
            Assert.True(Active("CreditsPanel"));
            Assert.Single(EngineHost.SceneObjects(), g => g.name == "Credits(Clone)");
            Do("run 2", "call CreditsPanel closeClick", "run 0.1");
            Assert.False(Active("CreditsPanel"));
            Assert.DoesNotContain(EngineHost.SceneObjects(), g => g.name == "Credits(Clone)");
            Do("call StartPanel InfoBtnClick", "run 0.5", "call CreditsPanel closeClick");
            Assert.True(Active("CreditsPanel"));
        }

        [Fact]
        public void LeaderboardShowsTheScoreReportedAtWins()
        {
            Boot();
            // Two presses show the leaderboard and then the achievements. The first win reports a
            // score of 2. With bIsTaptap set, the level select's button shows the Wait tip and
            // opens nothing.
            Do("call StartPanel ShowLeaderBoard", "call StartPanel ShowLeaderBoard");
            Assert.Equal(new[] { "social: leaderboard shown", "social: achievements shown" }, AskedFor("social: "));
            WinFirstLevel();
            Assert.Contains("social: score 2 reported to YOUR_LEADERBOARD_ID", EngineHost.Asked);
            Do("call TSUIController ShowLevelSelect 0", "run 1", "click ArchieveButton");
            Assert.Equal(2, AskedFor("social: leaderboard shown").Count);
            ADSController.Instance.bIsTaptap = true;
            Do("call LevelSelectPanel LeaderBoardBtnClick");
            Assert.Equal(Key("Wait"), Tip);
            Assert.Equal(2, AskedFor("social: leaderboard shown").Count);
        }

        // The debug colour panel takes ten typed "r,g,b" colours; the theme switch and the test notification.
        [Fact]
        public void DebugToolsApplyTypedColoursOrTipTheMistake()
        {
            BootToSettings();
            Do("call SettingPanel DebugBtnClick", "run 0.5");
            InputField input = Commands.Find("txt_Input").GetComponent<InputField>();
            // Two colours fail as a whole. Nine good colours and a two-part tenth make the tip
            // name index 9, the zero-based place of that tenth entry, and leave the first dark
            // colour unchanged.
            Color first = GameDataController.Instance.darkColors[0][0];
            input.text = "51,102,153#0,0,0";
            Do("call DebugColorPanel ApplyColor");
            Assert.Equal("颜色值输入有问题", Tip);
            input.text = string.Join("#", Enumerable.Repeat("51,102,153", 9)) + "#1,2";
            Do("call DebugColorPanel ApplyColor");
            Assert.Equal("第 9 个颜色值输入有问题", Tip);
            Assert.Equal(first, GameDataController.Instance.darkColors[0][0]);
            input.text = string.Join("#", Enumerable.Repeat("51,102,153", 10));
            Do("call DebugColorPanel ApplyColor");
            // Ten valid entries apply, and 51,102,153 over 255 becomes 0.2, 0.4, 0.6 with alpha 1.
            Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1f), GameDataController.Instance.darkColors[0][0]);

            // The theme switch leaves THEME_TYPE at 1, and ToggleButton_2 schedules test
            // notification 7 for 10 s later.
            Do("call SettingPanel ChangeColorBtnClick", "call StartPanel ToggleButton_2");
            Assert.Equal(1, GameManager.THEME_TYPE);
            Assert.Equal(10, Scheduled.Single(n => n.Id == 7).SecondsFromNow);
        }
    }
}
