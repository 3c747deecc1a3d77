// The panels of main2d's canvas, each the object that holds its controller, with the inspector data the
// controllers read (array sizes they index, text keys, the end actions of their GUIAnims and clips).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    public partial class Panels
    {
        /// <summary>
        /// One field per panel object; giftBox, timeLimit, translate, ads and task are plain nodes
        /// without a controller.
        /// </summary>
        public GameObject start, game, levelSelect, win, lose, pause, tip, confirm, shop, skin, setting, language,
            sound, music, rate, share, credits, dailyReward, newComer, giftBox, timeLimit, rewardGuide, optionProp,
            guide, tool, debugColor, translate, ads, task;

        /// <summary>
        /// Every panel is created before any is wired, because wiring steps read panels other than
        /// their own.
        /// </summary>
        public Panels(GameObject canvas)
        {
            // Only the start panel stays active; Panel hides all the others.
            start = Panel<StartPanelController>(canvas, "StartPanel", true);
            game = Panel<GamePanelController>(canvas, "GamePanel");
            levelSelect = Panel<LevelPanelController>(canvas, "LevelSelectPanel");
            win = Panel<WinPanelController>(canvas, "WinPanel");
            lose = Panel<LosePanelController>(canvas, "LosePanel");
            pause = Panel<PausePanelController>(canvas, "PausePanel");
            shop = Panel<ShopPanelController>(canvas, "ShopPanel");
            skin = Panel<SkinPanelController>(canvas, "SkinPanel");
            setting = Panel<SettingPanelController>(canvas, "SettingPanel");
            language = Panel<LanguagePanelController>(canvas, "LanguagePanel");
            sound = Panel<SoundPanelController>(canvas, "SoundPanel");
            music = Panel<MusicPanelController>(canvas, "MusicPanel");
            rate = Panel<RatePanelController>(canvas, "RatePanel");
            share = Panel<SharePanelController>(canvas, "SharePanel");
            credits = Panel<CreditsPanelController>(canvas, "CreditsPanel");
            dailyReward = Panel<DailyRewardPanelController>(canvas, "DailyRewardPanel");
            newComer = Panel<NewComerBoxController>(canvas, "NewComerPanel");
            giftBox = Node(canvas, "GiftBoxPanel", null, false);
            timeLimit = Node(canvas, "TimeLimitPanel", null, false);
            rewardGuide = Panel<RewardGuideController>(canvas, "RewardGuidePanel");
            optionProp = Panel<OptionPropPanelController>(canvas, "OptionPropPanel");
            guide = Panel<GuidePanelController>(canvas, "GuidePanel");
            tool = Panel<ToolPanelController>(canvas, "ToolPanel");
            debugColor = Panel<DebugColorController>(canvas, "DebugColorPanel");
            translate = Node(canvas, "TranslatePanel", null, false);
            ads = Node(canvas, "AdsPanel", null, false);
            task = Node(canvas, "TaskPanel", null, false);
            // Tip and confirm are the last panels created.
            tip = Panel<TipPanelController>(canvas, "TipPanel");
            confirm = Panel<TSConfirmPanel>(canvas, "ConfirmPanel");
            // Each wiring step fills its controller's fields, which it reaches through
            // GetComponent on the panel.
            WireStart(start.GetComponent<StartPanelController>());
            WireGame(game.GetComponent<GamePanelController>());
            WireLevelSelect(levelSelect.GetComponent<LevelPanelController>());
            WireWin(win.GetComponent<WinPanelController>());
            WireLose(lose.GetComponent<LosePanelController>());
            WirePause(pause.GetComponent<PausePanelController>());
            TipPanelController tipPanel = tip.GetComponent<TipPanelController>();
            // The tip panel's move-out end calls MoveOutEnd; the confirm panel does the same on
            // its black backdrop.
            tipPanel.img_TipPanel.onMoveOutEnd.AddListener(tipPanel.MoveOutEnd);
            TSConfirmPanel confirmPanel = confirm.GetComponent<TSConfirmPanel>();
            confirmPanel.blackBg.onMoveOutEnd.AddListener(confirmPanel.MoveOutEnd);
            WireMenus();
        }

        void WireStart(StartPanelController c)
        {
            // The menu gets its own shot-ball prefab, separate from any level's.
            c.GiftBtn.gameObject.AddComponent<Animation>();
            c.shootball = Levels.ShootBall();
            c.btn_StartBtn.onClick.AddListener(c.GotoMode);
            c.GiftBtn.onClick.AddListener(c.ShowGiftBox);
            // The menu's sound button passes its own image.
            Button soundBtn = Widget<Button>(start, "SoundBtn");
            // The image is read at click time, through the captured soundBtn.
            soundBtn.onClick.AddListener(() => c.SoundToggleClick(soundBtn.image));
        }

        void WireGame(GamePanelController c)
        {
            c.SpecialHint.AddComponent<Animation>();
            c.obj_Flash.AddComponent<Rotating>();
            c.btn_UseHint.onClick.AddListener(c.DoHintAction);
            c.Btn_Watchvideo.onClick.AddListener(c.WatchFreeVideo);
            // The sale sprites' asset names, which the hint countdown compares.
            c.HintImage75.name = "item_btnhint_75";
            c.HintImage50.name = "item_btnhint_50";
            c.HintImage25.name = "item_btnhint_25";
            // The hint button shows the full-price sprite until a sale changes it.
            c.btn_UseHint.image.sprite = c.HintImage100;
            // SliderMove is a child of the game panel; its PreciseShotController slides between 0
            // and 300.
            GameObject slider = Node(game, "SliderMove");
            PreciseShotController shot = Add<PreciseShotController>(slider);
            shot.SlideArea.AddComponent<Rigidbody2D>();
            shot.minPos = 0;
            shot.maxPos = 300;
            AreaController area = Add<AreaController>(Node(game, "PlayArea"));
            // AreaController gets both the slider node and its controller.
            area.Slider_Move = slider;
            area.slider = shot;
        }

        void WireLevelSelect(LevelPanelController c)
        {
            levelSelect.AddComponent<FingerEvent>();
            c.Sight.AddComponent<Animator>();
            c.Ball.AddComponent<Image>();
            c.obj_ShootBall = Levels.ShootBall();
            c.ArchieveButton.onClick.AddListener(c.LeaderBoardBtnClick);
            c.obj_Halo = Levels.Asset("Halo", go => Add<GUIAnim>(Node(go, "Light")).gameObject.AddComponent<Image>());
            // One page for each PageLevels entry, each page as large as the step between entries:
            // with { 20, 40 } page 1 gets 20 buttons for levels 0 to 19 and page 2 gets 40 - 20 =
            // 20 for levels 20 to 39.
            c.obj_Level_Pages = new GameObject[Levels.PageLevels.Length];
            // level runs across all pages and advances with i, so at the start of each page it
            // equals the previous page's cumulative total.
            int level = 0;
            for (int page = 0; page < c.obj_Level_Pages.Length; page++)
            {
                GameObject pageObject = Node(c.obj_Level_Pages_Parent, "Page" + (page + 1));
                c.obj_Level_Pages[page] = pageObject;
                LevelPageProperty property = Add<LevelPageProperty>(pageObject);
                property.obj_Levels = new GameObject[Levels.PageLevels[page] - level];
                for (int i = 0; i < property.obj_Levels.Length; i++, level++)
                {
                    Button button = Widget<Button>(pageObject, "LevelBtn");
                    button.tag = "LevelBtn";
                    LevelBtnController levelButton = Add<LevelBtnController>(button.gameObject);
                    // Six state nodes a button; the one at PANEL_CURR turns with RotatingOffset.
                    levelButton.obj_Panels = Nodes(button.gameObject, "State", 6);
                    levelButton.obj_Panels[LevelBtnController.PANEL_CURR].AddComponent<RotatingOffset>();
                    // A collider child tagged theme_color_1_levelbtn sits under each button's saw.
                    Node(levelButton.saw, "Collider", "theme_color_1_levelbtn").AddComponent<BoxCollider2D>();
                    button.onClick.AddListener(levelButton.LevelBtnClick);
                    property.obj_Levels[i] = button.gameObject;
                }
            }
            // ArrayLevels runs only once every page and button exists.
            c.ArrayLevels();
        }

        void WireWin(WinPanelController c)
        {
            // Three text keys for each message: win, perfect, and below lose and lose-again.
            c.WinStr1 = new[] { "Win1", "Win2", "Win3" };
            c.WinStr2 = new[] { "Perfect1", "Perfect2", "Perfect3" };
            // Two of each coin animation and two GetCoin nodes; three pass icons and two level
            // types follow.
            c.m_Coin = Widgets<GUIAnim>(win, "Coin", 2);
            c.m_CoinChild = Widgets<GUIAnim>(win, "CoinChild", 2);
            c.getCoin = Nodes(win, "GetCoin", 2);
            c.PassIcon = Nodes(win, "PassIcon", 3);
            c.obj_LevelType = Nodes(win, "LevelType", 2);
            c.Img_gold_cup.gameObject.AddComponent<GUIAnim>();
            c.Txt_cup.gameObject.AddComponent<GUIAnim>();
            // The backdrop's move-in end calls BlackBgMoveInEnd.
            c.m_BlackBg.onMoveInEnd.AddListener(c.BlackBgMoveInEnd);
            c.btn_NextBtn.onClick.AddListener(c.NextBtnClick);
            c.btn_RestartBtn.onClick.AddListener(c.RestartBtnClick);
            c.btn_BackBtn.onClick.AddListener(c.BackBtnClick);
            c.btn_ShareBtn.onClick.AddListener(c.ShowShare);
            NativeAdView(new[] { c.txt_headline, c.txt_content, c.txt_ctoa }, new[] { c.img_adsIcon, c.img_adsContent, c.img_adchoice });
            // The panel's clip, played on enable: the buttons off, the pass icon, the cheer's gold, then the
            // buttons on once the gold of two new coins is paid (0.4 + 0.5 + 0.6 + 1.5 a coin = 4.5 s).
            Animation clip = win.AddComponent<Animation>();
            clip.playAutomatically = true;
            // Each event is added with an empty clip name.
            ClipEvent(clip, "", 0f, "DisableBtns");
            ClipEvent(clip, "", 0.3f, "showPassIcon");
            ClipEvent(clip, "", 0.4f, "showSimpleGrabPassBlur");
            ClipEvent(clip, "", 4.5f, "EnableBtns");

            // On the panel itself: the video reward sends GainReward to the win panel.
            MarqueeController marquee = Add<MarqueeController>(win);
            marquee.marquee_back_small.AddComponent<Animation>();
            marquee.btn_Spin.onClick.AddListener(marquee.LotteryBtnClick);
            marquee.ScrollKuang.gameObject.AddComponent<Animation>();
            // Eight target positions and eight marquee items.
            marquee.objs_TargetPos = Nodes(marquee.gameObject, "TargetPos", 8);
            marquee.objs_MarqueeItems = Nodes(marquee.gameObject, "MarqueeItem", 8);
            foreach (GameObject item in marquee.objs_MarqueeItems)
            {
                MarqueeItem cell = Add<MarqueeItem>(item);
                cell.obj_cellImage.AddComponent<Image>();
                // Each item gets four sprites of each kind, named like coin0 to coin3, and two
                // text colours.
                cell.marqueeCoin = Sprites("coin", 4);
                cell.marqueeDiamond = Sprites("diamond", 4);
                cell.marqueeDiscount = Sprites("discount", 4);
                cell.marqueeDiscountList = Sprites("discountList", 4);
                cell.TextColor = new List<Color> { Color.yellow, Color.cyan };
            }
        }

        void WireLose(LosePanelController c)
        {
            c.loseStr1 = new[] { "Lose1", "Lose2", "Lose3" };
            c.loseStr2 = new[] { "LoseAgain1", "LoseAgain2", "LoseAgain3" };
            // The lose panel has two ShowBtn nodes.
            c.showBtns = Nodes(lose, "ShowBtn", 2);
            NativeAdView(new[] { c.txt_headline, c.txt_content, c.txt_ctoa }, new[] { c.img_adsIcon, c.img_adsContent, c.img_adchoice });
        }

        void WirePause(PausePanelController c)
        {
            c.img_BlackBg.gameObject.AddComponent<GUIAnim>();
            // Neither pause GUIAnim gets an end listener, unlike the shop and setting groups.
            c.obj_PauseGroup.AddComponent<GUIAnim>();
            c.SoundImage = Widgets<Image>(pause, "SoundImage", 2);
            c.VirateImage = Widgets<Image>(pause, "VirateImage", 2);
            c.ToggleBtn = Widgets<Toggle>(pause, "Toggle", 2);
            c.Btn_Watchvideo.onClick.AddListener(c.WatchVideoBtnClick);
        }

        // The native ad's view: the texts and pictures the ad fills.
        static void NativeAdView(GameObject[] texts, GameObject[] pictures)
        {
            // The ad's text slots get a Text each and its picture slots a RawImage.
            foreach (GameObject text in texts) text.AddComponent<Text>();
            foreach (GameObject picture in pictures) picture.AddComponent<RawImage>();
        }

        static Sprite[] Sprites(string name, int count)
        {
            Sprite[] list = new Sprite[count];
            // Sprites("coin", 4) gives coin0, coin1, coin2 and coin3: empty sprites with only a
            // name.
            for (int i = 0; i < count; i++) list[i] = new Sprite { name = name + i };
            return list;
        }

        /// <summary>
        /// The controller is added while the node is still active; only afterwards is the panel
        /// hidden, unless active is true.
        /// </summary>
        static GameObject Panel<T>(GameObject canvas, string name, bool active = false) where T : Component
        {
            GameObject panel = Node(canvas, name);
            Add<T>(panel);
            if (!active) panel.SetActive(false);
            return panel;
        }

        /// <summary>
        /// Hands every panel object to TSUIController; some field names differ, as start goes to
        /// mainPanel and dailyReward to dailyGiftPanel.
        /// </summary>
        public void Wire(TSUIController ui)
        {
            ui.mainPanel = start;
            ui.gamePanel = game;
            ui.levelSelectPanel = levelSelect;
            ui.winPanel = win;
            ui.losePanel = lose;
            ui.pausePanel = pause;
            ui.tipPanel = tip;
            ui.confirmPanel = confirm;
            ui.shopPanel = shop;
            ui.skinPanel = skin;
            ui.settingPanel = setting;
            ui.languagePanel = language;
            ui.soundPanel = sound;
            ui.musicPanel = music;
            ui.ratePanel = rate;
            ui.sharePanel = share;
            ui.creditsPanel = credits;
            ui.dailyGiftPanel = dailyReward;
            ui.NewComerPanel = newComer;
            ui.giftBoxPanel = giftBox;
            ui.TimeLimitPanel = timeLimit;
            ui.rewardGuidePanel = rewardGuide;
            ui.optionPropPanel = optionProp;
            ui.guidePanel = guide;
            ui.toolPanel = tool;
            ui.debugColorPanel = debugColor;
            ui.translatePanel = translate;
            ui.adsPanel = ads;
            ui.taskPanel = task;
        }
    }
}
