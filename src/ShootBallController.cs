/*
 * Drives the fired ball: it colours itself and its trail from the current theme, records its
 * position on each physics step and reacts to trigger and collision tags. When it reaches the end
 * point, it stops, tweens onto the end point and fades out. The end point then plays its
 * animation, and a chain of iTween callbacks (AnimationEnd, then AnimationMoveEnd) reports a win.
 * Fire, saw and fire-emitter hits spawn a burst, hide the ball, shake the blocks and schedule
 * DoGameOver one second later to report a loss. Other tags toggle switches, hand off to a second
 * ball, collect a gift box, or start the chosen level from the level menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShootBallController : MonoBehaviour {
    public ParticleSystem ps_Collision;
    public ParticleSystem ps_Gameover;
    public GameObject camMain;

    public TrailRenderer Trail;

    /// <summary>
    /// Positions from the two most recent FixedUpdate steps; their difference gives the travel
    /// direction used when handing off to the second ball.
    /// </summary>
    private Vector3 lastVec;
    private Vector3 currVec;
    private Vector3 temDir;
    private Vector2 speed;
    private Vector2 tempVel;
    /// <summary>
    /// Speed the ball is reset to after leaving a Logo collider; set to 75 in Start.
    /// </summary>
    private float constantSpeed;
    private Rigidbody2D rigi;
    private GameObject obj_EndPoint;
    private float disEndPoint;
    private bool canScale;
    private Vector2 recordCurrVec;
    Color tempColor;
    // Use this for initialization
    void Start() {
        currVec = transform.localPosition;
        lastVec = Vector3.zero;
        tempVel = GetComponent<Rigidbody2D>().velocity;
        speed.x = GetComponent<Rigidbody2D>().velocity.x / tempVel.normalized.x;
        speed.y = GetComponent<Rigidbody2D>().velocity.y / tempVel.normalized.y;
        constantSpeed = 75.0f;
        rigi = GetComponent<Rigidbody2D>();

        // Theme colour for the ball, also used as the trail tint. The same theme key colours every
        // particle burst spawned below.
        tempColor = GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
        GetComponent<Image>().color = tempColor;
        Trail.materials[0].SetColor("_TintColor", tempColor);
        Trail.startColor = tempColor;
        // The trail fades from the theme colour at its head to white at its tail.
        Trail.endColor = Color.white;

        obj_EndPoint = GameObject.FindGameObjectWithTag("EndPoint");
        canScale = true;
        recordCurrVec = Vector2.zero;

    }

    // Update is called once per frame
    void Update() {

    }

    /* 在Physics中使用Fixupdate  */
    void FixedUpdate() {
        // Shifting before reading the new position keeps lastVec one physics step behind currVec.
        lastVec = currVec;
        currVec = transform.localPosition;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag.Equals("EndPoint")) {
            GameManager.Instance.isShowWin = true;
            other.gameObject.GetComponent<LookRotate>().other = null;
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Disabling the collider stops further trigger and collision callbacks while the ball
            // is tweened onto the end point over 0.2 seconds.
            GetComponent<CircleCollider2D>().enabled = false;
            iTween.MoveTo(this.gameObject, other.transform.position, 0.2f);
            // The fade begins after the 0.2 second move; the win is reported only at the end of
            // the callback chain.
            StartCoroutine(ballFadeAwayAnimation(other.gameObject));
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);
            //播完动画后呼出GameOVer Panel
            GameManager.Instance.is_canTouch = true;
        }

        if (other.tag.Equals("Switch_reverse")) {
        }

        if (other.tag.Equals("Switch")) {//开关
            // GamePanelController applies the named switch action, then the level's switches
            // animate: with two or more, the second closes; with exactly one, the first opens.
            SwitchProperty switchProperty = other.GetComponent<SwitchProperty>();
            GamePanelController.Instance.DoActionSwitch(switchProperty.str_SwitchName);
            GameObject obj = GameObject.FindGameObjectWithTag("Level");
            LevelInfoController levelController = obj.GetComponent<LevelInfoController>();
            int swichescount = levelController.obj_Switchs.Length;
            if (swichescount > 1) {
                switchProperty = levelController.obj_Switchs[1].GetComponent<SwitchProperty>();
                switchProperty.DoCloseAnimation();
            } else if (swichescount > 0) {
                switchProperty = levelController.obj_Switchs[0].GetComponent<SwitchProperty>();
                switchProperty.DoOpenAnimation();
            }
        }

        if (other.tag.Equals("Switch_type"))// 开关
        {
            // Same as the Switch branch, except the level controller is passed along to the action
            // call.
            GameObject obj = GameObject.FindGameObjectWithTag("Level");
            LevelInfoController levelController = obj.GetComponent<LevelInfoController>();
            SwitchProperty switchProperty = other.GetComponent<SwitchProperty>();
            GamePanelController.Instance.DoActionSwitchWithController(switchProperty.str_SwitchName, levelController);

            int swichescount = levelController.obj_Switchs.Length;
            if (swichescount > 1) {
                switchProperty = levelController.obj_Switchs[1].GetComponent<SwitchProperty>();
                switchProperty.DoCloseAnimation();
            } else if (swichescount > 0) {
                switchProperty = levelController.obj_Switchs[0].GetComponent<SwitchProperty>();
                switchProperty.DoOpenAnimation();
            }
        }

        if (other.tag.Equals("Bullet_fire")) {
            GameManager.Instance.isShowWin = true;
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // The game-over burst is parented to the ball's parent so it stays visible after the
            // ball is deactivated.
            ParticleSystem obj = Instantiate(ps_Gameover, transform.parent);
            obj.startColor = GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
            obj.transform.localPosition = transform.localPosition;
            this.gameObject.SetActive(false);
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_OVER);
            iTween.ShakePosition(GameObject.FindGameObjectWithTag("Block_parent"), new Vector3(1, 1, 0), 0.4f);
            GameManager.Instance.is_canTouch = true;
            //播完动画后呼出GameOVer Panel
            if (GameManager.Instance.bUseVibrate == 1) {
                NorvaZoUtils.Instance.PlayVibrate(false);
            }
            Invoke("DoGameOver", 1.0f);

        }


        //二发子弹 消除
        if (other.tag.Equals("Switch_secondball")) {
            Destroy(other.gameObject);
            // The direction of the last physics step becomes the second ball's up vector, so it
            // continues along this ball's path; positions (0,0) then (3,4) point it along (3,4).
            temDir = currVec - lastVec;
            GameObject obj = GameObject.FindGameObjectWithTag("SecondBall");
            obj.transform.up = temDir;
            GamePanelController.Instance.InitSecondBallData();
            // This ball is removed once the second ball takes over.
            Destroy(this.gameObject);
        }

        //过关礼盒 消除
        if (other.tag.Equals("Game_giftbox")) {

            Destroy(other.gameObject);
            Debug.Log("fenrovan debug Game_giftbox doaction");
            // A gift box pickup removes the box and adds 20 gold.
            GameManager.Instance.AddGoldCount(20);
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        // End points and saw colliders get no bounce effect here; every other collider counts as a
        // bounce.
        if (other.collider.tag.Equals("EndPoint") || other.collider.tag.Equals("Block_sawtooth_collider") || other.collider.tag.Equals("Block_sawtooth_collider_levelbtn")) {
        } else {
            if (TSUIController.Instance.gamePanel.activeInHierarchy) {
                // In the game panel each bounce lowers the countdown and plays the hit sound; on
                // the main menu any collider not tagged Reflect plays a pickup sound instead.
                GamePanelController.Instance.SubCountDownNum();
                TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.HIT);
            }
            if (TSUIController.Instance.mainPanel.activeInHierarchy) {
                if (!other.collider.tag.Equals("Reflect")) {
                    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.PICKUP);
                }
            }
            // Collision burst at the ball's local position, coloured by the ball theme.
            ParticleSystem obj = Instantiate(ps_Collision, transform.parent);
            obj.startColor = GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
            obj.transform.localPosition = transform.localPosition;
            obj.transform.parent = transform.parent;
        }
        // Saw and fire-emitter collisions end the run the same way as a Bullet_fire trigger.
        if (other.collider.tag.Equals("Block_sawtooth_collider") || other.collider.tag.Equals("FireEmitter")) {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GameManager.Instance.isShowWin = true;
            ParticleSystem obj = Instantiate(ps_Gameover, transform.parent);
            obj.startColor = GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
            obj.transform.localPosition = transform.localPosition;
            this.gameObject.SetActive(false);
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_OVER);
            iTween.ShakePosition(GameObject.FindGameObjectWithTag("Block_parent"), new Vector3(1, 1, 0), 0.4f);
            GameManager.Instance.is_canTouch = true;
            //播完动画后呼出GameOVer Panel
            if (GameManager.Instance.bUseVibrate == 1) {
                NorvaZoUtils.Instance.PlayVibrate(false);
            }
            Invoke("DoGameOver", 1.0f);
        }
        // On the level menu, hitting a level button hides the ball, highlights that button's
        // grandparent and shakes it. The game starts 0.45 seconds later, just after the 0.4 second
        // shake ends.
        if (other.collider.tag.Equals("theme_color_1_levelbtn")) {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.LEVELBTN_HIT);
            this.gameObject.SetActive(false);
            //方块碰撞背景后无法显示光效。修改代码显示光效
            LevelPanelController.Instance.DisplayBeatenLevelHalo(other.transform.parent.transform.parent);
            iTween.ShakePosition(other.transform.parent.gameObject, new Vector3(0.99f, 0.99f, 0), 0.4f);
            Invoke("StartGame", 0.45f);
        }
        if (other.collider.tag.Equals("EasterEgg")) {

        }
        if (other.collider.tag.Equals("BtnCollider")) {
            // Button colliders only get a short scale shake.
            iTween.ShakeScale(other.transform.parent.gameObject, new Vector3(0.05f, 0.05f, 0), 0.1f);
        }
    }

    void StartGame() {
        LevelPanelController.Instance.StartGotoGameCoroutine();
    }

    void OnCollisionExit2D(Collision2D other) {
        #region Moving with constant speed
        // Leaving a Logo collider resets the speed to constantSpeed and keeps the direction: a
        // velocity of (30,40) has direction (0.6,0.8) and becomes (45,60).
        if (other.collider.tag.Equals("Logo")) {
            tempVel = GetComponent<Rigidbody2D>().velocity;
            Vector2 temspeed = tempVel.normalized;//屏幕宽度为1080
            temspeed.x *= constantSpeed;
            temspeed.y *= constantSpeed;
            GetComponent<Rigidbody2D>().velocity = temspeed;
        }
        #endregion
    }

    void DoGameOver() {
        // Reports a loss, then removes the ball.
        GameManager.Instance.CheckForWin(false);
        Destroy(this.gameObject);
    }

    IEnumerator ballFadeAwayAnimation(GameObject endPoint) {
        yield return new WaitForSeconds(0.2f);
        // Fades the ball and its children to transparent over 0.5 seconds; when that ends, iTween
        // calls AnimationEnd on this object with the end point as its argument.
        Hashtable args = new Hashtable();
        args.Add("alpha", 0);
        args.Add("amount", 0);
        args.Add("includechildren", true);
        args.Add("time", 0.5f);
        args.Add("easeType", iTween.EaseType.easeInOutExpo);
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", endPoint.gameObject);
        args.Add("oncompletetarget", gameObject);
        iTween.FadeTo(gameObject, args);
        endPoint.GetComponent<Animation>().Play();
        //隐藏关卡中掉落的未消去方块
        LevelInfoController.instance.hideBlockParent();

    }

    public void AnimationEnd(GameObject obj) {
        Hashtable args = new Hashtable();
        args.Add("islocal", true);
        // Moves the end point in local space to a fixed position over 0.2 seconds, then
        // AnimationMoveEnd runs on this object.
        args.Add("position", new Vector3(0, 1347, 1));
        args.Add("time", 0.2f);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("oncomplete", "AnimationMoveEnd");
        args.Add("oncompleteparams", obj);
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(obj, args);

    }

    public void AnimationMoveEnd(GameObject obj) {
        // Stops the end point's animation and only then reports the win, closing the chain started
        // in OnTriggerEnter2D.
        obj.GetComponent<Animation>().Stop();
        GameManager.Instance.CheckForWin(true);
    }
}
