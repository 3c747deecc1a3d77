using UnityEngine;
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
        }

        [Fact]
        public void ReturningStartResumesTheNextLevel()
        {
            Seed(() =>
            {
                PlayerPrefs.SetInt("cookies", 0);
                PlayerPrefs.SetString("lights_last_level", "[6]");
            });
            Boot();
            Assert.True(Active("GamePanel"));
            Assert.False(Active("StartPanel"));
            Assert.Equal(5, GameManager.Instance.currentLevel);
        }
    }
}
