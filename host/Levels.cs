// The level prefabs, registered under "levels/<name>": one plain layout, the same for every name but the last
// one's ball, a special level's. No level art or design is written: a shooter ball, an end point, two coins and
// one object for each contact the ball knows.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Builder;

namespace Host
{
    public static class Levels
    {
        // The level-select pages: the cumulative level count at the end of each page.
        public static readonly int[] PageLevels = { 20, 40 };
        /// <summary>
        /// The last cumulative count is the total: with { 20, 40 } that is 40.
        /// </summary>
        public static int Count { get { return PageLevels[PageLevels.Length - 1]; } }

        public static void Register()
        {
            // Names must hold at least Count entries, since names[Count - 1] marks the special
            // level; with 40 levels that is names[39].
            string[] names = Names();
            // Each factory captures its own loop variable, so each level is built under its own
            // name; any name equal to that last entry is built as special.
            foreach (string name in names) EngineHost.RegisterPrefab("levels/" + name, () => Build(name, name == names[Count - 1]));
        }

        // The names GameManager plays, as its OfficeLevelsName fills them.
        public static string[] Names()
        {
            // The GameManager exists only to run OfficeLevelsName and hand back levelsname1; it is
            // made through BuildAsset, not placed in the scene.
            GameManager names = EngineHost.BuildAsset(() => new GameObject("names")).AddComponent<GameManager>();
            names.OfficeLevelsName();
            return names.levelsname1;
        }

        // A prefab asset (not in the scene) made by the action.
        public static GameObject Asset(string name, Action<GameObject> make)
        {
            return EngineHost.BuildAsset(() =>
            {
                GameObject go = new GameObject(name);
                make(go);
                return go;
            });
        }

        /// <summary>
        /// Adds one collider of type T and sets whether it is a trigger or a solid collider.
        /// </summary>
        static T Collider<T>(GameObject go, bool trigger) where T : Collider2D
        {
            T c = go.AddComponent<T>();
            c.isTrigger = trigger;
            return c;
        }

        /// <summary>
        /// A tagged child with an Image and a box collider: the shape shared by every contact
        /// object in a level.
        /// </summary>
        static GameObject Contact(GameObject parent, string name, string tag, bool trigger)
        {
            GameObject go = Node(parent, name, tag);
            go.AddComponent<Image>();
            Collider<BoxCollider2D>(go, trigger);
            return go;
        }

        // The ball a shot sends flying.
        public static GameObject ShootBall()
        {
            return Ball((go, particles) =>
            {
                ShootBallController ball = Add<ShootBallController>(go);
                // One particle system serves as both the collision and the game-over effect.
                ball.ps_Collision = ball.ps_Gameover = particles;
                // The shot ball's magnet reaches 300.
                Add<Magnet>(go).magnetScope = 300;
            });
        }

        // The ball of a special level: in flight it waits for a slingshot drag, 5 s at most.
        static GameObject SlingBall()
        {
            return Ball((go, particles) =>
            {
                NewShootBallController ball = Add<NewShootBallController>(go);
                ball.ps_Collision = ball.ps_Gameover = particles;
                ball.aimObj.AddComponent<Image>();
            });
        }

