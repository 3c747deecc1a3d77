// The inspector data of the menu, shop, settings and reward panels of main2d.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    public partial class Panels
    {
        /// <summary>
        /// Runs last in the constructor, after every panel field is set, since it reads many of
        /// them.
        /// </summary>
        void WireMenus()
        {
            WireShop(shop.GetComponent<ShopPanelController>());
            WireSkin(skin.GetComponent<SkinPanelController>());

            // The local shadows the field: this.setting is the panel object, setting its
            // controller; language, sound, music, rate and newComer below follow the same pattern.
            SettingPanelController setting = this.setting.GetComponent<SettingPanelController>();
            setting.img_BlackBg.gameObject.AddComponent<GUIAnim>();
            // Only the group's out-move closes the panel; the backdrop's GUIAnim has no listener.
            setting.obj_SettingGroup.AddComponent<GUIAnim>().onMoveOutEnd.AddListener(setting.ClosePanel);
            // Three toggles, and two images each for NotiImage, SoundImage and VirateImage.
            setting.ToggleBtn = Widgets<Toggle>(this.setting, "Toggle", 3);
            setting.NotiImage = Widgets<Image>(this.setting, "NotiImage", 2);
            setting.SoundImage = Widgets<Image>(this.setting, "SoundImage", 2);
            setting.VirateImage = Widgets<Image>(this.setting, "VirateImage", 2);

            LanguagePanelController language = this.language.GetComponent<LanguagePanelController>();
            language.languages = new[] { "English", "Chinese", "ChineseTraditional", "Japan", "Korea" };
            // The button count follows languages.Length, so adding a language also adds its
            // button.
            language.LanguageBtn = Widgets<Button>(language.m_LanguageGroup.gameObject, "LanguageBtn", language.languages.Length);
            language.m_LanguageGroup.onMoveOutEnd.AddListener(language.ClosePanel);

            SoundPanelController sound = this.sound.GetComponent<SoundPanelController>();
            // Sound and music lists both take m_type 1 and a row prefab made by CellAsset.
            sound.m_type = 1;
            sound.itemObject = CellAsset<SoundCell>("SoundCell");
            MusicPanelController music = this.music.GetComponent<MusicPanelController>();
            music.m_type = 1;
            music.itemObject = CellAsset<MusicCell>("MusicCell");

            RatePanelController rate = this.rate.GetComponent<RatePanelController>();
            rate.btnStarGroup = Widgets<Button>(this.rate, "StarBtn", 5);
            rate.imgStarGroup = Widgets<Image>(this.rate, "StarImage", 5);
            for (int i = 0; i < rate.btnStarGroup.Length; i++)
            {
                // stars is copied on each pass; a lambda capturing i would read it after the loop,
                // and every star button would pass 6.
                int stars = i + 1;
                rate.btnStarGroup[i].onClick.AddListener(() => rate.StarBtnClick(stars));
            }
            rate.btnRate.onClick.AddListener(rate.RateBtnClick);

            share.GetComponent<SharePanelController>().img_bg.sprite = new Sprite { name = "share_bg" };

            credits.GetComponent<CreditsPanelController>().CreditsObject = Levels.Asset("Credits", go => Add<Credits>(go));

            // The colour list is read from the input field's text child.
            DebugColorController debug = debugColor.GetComponent<DebugColorController>();
            // One Text serves as both the input field's text component and txt_ColorsMore.
            debug.txt_ColorsMore = debug.txt_Input.textComponent = Widget<Text>(debug.txt_Input.gameObject, "Text");

            DailyRewardPanelController daily = dailyReward.GetComponent<DailyRewardPanelController>();
            // Three of each: finish marks, choice frames, gifts and both rows of text.
            daily.FinishObject = Nodes(dailyReward, "Finish", 3);
            daily.chooseKuang = Nodes(dailyReward, "ChooseKuang", 3);
            daily.giftObject = Nodes(dailyReward, "Gift", 3);
            daily.text1 = Widgets<Text>(dailyReward, "Text1_", 3);
            daily.text2 = Widgets<Text>(dailyReward, "Text2_", 3);
            daily.ChooseBtn.onClick.AddListener(daily.getRewardClick);

            RewardGuideController guideReward = rewardGuide.GetComponent<RewardGuideController>();
            // The double-reward button passes 2.
            guideReward.btnGetDouble.onClick.AddListener(() => guideReward.GetGiftClick(2));

            NewComerBoxController newComer = this.newComer.GetComponent<NewComerBoxController>();
            newComer.m_PanelGroup.onMoveOutEnd.AddListener(newComer.ClosePanel);

            OptionPropPanelController prop = optionProp.GetComponent<OptionPropPanelController>();
            prop.img_BlackBg.gameObject.AddComponent<GUIAnim>();
            prop.obj_ContentGroup.AddComponent<GUIAnim>().onMoveOutEnd.AddListener(prop.ClosePanel);
            prop.Btn_Watchvideo.onClick.AddListener(prop.WatchVideoBtnClick);

            guide.GetComponent<GuidePanelController>().pages = Nodes(guide, "Guide", 3);

            // The light theme's buy button asks first; the gift box and time-limit panels have only a close button.
            Widget<Button>(tool, "BuyBtn").onClick.AddListener(() => TSUIController.Instance.ShowConfirm(14));
            // These two panels have no controller, so their close buttons go through
            // TSUIController.Instance, which must exist when they are clicked.
            Widget<Button>(giftBox, "CloseBtn").onClick.AddListener(() => TSUIController.Instance.HideGiftBox());
            Widget<Button>(timeLimit, "CloseBtn").onClick.AddListener(() => TSUIController.Instance.HideTimeLimit());
        }

        void WireShop(ShopPanelController c)
        {
            c.img_BlackBg.gameObject.AddComponent<GUIAnim>();
            // The group's out-move is the last to end: it closes the panel.
            c.obj_ShopGroup.AddComponent<GUIAnim>().onMoveOutEnd.AddListener(c.ClosePanel);
            // The free-coin button plays a video through WatchVideoBtnClick.
            c.btn_FreeCoin.onClick.AddListener(c.WatchVideoBtnClick);
            // Parts painted by theme tag (TSUIController.UpdateThemeDisplay): the backdrop and the free-coin count.
            c.img_BlackBg.tag = "theme_color_0";
            c.txt_FreeTimes.tag = "theme_color_3";
            // Tabs: 0 coins (with the sale offers), 1 theme, 2 sights, 3 balls. Cell counts are the sizes GameManager.Awake
            // gives list_sight (2) and list_ball (12); list_skin (2) below.
            c.typeBtn = Widgets<Button>(c.obj_ShopGroup, "TypeBtn", 4);
            c.shopType = Nodes(c.obj_ShopGroup, "ShopType", 4);
            // The sale panel sits inside tab 0.
            c.script_SalePanelController = Add<SalePanelController>(Node(c.shopType[0], "SalePanel"));

            ShootPanelController sights = Add<ShootPanelController>(Node(c.shopType[2], "ShootPanel"));
            sights.obj_ShooterCells = Nodes(sights.Content, "ShootCell", 2);
            // Each cell's type is its index: 0 and 1 for sights, 0 to 11 for balls below.
            for (int i = 0; i < sights.obj_ShooterCells.Length; i++) Add<ShootCell>(sights.obj_ShooterCells[i]).type = i;

            BallPanelController balls = Add<BallPanelController>(Node(c.shopType[3], "BallPanel"));
            balls.obj_BallCells = Nodes(balls.Content, "BallCell", 12);
            for (int i = 0; i < balls.obj_BallCells.Length; i++) Add<BallShareCell>(balls.obj_BallCells[i]).type = i;
        }

        void WireSkin(SkinPanelController c)
        {
            // ThemePanelController goes on the same panel object as SkinPanelController.
            Add<ThemePanelController>(skin);
            c.m_type = 1;
            c.itemObject = CellAsset<SkinCell>("SkinCell");
            c.obj_SkinCells = new GameObject[2];
            // Each node is stored in the array before Cell adds its Text child and SkinCell;
            // cellType is the index, 0 or 1.
            for (int i = 0; i < c.obj_SkinCells.Length; i++)
                Cell<SkinCell>(c.obj_SkinCells[i] = Node(c.Content, "SkinCell" + i)).cellType = i;
        }

        // A list row: the cells colour their child "Text" (transform.Find).
        static T Cell<T>(GameObject go) where T : Component
        {
            // The Text child is made first, so the cell component is added to an object that
            // already has it.
            Widget<Text>(go, "Text");
            return Add<T>(go);
        }

        static GameObject CellAsset<T>(string name) where T : Component
        {
            // The row prefab is an asset, kept out of the scene.
            return Levels.Asset(name, go => Cell<T>(go));
        }
    }
}
