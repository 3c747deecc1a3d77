// The scenes the engine loads: the loading scene and "main2d", built as their inspector data would build them.
// Only what the game's code reads is made; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    /// <summary>
    /// Builders for the two scenes the host registers. Each runs inside EngineHost.LoadScene while
    /// its loading flag is set, so AddComponent wakes nothing, and every field assigned below is in
    /// place before the first Awake.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Name under which the loading scene is registered, so other code can load it through this
        /// constant.
        /// </summary>
        public const string Loading = "start";

        /// <summary>
        /// Must run before either scene is loaded: LoadScene on a name with no builder only logs an
        /// error and leaves the current objects in place.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene(Loading, BuildLoading);
            EngineHost.RegisterScene("main2d", BuildMain);
            Levels.Register();
        }

        static void BuildLoading()
        {
            GameObject canvas = Node(null, "Canvas");
            canvas.AddComponent<Canvas>();
            StartSceneController start = Add<StartSceneController>(Node(canvas, "StartScene"));
            start.progressText = Widget<Text>(Node(canvas, "LoadingPanel"), "ProgressText");
        }

        /// <summary>
        /// After this returns, the built objects are woken in the order the engine registered them,
        /// so the service objects made first get Awake ahead of GameManager and TSUIController.
        /// </summary>
        static void BuildMain()
        {
            GameObject camera = Node(null, "Main Camera", "MainCamera");
            camera.AddComponent<Camera>();
            Node(null, "EventSystem").AddComponent<EventSystem>();

            // Services and data, found by FindObjectOfType.
            Add<GameDataController>(Node(null, "GameDataController"));
            Add<LocalizationService>(Node(null, "LocalizationService"));
            Add<FunctionSwitchController>(Node(null, "FunctionSwitchController"));
            Add<Transitioner>(Node(null, "Transitioner"));
            Add<GUIAnimSystem>(Node(null, "GUIAnimSystem"));
            Add<TSSoundController>(Node(null, "TSSoundController"));
            Add<ADSController>(Node(null, "ADSController"));
            Add<TSAppEventTrackerController>(Node(null, "TSAppEventTrackerController"));
            Add<TSNotification>(Node(null, "TSNotification"));

            // The canvas and its panels.
            GameObject canvasObject = Node(null, "Canvas");
            Canvas canvas = canvasObject.AddComponent<Canvas>();
            canvasObject.AddComponent<CanvasScaler>();
            Panels panels = new Panels(canvasObject);

            GameObject gm = Node(null, "GameManager");
            GameManager manager = gm.AddComponent<GameManager>();
            manager.mainCanvas = canvas;
            manager.bIsDebug = true;
            // Under the play area, so a press on a level's BlockArea reaches the AreaController.
            manager.levelParent = Node(panels.game.transform.Find("PlayArea").gameObject, "LevelParent");
            manager.list_moveBlock_Vec.Add(Vector3.zero);
            manager.designLevel = new[] { Levels.Count };
            manager.Chapter1_PageLevels = Levels.PageLevels;
            manager.OfficeLevelsName();
            manager.arrow = Node(panels.game, "Arrow");
            manager.dottedLine = Node(panels.game, "DottedLine");
            manager.pathInArrow = Nodes(manager.arrow, "PathArrow", 3);
            manager.GemPopupPoint = Node(canvasObject, "GemPopupPoint");
            manager.obj_GoldGroup = Node(canvasObject, "GoldGroup");
            manager.txt_GoldText = Widget<Text>(manager.obj_GoldGroup, "GoldText");
            Fill(manager);

            // Made after the GameManager and the panels, so Wire and the gold group refer to
            // objects that already exist; ui.obj_GoldGroup is the very object the manager holds,
            // not a second copy.
            TSUIController ui = Node(null, "TSUIController").AddComponent<TSUIController>();
            panels.Wire(ui);
            ui.canvas_MainUICanvas = canvas;
            ui.obj_GoldGroup = manager.obj_GoldGroup;
            Fill(ui);

            GameObject effects = Node(canvasObject, "CollectingEffect");
            CollectingEffectController collecting = Add<CollectingEffectController>(effects);
            // The displayer hangs under the manager's gold group and is given the manager's
            // txt_GoldText as its _itemDisplay, so the collecting effect and GameManager share one
            // Text.
            collecting._itemDisplayer = Add<ItemDisplayer>(Node(manager.obj_GoldGroup, "GoldDisplayer"));
            collecting._itemDisplayer._itemDisplay = manager.txt_GoldText;
            collecting._itemPrefab = Levels.Asset("Gem", go => go.AddComponent<Image>());
        }
    }
}
