/*
 * Tests check the game's start-up from a clean boot. Each test optionally seeds PlayerPrefs
 * through Seed before calling Boot, which must come first. It then advances simulated time with
 * Run or scripted Do steps and checks panel visibility, GameManager fields and stored keys.
 * Boot(false) begins at the loading screen rather than the start menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartUpTests : GameTest
    {
        [Fact]
        public void FirstStartOpensTheStartMenuWith200Gold()
        {
            Boot();
            Assert.True(Active("StartPanel"));
            Assert.False(Active("GamePanel"));
            Assert.Equal(200, GameManager.Instance.GoldCount);
            Assert.Equal(Today, PlayerPrefs.GetString("FirstLoginDate"));
            StartPanelController start = StartPanelController.Instance;
            Assert.Equal(Vector3.zero, start.GiftBtn.transform.localScale);
            Assert.Equal(Vector3.zero, start.secondGiftBtn.transform.localScale);
            Assert.Equal(100, PlayerPrefs.GetInt("ForeverHintPrice"));
            Assert.NotEqual("0", PlayerPrefs.GetString("ThemeTime", "0"));
            Assert.Equal(1, PlayerPrefs.GetInt("DailyReward"));
            // The test reads UserId and GoldCount only after three seconds have run.
            Run(3);
            Assert.Equal(12, PlayerPrefs.GetString("UserId").Length);
            Assert.False(PlayerPrefs.HasKey("GoldCount"));
        }

        [Fact]
        public void TheLoadingSceneCountsToFiveThenOpensTheGame()
        {
            Boot(false);
            Run(0.1f);
            Text counter = GameObject.Find("ProgressText").GetComponent<Text>();
            Assert.Equal("1", counter.text);
            // The counter is expected at "1" after 0.1 s, "4" at 3.6 s and "5" at 4.1 s.
            // GameManager only appears a second later, and by then the loading objects are gone.
            Run(3.5f);
            Assert.Equal("4", counter.text);
            Run(0.5f);
            Assert.Equal("5", counter.text);
            Assert.Null(GameObject.Find("GameManager"));
            Run(1);
            Assert.NotNull(GameObject.Find("GameManager"));
            Assert.Null(GameObject.Find("ProgressText"));
            Assert.True(Active("StartPanel"));
        }

        [Fact]
        public void ReturningStartResumesTheNextLevel()
        {
            // Seeding Returning(6) is expected to skip the start menu and resume at currentLevel
            // 5.
            Seed(() => Returning(6));
            Boot();
            Assert.True(Active("GamePanel"));
            Assert.False(Active("StartPanel"));
            Assert.Equal(5, GameManager.Instance.currentLevel);
        }

        [Fact]
        public void ATakenDailyRewardOffersTheGiftBox()
        {
            Seed(() =>
            {
                // Marking today's daily reward as taken keeps the gift box hidden at boot, but it
                // should be open by 1.3 s.
                PlayerPrefs.SetInt("cookies", 0);
                PlayerPrefs.SetString("DailyRewardReset", Today);
                PlayerPrefs.SetInt("DailyReward", 0);
            });
            Boot();
            Assert.False(Active("GiftBoxPanel"));
            Run(1.3f);
            Assert.True(Active("GiftBoxPanel"));
        }

        [Fact]
        public void PlayOnTheStartMenuOpensLevelOne()
        {
            Boot();
            Assert.Contains("firebase: event IntoMain", EngineHost.Asked);
            // Do runs its steps in order: the click, then 0.6 s of time.
            Do("click btn_StartBtn", "run 0.6");
            Assert.True(Active("GamePanel"));
            Assert.False(Active("StartPanel"));
            Assert.Equal(0, GameManager.Instance.currentLevel);
            Assert.Single(GameObject.FindGameObjectsWithTag("Level"));
            Assert.Empty(Errors);
        }
    }
}
