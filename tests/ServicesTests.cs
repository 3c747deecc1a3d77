/*
 * Checks the game's outside services through the requests the host records: reminders scheduled at
 * boot and on focus changes, analytics event names, remote-config defaults, ad loading, the
 * readiness rules for each ad kind, and the wake-up interstitial after time away. Each test seeds
 * PlayerPrefs where it needs to, boots, advances time with Run or commands, and then reads
 * EngineHost.Asked, the scheduled notifications or ADSController. Several tests rest on the same
 * numbers: ads made at 3 s, a 10 s absence, a level gate of 5, and cooldowns of 180 and 300 s.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServicesTests : ServiceTest
    {
        static TSAppEventTrackerController Tracker { get { return TSAppEventTrackerController.Instance; } }

        /// <summary>
        /// Strips the 16-character "firebase: event " prefix and keeps the first word. "firebase:
        /// event UseHint x=y" yields UseHint, and an event logged with an empty name yields the
        /// empty string that EventCodesNameTheirEvents expects for code 99.
        /// </summary>
        static string[] Events { get { return AskedFor("firebase: event ").Select(a => a.Substring(16).Split(' ')[0]).ToArray(); } }

        [Fact]
        public void RemindersAreScheduledAtStartAndTheComeBackOneOnLeaving()
        {
            // With UseNoti on, boot schedules ids 1, 3 and 5. Id 1 is a one-off titled NotiTitle4,
            // due 86400 s later within a 2 s tolerance. Ids 3 and 5 repeat every 86400 s at 8:00
            // and 12:00.
            Seed(() => PlayerPrefs.SetInt("UseNoti", 1));
            Boot();
            Assert.Equal(new[] { 1, 3, 5 }, ScheduledIds);
            Assert.Equal(Key("NotiTitle4"), Scheduled.Single(n => n.Id == 1).Title);
            Assert.Equal(86400, Scheduled.Single(n => n.Id == 1).SecondsFromNow, 2.0);
            foreach (int[] daily in new[] { new[] { 3, 8 }, new[] { 5, 12 } })
            {
                var n = Scheduled.Single(s => s.Id == daily[0]);
                Assert.Equal((daily[1], 0, 86400), (n.FireTime.Hour, n.FireTime.Minute, n.RepeatIntervalSeconds));
            }
            // Losing focus adds id 4, due 180 s later. Coming back after 11 s leaves only 1, 3 and
            // 5 again.
            Do("focus off");
            Assert.Equal(180, Scheduled.Single(n => n.Id == 4).SecondsFromNow);
            Do("run 11", "focus on");
            Assert.Equal(new[] { 1, 3, 5 }, ScheduledIds);
        }

        [Fact]
        public void PlayerStepsSendTheirAnalyticsEvents()
        {
            // The last level is saved as 5, and Play opens a level whose win is logged as
            // z_Level_5_success. The hint, the death and the restart each add their own event to
            // the list.
            Seed(() => PlayerPrefs.SetString("lights_last_level", "[5]"));
            Boot();
            Do("call StartPanel GotoMode", "run 1", "click btn_UseHint");
            Shoot();
            Do("hit Block_sawtooth_collider", "run 2", "call LosePanel RestartBtnClick", "run 1");
            Shoot();
            Do("hit EndPoint", "run 4", "call TSUIController ShowLevelSelect 4", "run 1");
            string[] events = Events;
            foreach (string e in new[] { "IntoMain", "UseHint", "Level_Failed_Single", "z_Level_5_success", "IntoLevelSelect" })
                Assert.Contains(e, events);
        }

        // A level milestone is 1000 + the level; a code no branch knows sends an empty name.
        [Theory]
        [InlineData(1100, "z_Level_100_success")]
        [InlineData(99, "")]
        public void EventCodesNameTheirEvents(int code, string name)
        {
            // 1100 is 1000 + 100, which gives z_Level_100_success. 99 matches no branch, so the
            // last event name is empty.
            Boot();
            Tracker.LogEventBehavior(code);
            Assert.Equal(name, Events.Last());
        }

        [Fact]
        public void RemoteConfigAnswersTheDefaultsFromFirebaseOrLocally()
        {
            Boot();
            Run(3);
            foreach (bool taptap in new[] { false, true })
            {
                // The same defaults come back with bIsTaptap off and with it on, and an unknown
                // key throws instead of returning a value.
                ADSController.Instance.bIsTaptap = taptap;
                Assert.Equal(new[] { 0.5, 0, 0.3, 0.3, 0.5, 0.2 }, new[] { "back_all", "pause_all", "success_all", "failure_first", "failure_second", "failure_others" }
                    .Select(k => Tracker.GetDoubleRemoteConfigValueByKey("interstitial_" + k)));
                Assert.Equal(new long[] { 3, 5, 300, 180, 5 }, new[] { "rewarded_successforced_A", "ad_enable_level", "timeout_forcedvideo_all", "timeout_interstitial_all", "timeout_rewarded_all" }
                    .Select(Tracker.GetLongRemoteConfigValueByKey));
                Assert.ThrowsAny<Exception>(() => Tracker.GetLongRemoteConfigValueByKey("no_such_key"));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AdsAreRequestedThreeSecondsInAndTheVideoIsReadyAfterItsCooldown(bool noAds)
        {
            // Before 3 s no banner is asked for. At 3 s all three loads go out unless
            // NoAdsInAppBought is 1. The rewarded video is not ready at 3 s but is ready at 6 s.
            if (noAds) Seed(() => PlayerPrefs.SetInt("NoAdsInAppBought", 1));
            Boot();
            Assert.Empty(AskedFor("ads: banner"));
            Run(3);
            string[] requests = { "ads: banner load", "ads: interstitial load", "ads: rewarded video load" };
            Assert.Equal(noAds ? 0 : 3, requests.Count(r => AskedFor(r).Any()));
            // The interstitial and rewarded requests carry their Vungle placements.
            Assert.Equal(!noAds, AskedFor("ads: interstitial load YOUR_ADMOB_INTERSTITIAL_UNIT_ID_ANDROID with placements YOUR_VUNGLE_INTERSTITIAL_PLACEMENT_ANDROID").Any()
                && AskedFor("ads: rewarded video load YOUR_ADMOB_REWARDED_UNIT_ID_ANDROID with placements YOUR_VUNGLE_REWARDED_PLACEMENT_ANDROID").Any());
            Assert.False(ADSController.Instance.isADSRewardVideoReady());
            Run(3);
            Assert.Equal(!noAds, ADSController.Instance.isADSRewardVideoReady());
        }

        // Ready = loaded, past the kind's cooldown (seconds since the ads started) and, for interstitials and forced
        // videos, past level ad_enable_level (5).
        [Theory]
        [InlineData("interstitial", 6, 181, false, true)]
        [InlineData("interstitial", 5, 181, false, false)]
        [InlineData("interstitial", 6, 170, false, false)]
        [InlineData("interstitial", 6, 181, true, false)]
        [InlineData("forced", 6, 301, false, true)]
        [InlineData("forced", 5, 301, false, false)]
        [InlineData("forced", 6, 290, false, false)]
        [InlineData("rewarded", 1, 6, false, true)]
        [InlineData("rewarded", 1, 3, false, false)]
        public void AdReadinessNeedsTheLoadTheCooldownAndTheLevel(string kind, int lastLevel, float seconds, bool failLoads, bool ready)
        {
            // Reading the table: an interstitial at level 6 after 181 s is ready. Level 5, only
            // 170 s, or failing loads each make it not ready. A forced video needs 301 s instead
            // of 290. A rewarded video is ready at level 1 after 6 s but not after 3 s.
            Seed(() => Returning(lastLevel));
            Boot();
            MobileAds.FailLoadsForTest = failLoads;
            Run(seconds);
            ADSController ads = ADSController.Instance;
            Assert.Equal(ready, kind == "interstitial" ? ads.isADSStaticReady() : kind == "forced" ? ads.isADSForceVideoReady() : ads.isADSRewardVideoReady());
        }

        [Fact]
        public void ReturnAfterTenSecondsAwayShowsTheWakeUpInterstitial()
        {
            // A level-6 player past 181 s who comes back after 11 s away gets one interstitial and
            // the TipGold tip. The interstitial is then no longer ready, and OK pays between 10
            // and 29 gold.
            Seed(() => Returning(6));
            Boot();
            Run(181);
            Do("focus off", "run 11", "focus on", "run 0.5");
            Assert.Contains("firebase: event InterstitialAdNOReadyEvent interstitial_wakeup=Eligible", EngineHost.Asked);
            Assert.Single(AskedFor("ads: interstitial shown"));
            Assert.Equal(Key("TipGold"), Tip);
            Assert.False(ADSController.Instance.isADSStaticReady());
            int gold = GameManager.Instance.GoldCount;
            Do("click btn_OK");
            Assert.InRange(GameManager.Instance.GoldCount - gold, 10, 29);
        }

        // Back within 10 s or with no-ads bought: nothing; below the level gate: eligible, not shown.
        [Theory]
        [InlineData(6, false, 5, false)]
        [InlineData(6, true, 11, false)]
        [InlineData(5, false, 11, true)]
        public void WakeUpInterstitialNeedsTenSecondsAwayAdsAndTheLevel(int lastLevel, bool noAds, float away, bool eligible)
        {
            // Coming back after 5 s, or with no-ads bought, sends no event. At level 5 the wake-up
            // is logged as eligible, but no interstitial is shown in any case.
            Seed(() =>
            {
                Returning(lastLevel);
                if (noAds) PlayerPrefs.SetInt("NoAdsInAppBought", 1);
            });
            Boot();
            Run(181);
            Do("focus off", "run " + away, "focus on", "run 0.5");
            Assert.Equal(eligible, Events.Contains("InterstitialAdNOReadyEvent"));
            Assert.Empty(AskedFor("ads: interstitial shown"));
        }
    }
}
