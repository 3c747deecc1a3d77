/*
 * Drives the player's ball: a drag aims it and starts a countdown, release launches it, and
 * contacts decide hits, switches, death or a win. DragStart stops the ball, anchors centerObj at
 * the touch point and starts the timer that FixedUpdate drains. Draging turns centerObj and the
 * aim arrow away from the pull. DragEnd shrinks the aim, leaves a hole effect and, 0.1 seconds
 * later, pushes the ball along centerObj's up vector. Reaching the end point runs a chain of
 * iTween callbacks that ends in CheckForWin(true). A timeout, a saw or fire calls Die, which leads
 * to CheckForWin(false) one second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class NewShootBallController : MonoBehaviour
{
    public ParticleSystem ps_Collision;
    public ParticleSystem ps_Gameover;

    public TrailRenderer Trail;

    private Vector2 speed;
    private Vector2 tempVel;
    /// <summary>
    /// Speed the ball is reset to after it leaves a Logo collider.
    /// </summary>
    private float constantSpeed;
    private Rigidbody2D rigi;
    private GameObject obj_EndPoint;
    private bool canScale;
    private Color tempColor;

    public GameObject centerObj;
    public GameObject aimObj;

    public Image timerImage;

    private Vector3 touchPosition;
    private Vector3 startTouchPosition;

    /// <summary>
    /// True between DragStart and DragEnd; FixedUpdate advances the timer only while it is set.
    /// </summary>
    private bool countDown;

    public GameObject holeObject;
    private float currentTime;
    /// <summary>
    /// Seconds since the last whole-second tick; reset to 0 each time it reaches 1.
    /// </summary>
    private float totalTime;
    /// <summary>
    /// Countdown length in whole seconds; currentTime starts here and drops by one per tick.
    /// </summary>
    public float sumTime = 5f;

    // Use this for initialization
    void Start()
    {
        tempVel = this.GetComponent<Rigidbody2D>().velocity;
        speed.x = this.GetComponent<Rigidbody2D>().velocity.x / tempVel.normalized.x;
        speed.y = this.GetComponent<Rigidbody2D>().velocity.y / tempVel.normalized.y;
        constantSpeed = 75;
        rigi = this.GetComponent<Rigidbody2D>();
        tempColor=GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
        GetComponent<Image>().color = tempColor;
        aimObj.GetComponent<Image >().color = tempColor;
        // Tints the trail's first material through its _TintColor property, and fades the trail
        // from the ball colour to white.
        Trail.materials[0].SetColor("_TintColor", tempColor);
        Trail.startColor = tempColor;
        Trail.endColor = Color.white;
        obj_EndPoint = GameObject.FindGameObjectWithTag("EndPoint");
        canScale = true;

        aimObj.transform.localScale = Vector3.zero;
        timerImage.transform.localScale = Vector3.zero;
        currentTime = sumTime;
        countDown = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
       
        if (countDown)//此处会浪费性能
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this accumulates
            // physics time.
            totalTime += Time.deltaTime;
            // The fill drains smoothly between ticks: with sumTime 5, currentTime 4 and 0.5
            // seconds into the tick, (4 − 0.5) / 5 = 0.7.
            timerImage.fillAmount = (currentTime - totalTime) / sumTime;
            if (totalTime >= 1) {
                totalTime = 0;
                currentTime -= 1;
                //倒计时时长
                if (currentTime >= 0)
                {
                    // With sumTime 5, the timer turns red once currentTime is 1, since 1 / 5 =
                    // 0.2; at 0 the ball dies.
                    if (currentTime / sumTime  <=0.25 )
                    {
                        timerImage.color = Color.red;
                    }

                    if (currentTime == 0)
                    {
                        Die();
                    }

                }
            }
        }


        
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("EndPoint"))
        {
            GameManager.Instance.isShowWin = true;
            // Sets the end point's LookRotate.other to null. It then stops the ball and disables
            // its collider, so nothing else is hit while iTween moves the ball onto the end point
            // over 0.2 seconds.
            other.gameObject.GetComponent<LookRotate>().other = null;
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            this.GetComponent<CircleCollider2D>().enabled = false;
            iTween.MoveTo(this.gameObject, other.transform.position, 0.2f);
            // The coroutine waits the same 0.2 seconds before fading the ball.
            StartCoroutine(ballFadeAwayAnimation(other.gameObject));
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);
            GameManager.Instance.is_canTouch = true;
        }

        if (other.tag.Equals("Switch"))
        {
            SwitchProperty m_SwitchProperty = other.GetComponent<SwitchProperty>();
            GamePanelController.Instance.DoActionSwitch(m_SwitchProperty.str_SwitchName);
            GameObject levelObject= GameObject.FindGameObjectWithTag("Level");
            LevelInfoController obj_LevelInfo = levelObject.GetComponent<LevelInfoController>();
            int I_switchCount = obj_LevelInfo.obj_Switchs.Length;
            //開關機制在這
            if (I_switchCount > 1)
            {
                m_SwitchProperty = obj_LevelInfo.obj_Switchs[1].GetComponent<SwitchProperty>();
                m_SwitchProperty.DoCloseAnimation();
            }
            else if (I_switchCount > 0)
            {
                m_SwitchProperty = obj_LevelInfo.obj_Switchs[0].GetComponent<SwitchProperty>();
                m_SwitchProperty.DoOpenAnimation();
            }

        }
        if (other.tag.Equals("Switch_type"))
        {
            //開關機制在這
            GameObject levelObject = GameObject.FindGameObjectWithTag("Level");
            LevelInfoController obj_LevelInfo = levelObject.GetComponent<LevelInfoController>();
            SwitchProperty m_SwitchProperty = other.GetComponent<SwitchProperty>();
            // Same as the Switch branch, except that the action also receives the level's
            // controller.
            GamePanelController.Instance.DoActionSwitchWithController(m_SwitchProperty.str_SwitchName, obj_LevelInfo);
            int I_switchCount = obj_LevelInfo.obj_Switchs.Length;
            if (I_switchCount > 1)
            {
                m_SwitchProperty = obj_LevelInfo.obj_Switchs[1].GetComponent<SwitchProperty>();
                m_SwitchProperty.DoCloseAnimation();
            }
            else if (I_switchCount > 0)
            {
                m_SwitchProperty = obj_LevelInfo.obj_Switchs[0].GetComponent<SwitchProperty>();
                m_SwitchProperty.DoOpenAnimation();
            }
        }

        if (other.tag.Equals("Bullet_fire"))
        {
            Die();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        //汰換法則
        if (!other.collider.tag.Equals("EndPoint")
            && !other.collider.tag.Equals("Block_sawtooth_collider")
            && !other.collider.tag.Equals("Block_sawtooth_collider_levelbtn"))
        {
            // Every other collision counts as a hit. On the game panel it calls SubCountDownNum
            // and plays the hit sound; on the main panel it plays the pickup sound unless the
            // surface is tagged Reflect.
            if(TSUIController.Instance.gamePanel.activeInHierarchy)
            { GamePanelController.Instance.SubCountDownNum();
                TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.HIT);
            }

            if (TSUIController.Instance.mainPanel.activeInHierarchy && !other.collider.tag.Equals("Reflect")) {
                TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.PICKUP);
            }

            // The burst is spawned under the ball's parent and placed at the ball's local
            // position, so it appears at the contact point.
            ParticleSystem tempPs = Instantiate(ps_Collision, this.transform.parent);
            tempPs.startColor= GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
            tempPs.transform.localPosition = this.transform.localPosition;
            tempPs.transform.parent = this.transform.parent;
        }

        // FireEmitter is not excluded above, so hitting it also spawns collision particles before
        // Die runs.
        if (other.collider.tag.Equals("Block_sawtooth_collider")||other.collider.tag.Equals("FireEmitter"))
        {
            Die();
        }

    }

    private void Die()
    {
        GameManager.Instance.isShowWin = true;
        this.GetComponent<Rigidbody2D>().velocity =  Vector2.zero;
        //播放动画
        ParticleSystem tempPs = Instantiate(ps_Gameover, this.transform.parent);
        tempPs.startColor= GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
        tempPs.transform.localPosition = this.transform.localPosition;
        // Deactivating hides the ball and stops its physics and FixedUpdate countdown; the object
        // itself is destroyed in DoGameOver.
        this.gameObject.SetActive(false);
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_OVER);
        iTween.ShakePosition(GameObject.FindGameObjectWithTag("Block_parent"), new Vector3(1.0f, 1.0f, 0), 0.4f);
        GameManager.Instance.is_canTouch = true;
        if (GameManager.Instance.bUseVibrate == 1)
        {
            NorvaZoUtils.Instance.PlayVibrate(false);
        }
        // DoGameOver is called by name, so renaming it would break this call without a compile
        // error.
        Invoke("DoGameOver", 1f);
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.collider.tag.Equals("Logo"))
        {
            // Rescales the exit velocity to constantSpeed while keeping its direction: (30, 40)
            // becomes (45, 60), whose length is 75.
            tempVel = this.GetComponent<Rigidbody2D>().velocity;
            Vector2 temp = tempVel.normalized;
            temp.x = temp.x * constantSpeed;
            temp.y = temp.y * constantSpeed;
            this.GetComponent<Rigidbody2D>().velocity = temp;
        }
    }

    private void DoGameOver()
    {
		GameManager.Instance.CheckForWin (false);
        Destroy(this.gameObject);
    }

    IEnumerator ballFadeAwayAnimation(GameObject endPoint)
    {
        yield return new WaitForSeconds(0.2f);

        Hashtable args = new Hashtable();
        args.Add("alpha", 0);
        args.Add("amount", 0);
        args.Add("includechildren", true);
        args.Add("time", 0.5f);
        args.Add("easeType", iTween.EaseType.easeInOutExpo);
        // iTween calls AnimationEnd by name on oncompletetarget and passes oncompleteparams, so
        // the end point is carried on to AnimationEnd and then to AnimationMoveEnd.
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", endPoint.gameObject);
        args.Add("oncompletetarget", this.gameObject);
        iTween.FadeTo(this.gameObject, args);
        // The end point's animation plays during the fade and is stopped in AnimationMoveEnd.
        endPoint.GetComponent<Animation>().Play();

        // 在這裡關掉Block
        LevelInfoController.instance.hideBlockParent();

    }

    public void AnimationEnd(GameObject obj)
    {
        Hashtable args = new Hashtable();
        args.Add("islocal", true);
        // Local target of the end point's final move; the win is reported only after the end point
        // arrives there.
        args.Add("position", new Vector3(0, 1347f, 1f));
        args.Add("time", 0.2f);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("oncomplete", "AnimationMoveEnd");
        args.Add("oncompleteparams", obj);
        args.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(obj, args);
    }
    public void AnimationMoveEnd(GameObject obj)
    {
        obj.GetComponent<Animation>().Stop();
        GameManager.Instance.CheckForWin(true);
    }

    public void DragStart()
    {
        // Resets the aim and timer to zero scale before the timer pops back in, so each drag
        // starts with a hidden arrow and a full timer.
        aimObj.transform.localScale = Vector3.zero;
        timerImage.transform.localScale = Vector3.zero;

        countDown = true;
        currentTime = sumTime;
        totalTime = 0;
        timerImage.color =  Color.white;
        timerImage.fillAmount = 1;
        iTween.ScaleTo(timerImage.gameObject, iTween.Hash("local", true, "scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
        timerImage.color = tempColor;
        aimObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        centerObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // The ball stays at rest while aiming, so ShootBall's force launches it from a standstill.
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        startTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        centerObj.transform.position = new Vector3(startTouchPosition.x, startTouchPosition.y,0);
        centerObj.transform.localPosition  =new Vector3(centerObj.transform.localPosition.x, centerObj.transform.localPosition.y, 0);
    }
    public void Draging()
    {
        iTween.ScaleTo(aimObj, iTween.Hash("local", true, "scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));

        touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Points away from the pull: starting at (0, 0) and dragging to (0, −2) gives an up vector
        // of (0, 2), so the ball flies upward.
        Vector3 _tempSide = startTouchPosition - touchPosition;
        centerObj.transform.up =new Vector3(_tempSide.x,_tempSide.y,0) ;
        aimObj.transform.localRotation = centerObj.transform.localRotation;
    }
    public void DragEnd()
    {
       
        //載入地洞
        iTween.Stop(aimObj);
        iTween.Stop(timerImage.gameObject);
        iTween.ScaleTo(timerImage.gameObject, iTween.Hash("local", true, "scale", new Vector3(0, 0, 0), "time", 0.1f, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(aimObj, iTween.Hash("local", true, "scale", new Vector3(0, 0, 0), "time", 0.1f, "easetype", iTween.EaseType.easeInBack));
        #region	 建立地洞
		GameObject tempHole = Instantiate(holeObject, this.transform.parent);
        tempHole.transform.localPosition = this.transform.localPosition;
        tempHole.transform.parent = this.transform.parent;
        // GetComponentsInChildren includes the root, so the hole object itself is recoloured and
        // animated out if it has a GUIAnim.
        Transform[] holeTransforms = tempHole.GetComponentsInChildren<Transform>();
        foreach (Transform obj in holeTransforms)      //hole相關動畫
        {
            if (obj.GetComponent<GUIAnim>())
            {
                obj.GetComponent<Image>().color = tempColor;
                obj.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
            }
        }
        ParticleSystem tempPs = Instantiate(ps_Collision, this.transform.parent);
        tempPs.startColor= GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);
        tempPs.transform.localPosition = this.transform.localPosition;
        tempPs.transform.parent = this.transform.parent;
        #endregion
        countDown = false;
        // The delay matches the 0.1-second shrink of the aim and timer.
        Invoke("ShootBall", 0.1f);
    }

    private void ShootBall()
    {
        // up is a unit vector, so the force is 5000 no matter how far the player dragged.
        this.GetComponent<Rigidbody2D>().AddForce(centerObj.transform.up * 5000);
    }
}