        /// <summary>
        /// Each call makes a new Particles asset and a new ball asset, so no two balls share a
        /// particle system.
        /// </summary>
        static GameObject Ball(Action<GameObject, ParticleSystem> add)
        {
            ParticleSystem particles = Asset("Particles", go => go.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
            return Asset("ShootBall", go =>
            {
                // The ball carries a solid circle collider and a Rigidbody2D; Commands.Hit needs
                // that collider enabled and reads the body's velocity as its heading.
                go.tag = "PlayerTrigger";
                go.AddComponent<Image>();
                go.AddComponent<Rigidbody2D>();
                Collider<CircleCollider2D>(go, false);
                // The hook runs last, so the controller is added after the body and collider
                // exist.
                add(go, particles);
            });
        }

        /// <summary>
        /// Every call builds its own coin, end point and ball assets, so no two levels share them.
        /// </summary>
        static GameObject Build(string name, bool special)
        {
            // A coin counts as taken once its holder has no child left.
            GameObject coin = Asset("Coin", go =>
            {
                GameObject item = Node(go, "CoinItem", "Coin");
                item.AddComponent<Image>();
                Collider<CircleCollider2D>(item, true);
                item.AddComponent<CoinMoveController>();
            });
            GameObject endPoint = Asset("Endpoint", go =>
            {
                go.tag = "EndPoint";
                go.AddComponent<Image>();
                // The end point and the coin item use trigger colliders, detected by overlap
                // rather than bounced off.
                Collider<CircleCollider2D>(go, true);
                go.AddComponent<LookRotate>();
                go.AddComponent<Animation>();
                Node(go, "Endpoint_Particle").AddComponent<ParticleSystem>();
            });
            GameObject shootBall = special ? SlingBall() : ShootBall();

            GameObject root = Node(null, name, "Level");
            LevelInfoController info = root.AddComponent<LevelInfoController>();
            info.prefab_Coin = coin;
            info.prefab_EndPoint = endPoint;
            info.obj_EndPoint = Node(root, "EndPointPos");
            // The layout is one vertical line: shooter at y -600, coins at (-200, 300) and (200,
            // 300), end point at y 600, all local to the root.
            info.obj_EndPoint.transform.localPosition = new Vector3(0, 600, 0);
            info.obj_CoinsPos = new[] { Node(root, "CoinPos0"), Node(root, "CoinPos1") };
            info.obj_CoinsPos[0].transform.localPosition = new Vector3(-200, 300, 0);
            info.obj_CoinsPos[1].transform.localPosition = new Vector3(200, 300, 0);
            // At most 5 bounces; HintRotation is 10.
            info.i_MaxBounceCount = 5;
            info.HintRotation = 10;
            info.is_SpecialLevel = special;

            GameObject sight = Node(root, "Sight", "Sight");
            sight.AddComponent<Image>();
            sight.AddComponent<Animator>();
            info.sightObject = sight;
            info.obj_SightareaMin = Node(sight, "SightareaMin");
            info.obj_SightareaMax = Node(sight, "SightareaMax");

            GameObject blocks = Node(root, "BlockParent", "Block_parent");
            // The plain block is a solid contact; the saw block is a separate child of the same
            // parent with its own controller.
            Contact(blocks, "Block", "Block_reflect_collider", false);
            GameObject sawBlock = Node(blocks, "SawBlock", "Block_sawtooth");
            sawBlock.AddComponent<Image>();
            SawToothSharpController saw = Add<SawToothSharpController>(sawBlock);
            saw.m_normalArea.AddComponent<Image>();
            saw.m_normalArea.AddComponent<BoxCollider2D>();
            // The saw's normal area is 48 by 48, and its saw moves in 0.3 s.
            saw.m_normalWidth = saw.m_normalHeight = 48;
            saw.isShowSaw = true;
            saw.sawMoveTime = 0.3f;

            // The switches: one turns every saw in the level, one starts the mover it changes.
            GameObject reverse = Contact(root, "Switch", "Switch", true);
            Add<SwitchProperty>(reverse).str_SwitchName = "Switch_reverse";
            GameObject mover = Node(root, "Mover");
            ItweenFloat moving = mover.AddComponent<ItweenFloat>();
            // Left disabled, the tween stays still until something enables it; it then covers a
            // distance of 100 in 1 s.
            moving.enabled = false;
            moving.fDis = 100;
            moving.fDuringTime = 1;
            Fill(moving);
            // The mover is the only object listed as changing.
            info.obj_NeedChange = new[] { mover };
            GameObject switchMove = Contact(root, "SwitchMove", "Switch_type", true);
            Add<SwitchProperty>(switchMove).str_SwitchName = "Switch_move";
            // Both switches are listed; SwitchSecondBall below is a contact without a
            // SwitchProperty.
            info.obj_Switchs = new[] { reverse, switchMove };
            Contact(root, "SwitchSecondBall", "Switch_secondball", true);
            // This node is handed to SecondBallController as its position.
            GameObject secondBall = Node(root, "SecondBall", "SecondBall");

            // A block the player drags; its place is kept in slot 0 of GameManager.list_moveBlock_Vec.
            MoveBlockController moveBlock = Add<MoveBlockController>(Node(root, "MoveBlock"));
            moveBlock.BlockArea.AddComponent<Rigidbody2D>();
            // list_moveBlock gets the block's area, the part that carries the Rigidbody2D.
            info.list_moveBlock.Add(moveBlock.BlockArea);

            GameObject shooter = Node(root, "Ball", "BallController");
            shooter.transform.localPosition = new Vector3(0, -600, 0);
            shooter.AddComponent<Image>();
            shooter.AddComponent<LineRenderer>();
            Animator animator = shooter.AddComponent<Animator>();
            // The PrepareAnimation clip gets an event at 0.3 s that calls showMsg.
            ClipEvent(animator, "PrepareAnimation", 0.3f, "showMsg");
            shooter.AddComponent<AnimEvents>();
            BallController ballController = Add<BallController>(shooter);
            ballController.shootball = shootBall;
            ballController.laserSys.AddComponent<eageramoeba.Lasers.laser>();
            ballController.bHasMinus = true;
            // The aim arrow turns between -45 and 45.
            ballController.fArrowRotateRangeMin = -45;
            ballController.fArrowRotateRangeMax = 45;
            Node(shooter, "centerball").AddComponent<Image>();
            Add<SecondBallController>(shooter).obj_SecondBallPos = secondBall;

            // One object for each contact the ball knows.
            Contact(root, "GiftBox", "Game_giftbox", true);
            Contact(root, "MagnetPickup", "Magnet", true);
            Contact(root, "Saw", "Block_sawtooth_collider", false);
            Contact(root, "FireEmitter", "FireEmitter", false);
            Contact(root, "FireBullet", "Bullet_fire", true);
            // The collectable alone also gets a CollectableItem component.
            Contact(root, "Collectable", "Collectable", true).AddComponent<CollectableItem>();
            Fill(info);
            return root;
        }
    }
}
