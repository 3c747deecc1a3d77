// Level play (JOBS.md B1-B15): from the start menu into a level, its contacts, the win and lose
// panels, pause, hints, skip and guides, driven through the host's commands.
using System.Linq;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Plays the game as a player would: Play on the start menu, a shot, its contacts, a win or a loss.
    public abstract class PlayTest : GameTest
    {
        // A first start, `run 3` for the ads made at 3 s, then Play on the start menu: level 1.
        protected void Play()
        {
            Boot();
            // Every level-1 test comes in through here. AWinBeforeTheAdsAreMadeOpensTheWinPanel
            // instead clicks Start at 0.6 s so that it wins before the 3 s mark.
            Do("run 3", "click btn_StartBtn", "run 1");
        }

        /// <summary>
        /// Fires a shot, replays the given contacts (for example "hit Coin" twice), reaches the
        /// goal with a hit on EndPoint, then waits for the win panel to pay. With no contacts it is
        /// a plain win. Tests read gold right after it, which is why the wait is part of the
        /// helper.
        /// </summary>
        protected void Win(params string[] contacts)
        {
            Shoot();
            Do(contacts);
            Do("hit EndPoint");
            WinButtonsRespond();
        }

        // The win panel's buttons respond once it has paid the gold: a player can tap at once.
        protected void WinButtonsRespond()
        {
            Do("run 3");
            // Polls in 0.1 s steps, at most 60 times (6 s beyond the first 3), and stops as soon
            // as btn_NextBtn is interactable. If it never becomes interactable the loop simply
            // ends, and the test's next assertion fails instead of hanging.
            for (int i = 0; i < 60 && !Get<WinPanelController>("WinPanel").btn_NextBtn.interactable; i++) Run(0.1f);
        }

        protected void Lose()
        {
            // A shot into the sawtooth collider, then 1.5 s for the lose panel.
            // ADeathContactLosesTheLevel shows the panel is already up 1 s after such a contact.
            Shoot();
            Do("hit Block_sawtooth_collider", "run 1.5");
        }

        // A level button on the level select: the ball it fires hits the button, then the level opens.
        protected void PickLevel(int level)
        {
            // The button name is quoted because it holds a space and parentheses. Level 2 gives
            // click "LevelBtn (2)".
            Do("click \"LevelBtn (" + level + ")\"", "run 0.3", "hit theme_color_1_levelbtn", "run 1.1");
        }

        protected static T Get<T>(string name) where T : Component
        {
            // Finds the object by the same name the commands use and takes its T component, so
            // tests can reach controllers such as WinPanelController directly.
            return Commands.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// GameObject.Find returns null when no such clone is active. Tests use this to tell a
        /// fired shot (NotNull) from a ball destroyed by a death contact, a switch or a held press
        /// (Null).
        /// </summary>
        protected static GameObject Ball { get { return GameObject.Find("ShootBall(Clone)"); } }

        protected static bool Shows(string button, int panel)
        {
            // True when the level button shows the panel at that index of its obj_Panels. The
            // indexes are LevelBtnController's PANEL_CURR, PANEL_CANNOT and PANEL_SKIP.
            return Get<LevelBtnController>(button).obj_Panels[panel].activeSelf;
        }

        protected static string Text(string key)
        {
            // Turns each literal backslash-n in the keyed text into a real newline, so the keys in
            // WinStr1, WinStr2, loseStr1 and loseStr2 compare equal to what the panels display.
            return Key(key).Replace("\\n", "\n");
        }

        protected static JArray Saved(string key)
        {
            // Parses a saved PlayerPrefs string as a JSON array. lights_last_level, for example,
            // reads [2] after the first win.
            return JArray.Parse(PlayerPrefs.GetString(key));
        }

        protected static bool Asked(string what)
        {
            // A prefix match, so a request such as "device: vibrate" or "firebase: event UseHint"
            // counts even when it carries arguments after the prefix.
            return EngineHost.Asked.Any(a => a.StartsWith(what));
        }
    }

    public class PlayTests : PlayTest
    {
        [Fact]
        public void LevelSelectOpensTheUnlockedLevelsOnly()
        {
            Play();
            Win();
            // Back from the win panel, the level select shows level 2 as current and level 3 as
            // locked, and the mark 1 / 2 is page 1 of 2.
            Do("call WinPanel BackBtnClick", "run 1");
            Assert.True(Active("LevelSelectPanel"));
            Assert.True(Shows("LevelBtn (2)", LevelBtnController.PANEL_CURR));
            Assert.True(Shows("LevelBtn (3)", LevelBtnController.PANEL_CANNOT));
            LevelPanelController levels = Get<LevelPanelController>("LevelSelectPanel");
            Assert.Equal("1 / 2", levels.txt_CurrLevelMark.text);
            Do("click \"LevelBtn (3)\"");
            // A locked button ignores the click, and the host reports this in Output instead of
            // failing.
            Assert.Contains("'LevelBtn (3)' does not respond", Output);

            // During the slide to page 2 the level buttons stop responding (checked 0.1 s in) and
            // respond again by 0.3 s, when the mark reads 2 / 2. Page 0 is brought back before
            // level 2 is picked.
            Do("call LevelSelectPanel MoveToNextPage 1", "run 0.1");
            Assert.False(Get<Button>("LevelBtn (2)").interactable);
            Do("run 0.2");
            Assert.Equal("2 / 2", levels.txt_CurrLevelMark.text);
            Assert.True(Get<Button>("LevelBtn (2)").interactable);
            Do("call LevelSelectPanel MoveToNextPage 0", "run 0.3");

            PickLevel(2);
            Assert.True(Active("GamePanel"));
            Assert.False(Active("LevelSelectPanel"));
            // currentLevel counts from 0, so level 2 is 1, as in the other tests where level 1 is
            // 0.
            Assert.Equal(1, GM.currentLevel);
            Assert.Empty(Errors);
        }

        [Fact]
        public void ALevelIsBuiltWithoutTheCoinsTakenBefore()
        {
            Play();
            Win("hit Coin", "hit Coin");
            // After a win that took both coins, a restart builds a single level with no coins in
            // it, while the label still reads 01 and the hint stays available.
            Do("click btn_RestartBtn", "run 1.5");
            Assert.Single(GameObject.FindGameObjectsWithTag("Level"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
            Assert.Equal("01", GamePanelController.Instance.txt_currLevel.text);
            Assert.True(GamePanelController.Instance.btn_UseHint.interactable);
            Assert.Empty(Errors);
        }

        [Fact]
        public void AReleaseAfterTheAimShootsOneBall()
        {
            Play();
            // A press and release in the same place, before any aim, fires no ball.
            Do("touch down PlayArea 540 400", "touch up PlayArea 540 400");
            Assert.Null(Ball);
            Shoot();
            Assert.NotNull(Ball);
            // While the ball flies, touch is off and the arrow flag stays on.
            Assert.False(GM.is_canTouch);
            Assert.True(GM.isCanShowArrow);
            Do("hit Coin");
            // The default aim of Shoot takes the coin at x 200. A tap while that ball flies adds
            // no second ball; it opens the pause panel.
            Assert.Equal(200, TakenCoinX());
            Do("touch down PlayArea 540 400", "touch up PlayArea 540 400");
            Assert.Single(EngineHost.SceneObjects(), g => g.name == "ShootBall(Clone)");
            Assert.True(Active("PausePanel"));
            // A drag to the left aims at the left coin.
            Do("call PausePanel RestartGame", "run 1", "touch down PlayArea 540 400", "run 0.5", "touch drag PlayArea 440 400",
                "touch up PlayArea 440 400", "hit Coin");
            // Dragging from x 540 to 440 swings the aim left, so the restarted shot takes the coin
            // at x -200.
            Assert.Equal(-200, TakenCoinX());
            Assert.Empty(Errors);
        }

        static float TakenCoinX()
        {
            // Returns the x of the one Coin clone left with no children. Single throws when there
            // are none or several, so a shot that took no coin, or both, fails the test.
            return EngineHost.SceneObjects().Single(g => g.name == "Coin(Clone)" && g.transform.childCount == 0).transform.position.x;
        }

        [Fact]
        public void ASpecialLevelsBallIsSlungInFlightAndDiesWhenHeld5Seconds()
        {
            // Seeded with Returning(40), the boot opens on a level without Play being clicked:
            // Shoot follows `run 3` directly.
            Seed(() => Returning(40));
            Boot();
            Do("run 3");
            Shoot();
            // A drag from (540, 400) to (500, 300) while the ball flies slings it, and the
            // velocity then points right and up, with y larger than x.
            Do("run 0.2", "touch down PlayArea 540 400", "touch drag PlayArea 500 300", "touch up PlayArea 500 300", "run 0.2");
            Vector2 flight = Ball.GetComponent<Rigidbody2D>().velocity;
            Assert.True(flight.x > 0 && flight.y > flight.x);
            // With the press held, the ball is still alive at 4.9 s. By 6.6 s it is gone and the
            // lose panel is up.
            Do("touch down PlayArea 540 400", "run 4.9");
            Assert.NotNull(Ball);
            Do("run 1.7");
            Assert.Null(Ball);
            Assert.True(Active("LosePanel"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void ADraggedBlockKeepsItsPlace()
        {
            Play();
            // Dragging BlockArea moves it off the origin, and the new local position is kept as
            // the first entry of list_moveBlock_Vec. A drag on a block fires no ball.
            Do("run 1", "touch down BlockArea 640 500", "touch drag BlockArea 700 520", "touch up BlockArea 700 520");
            Vector3 placed = Commands.Find("BlockArea").transform.localPosition;
            Assert.NotEqual(Vector3.zero, placed);
            Assert.Equal(placed, GM.list_moveBlock_Vec[0]);
            Assert.Null(Ball);
            Assert.Empty(Errors);
        }

        [Fact]
        public void SwitchesTurnTheSawsAndStartTheMover()
        {
            Play();
            Shoot();
            // One Switch hit hides the saws, and 0.5 s later SwitchMove's inner image is at 180°,
            // compared to one decimal place.
            Do("hit Switch", "run 0.5");
            Assert.False(Get<SawToothSharpController>("SawBlock").isShowSaw);
            Assert.Equal(180, Get<SwitchProperty>("SwitchMove").img_Inner.transform.localEulerAngles.z, 1);
            // Switch_type enables Mover's ItweenFloat, and a second Switch hit shows the saws
            // again.
            Do("hit Switch_type");
            Assert.True(Get<ItweenFloat>("Mover").enabled);
            Do("hit Switch");
            Assert.True(Get<SawToothSharpController>("SawBlock").isShowSaw);
            Assert.Empty(Errors);
        }

        [Fact]
        public void ALoneSwitchTurnsOffAfterOneHit()
        {
            Play();
            // With Switch as the only entry in obj_Switchs, the first hit disables its collider.
            // The second hit then finds nothing tagged Switch, and the host reports this in
            // Output.
            LevelInfoController.instance.obj_Switchs = new[] { Commands.Find("Switch") };
            Shoot();
            Do("hit Switch", "hit Switch");
            Assert.False(Get<SawToothSharpController>("SawBlock").isShowSaw);
            Assert.False(Get<Collider2D>("Switch").enabled);
            Assert.Contains("error: nothing tagged 'Switch' to touch", Output);
        }

        [Fact]
        public void TheSecondBallSwitchHandsTheShotOn()
        {
            Play();
            Shoot();
            // The ball is moved to (100, -500) before Switch_secondball destroys it. The Ball
            // shooter then gets SecondBall's z angle ±45 with drag-and-release on; an angle of 90
            // allows 45 to 135.
            Ball.transform.localPosition = new Vector3(100, -500, 0);
            Do("run 0.1", "hit Switch_secondball");
            Assert.Null(Ball);
            float angle = Commands.Find("SecondBall").transform.eulerAngles.z;
            BallController shooter = Get<BallController>("Ball");
            Assert.Equal(angle - 45, shooter.fArrowRotateRangeMin, 1);
            Assert.Equal(angle + 45, shooter.fArrowRotateRangeMax, 1);
            Assert.True(shooter.canDragAndRelease);
            // The second shot aims and fires as the first; a press while it flies pauses.
            Do("run 0.1");
            Shoot();
            Assert.NotNull(Ball);
            Assert.False(Active("PausePanel"));
            Do("touch down PlayArea 540 400");
            Assert.True(Active("PausePanel"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void AGiftBoxInALevelGives20Gold()
        {
            Play();
            Shoot();
            // Two gift-box hits pay 20 gold once: the starting 200 becomes 220 in memory, in
            // PlayerPrefs and on the gold text, and the second hit finds no box left.
            Do("hit Game_giftbox", "hit Game_giftbox", "run 2");
            Assert.Equal(220, GM.GoldCount);
            Assert.Equal(220, PlayerPrefs.GetInt("GoldCount"));
            Assert.Equal("220", GM.txt_GoldText.text);
            Assert.Contains("error: nothing tagged 'Game_giftbox' to touch", Output);
        }

        [Fact]
        public void BothCoinsMakeTheLevelPerfect()
        {
            Play();
            Win("hit Coin", "hit Coin");
            // Status 2 for level 1 marks it perfect, and the win text is drawn from WinStr2.
            Assert.Equal(2, (int)Saved("lights_level_status")[0][0]);
            WinPanelController win = Get<WinPanelController>("WinPanel");
            Assert.Contains(win.WinText.text, win.WinStr2.Select(Text));
            // 10 gold for the win, then 100 for each new coin, paid before the buttons respond; a
            // replay pays the win alone.
            Assert.Equal(410, GM.GoldCount);
            Do("click btn_RestartBtn", "run 1.5");
            Win();
            // 420 is 410 plus 10 for the replayed win; the coins already taken pay nothing again.
            Assert.Equal(420, GM.GoldCount);
            Assert.Empty(Errors);
        }

        [Fact]
        public void AMagnetPullsTheCoinsNearTheBall()
        {
            Play();
            Shoot();
            GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
            // The ball is placed 100 below the first coin, so after the magnet only that coin
            // moves while the other stays put, and the eat-coin clip sits on the second audio
            // source.
            Ball.transform.position = coins[0].transform.position + new Vector3(0, -100, 0);
            Do("hit Magnet", "run 0.1");
            Assert.True(Ball.GetComponent<Magnet>().isMagnet);
            Assert.Same(TSSoundController.Instance.eatcoinClip, TSSoundController.Instance.secondAudioSource.clip);
            Assert.True(coins[0].GetComponent<CoinMoveController>().isCanMove);
            Assert.False(coins[1].GetComponent<CoinMoveController>().isCanMove);
            // A Collectable hit clears every collectable, and the gold text then reads 201, one
            // more than the starting 200.
            Do("hit Collectable", "run 1.5");
            Assert.Empty(GameObject.FindGameObjectsWithTag("Collectable"));
            Assert.Equal("201", GM.txt_GoldText.text);
            Assert.Empty(Errors);
        }

        [Theory]
        [InlineData("Block_sawtooth_collider")]
        [InlineData("FireEmitter")]
        [InlineData("Bullet_fire")]
        public void ADeathContactLosesTheLevel(string tag)
        {
            Play();
            Shoot();
            // Each death contact destroys the ball at once and asks the device to vibrate. One
            // second later the lose panel is up, and loseTime counts one loss.
            Do("hit " + tag);
            Assert.Null(Ball);
            Assert.True(Asked("device: vibrate"));
            Do("run 1");
            Assert.True(Active("LosePanel"));
            Assert.Equal(1, GameManager.loseTime);
            Assert.Empty(Errors);
        }

        [Fact]
        public void NoVibrationWhenItIsOff()
        {
            // With UseVibrate saved as 0, a loss still opens the lose panel but sends no vibrate
            // request.
            Seed(() => PlayerPrefs.SetInt("UseVibrate", 0));
            Play();
            Lose();
            Assert.True(Active("LosePanel"));
            Assert.False(Asked("device: vibrate"));
        }

        [Fact]
        public void TheGoalWinsTheLevel()
        {
            Play();
            Shoot();
            // The second EndPoint hit reports that the ball's collider is off, the one error this
            // test expects. The win panel is up 1.5 s later.
            Do("hit EndPoint", "hit EndPoint", "run 1.5");
            Assert.True(Active("WinPanel"));
            Assert.Equal(new[] { "error: the ball's collider is off" }, Errors);
        }

        // Won before the ads are made at 3 s, with the ad roll passing: the interstitial not made yet
        // counts as not loaded, and the win panel opens with its gold.
        [Fact]
        public void AWinBeforeTheAdsAreMadeOpensTheWinPanel()
        {
            Boot();
            Do("click btn_StartBtn", "run 0.6");
            Win();
            Assert.Contains("firebase: event InterstitialAdNOReadyEvent interstitial_success=Eligible", EngineHost.Asked);
            Assert.True(Active("WinPanel"));
            // 210 is the starting 200 plus 10 for the win: the payout still happens when no
            // interstitial exists yet.
            Assert.Equal(210, GM.GoldCount);
            Assert.Empty(Errors);
        }

        [Fact]
        public void AWinSavesTheProgressAndNextOpensTheNextLevel()
        {
            Play();
            Win();
            // lights_last_level holds the highest level opened, counted from 1: [2] after winning
            // level 1, [3] after level 2. The status stays a single outer entry.
            Assert.Equal("[2]", Saved("lights_last_level").ToString(Newtonsoft.Json.Formatting.None));
            Assert.Equal(2, (int)Saved("lights_level_stars")[0][0]);
            WinPanelController win = Get<WinPanelController>("WinPanel");
            Assert.Equal("1", win.Txt_cup.text);
            Assert.Contains(win.WinText.text, win.WinStr1.Select(Text));
            // The second Next click is ignored, as Output shows, so a double tap opens level 2
            // only once: currentLevel 1, label 02.
            Do("click btn_NextBtn", "click btn_NextBtn", "run 0.6");
            Assert.Contains("'btn_NextBtn' does not respond", Output);
            Assert.Equal(1, GM.currentLevel);
            Assert.False(Active("WinPanel"));
            Assert.Equal("02", GamePanelController.Instance.txt_currLevel.text);
            Win();
            Assert.Equal("[3]", Saved("lights_last_level").ToString(Newtonsoft.Json.Formatting.None));
            Assert.Single(Saved("lights_level_status"));
            Assert.Single(GM.s_aLevelStatus);
            Assert.Empty(Errors);
        }

        [Fact]
        public void LosingOffersRetryThenTheSecondButtonFromTheThirdLoss()
        {
            Play();
            Lose();
            LosePanelController lose = Get<LosePanelController>("LosePanel");
            Assert.Contains(lose.m_loseText.text, lose.loseStr1.Select(Text));
            // On the first loss only the first of showBtns is at full scale. On the second loss
            // the text comes from loseStr2 instead of loseStr1.
            Assert.Equal(Vector3.one, lose.showBtns[0].transform.localScale);
            Do("call LosePanel RestartBtnClick", "run 1");
            Assert.False(Active("LosePanel"));
            Lose();
            Assert.Contains(lose.m_loseText.text, lose.loseStr2.Select(Text));
            Do("call LosePanel RestartBtnClick", "run 1");
            Lose();
            Assert.Equal(3, GameManager.loseTime);
            // From the third loss the second button shows and the first is scaled to zero.
            Assert.Equal(Vector3.one, lose.showBtns[1].transform.localScale);
            Assert.Equal(Vector3.zero, lose.showBtns[0].transform.localScale);
            Do("call LosePanel RestartBtnClick", "run 1");
            // The restart after the third loss shows the guide hand, and 3 s later it is hidden
            // again.
            Assert.True(GamePanelController.Instance.obj_GuideHand.activeSelf);
            Do("run 3");
            Assert.False(GamePanelController.Instance.obj_GuideHand.activeSelf);
            Lose();
            Do("call LosePanel AskFriend");
            // AskFriend builds an Android Intent through the host.
            Assert.True(Asked("java: new android.content.Intent"));
            Do("call LosePanel BackLevelBtnClick", "run 1");
            Assert.True(Active("LevelSelectPanel"));
            Assert.False(Active("LosePanel"));
            // Going back to the level select resets loseTime to 0.
            Assert.Equal(0, GameManager.loseTime);
            Assert.Empty(Errors);
        }

        [Fact]
        public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
        {
            Play();
            Do("call GamePanel PauseClick");
            // Pausing sets timeScale to 0, and CloseBtnClick restores it to 1 within 0.2 s.
            Assert.Equal(0, Time.timeScale);
            Assert.True(Active("PausePanel"));
            Do("call PausePanel CloseBtnClick", "run 0.2");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Active("PausePanel"));

            Shoot();
            // A restart from pause removes the flying ball and turns touch back on.
            Do("call GamePanel PauseClick", "call PausePanel RestartGame", "run 1");
            Assert.True(GM.is_canTouch);
            Assert.Null(Ball);
            Assert.False(Active("PausePanel"));

            Do("call GamePanel PauseClick", "call PausePanel BackToLevel", "run 0.6");
            Assert.True(Active("LevelSelectPanel"));
            // BackToLevel leads to the level select, where PickLevel(1) reopens a running level so
            // that BackToMain can be tried from it.
            PickLevel(1);
            Do("call GamePanel PauseClick", "call PausePanel BackToMain", "run 0.6");
            Assert.True(Active("StartPanel"));
            Assert.False(Active("GamePanel"));
            Assert.False(Active("PausePanel"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void HideGameHidesTheGamePanel()
        {
            Play();
            Do("call TSUIController HideGame");
            Assert.False(Active("GamePanel"));
        }

        [Fact]
        public void AHintCostsItsPriceAndShowsTheAngle()
        {
            Play();
            // The hint costs 100 of the starting 200 gold and disables its button. Both sight
            // markers go to full scale, with the lower one 2.5° below HintRotation; a HintRotation
            // of 30 puts it at 27.5.
            Do("click btn_UseHint", "run 1");
            Assert.Equal(100, GM.GoldCount);
            Assert.False(GamePanelController.Instance.btn_UseHint.interactable);
            LevelInfoController level = LevelInfoController.instance;
            Assert.Equal(Vector3.one, level.obj_SightareaMin.transform.localScale);
            Assert.Equal(Vector3.one, level.obj_SightareaMax.transform.localScale);
            Assert.Equal(level.HintRotation - 2.5f, level.obj_SightareaMin.transform.localEulerAngles.z, 1);
            Assert.True(Asked("firebase: event UseHint"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void SkippingALevelCosts200Gold()
        {
            Play();
            Lose();
            // Skip asks for confirmation. Yes spends all 200 gold and moves to level 2 (index 1),
            // after which the level select marks level 1 as skipped and level 2 as current.
            Do("call LosePanel SkipBtnClick", "click yesBtn", "run 1.5");
            Assert.Equal(0, GM.GoldCount);
            Assert.Equal(1, GM.currentLevel);
            Assert.False(Active("LosePanel"));
            Assert.Equal("02", GamePanelController.Instance.txt_currLevel.text);
            Do("call GamePanel PauseClick", "call PausePanel BackToLevel", "run 0.6");
            Assert.True(Shows("LevelBtn (1)", LevelBtnController.PANEL_SKIP));
            Assert.True(Shows("LevelBtn (2)", LevelBtnController.PANEL_CURR));
            Assert.Empty(Errors);
        }

        [Fact]
        public void SkippingWithoutEnoughGoldSendsToTheShop()
        {
            // 150 gold is short of the 200 a skip costs. Nothing is spent, the level stays at
            // index 0, the tip shows the Uncoin text, and its OK button opens the shop.
            Seed(() => PlayerPrefs.SetInt("GoldCount", 150));
            Play();
            Lose();
            Do("call LosePanel SkipBtnClick", "click yesBtn", "run 1.5");
            Assert.Equal(150, GM.GoldCount);
            Assert.Equal(0, GM.currentLevel);
            Assert.Equal(Text("Uncoin"), Get<TipPanelController>("TipPanel").txt_TipText.text);
            Do("click btn_OK");
            Assert.True(Active("ShopPanel"));
        }

        [Fact]
        public void GuidesShowOnTheirLevelsAndFromPause()
        {
            Play();
            GuidePanelController guide = Get<GuidePanelController>("GuidePanel");
            // The first guide page shows on level 1, and level 2 opens without a guide. The guide
            // button in the pause panel shows it again from page 0.
            Assert.True(guide.pages[0].activeSelf);
            Do("call GuidePanel closeClick");
            Win();
            Do("click btn_NextBtn", "run 0.6");
            Assert.False(Active("GuidePanel"));
            Do("call GamePanel PauseClick", "call PausePanel GuideBtnClick");
            Assert.True(Active("GuidePanel"));
            Assert.True(guide.pages[0].activeSelf);
            Assert.Empty(Errors);
        }
    }
}
