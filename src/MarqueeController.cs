/*
 * Runs a reward marquee of eight cards. It fills an eight-slot reward pool, shuffles it, and takes
 * the first slot holding DISCOUNT_CURR as the winning slot. ShowMarquee builds the pool, has each
 * MarqueeItem show its reward and scales the cards in, then a tween callback moves them onto
 * objs_TargetPos where they flip face up. GainReward applies the hint-price discount, after which
 * GetRewardLotteryClick and the MoveScrollKuang coroutine run the ScrollKuang frame round the ring
 * and stop it on goalIndex. A chain of Invoke delays and iTween oncomplete callbacks (ShowKuang,
 * GetAnimation, GetAnimation2, CardAnim, RewardBg) enlarges the winning card, and CloseRewardBg
 * and RecoverObj put it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarqueeController : MonoBehaviour
{
    /// <summary>
    /// objs_MarqueeItems[i] is paired by index with objs_TargetPos[i] and rewardArr[i], so
    /// objs_TargetPos must be at least as long and there may be at most eight cards.
    /// </summary>
    public GameObject[] objs_MarqueeItems;
    public GameObject[] objs_TargetPos;
    public Button btn_Spin;
    public Text txt_Lucky;
    public Button btn_WLAN;
    /// <summary>
    /// The highlight frame stepped from target to target during the spin; its Animation is played
    /// when it stops and stopped again in RefreshView.
    /// </summary>
    public Image ScrollKuang;
    public GameObject getRewardBg;
    public GameObject Img_holo;
    public GameObject marquee_back_small;
    /// <summary>
    /// These hold the same values as the RewardItem members of the same names.
    /// </summary>
    const int yongjiuzhekou = 0;
    const int dayzhekou = 1;
    const int daibi = 2;
    const int jinbi = 3;
    const int hourzhekou = 4;
    const int quarterzhekou = 5;
    //永久折扣、24小时折扣、钻石、代币、1小时折扣、15分钟折扣 的ID号
    public static int DISCOUNT_CURR = 100; //永久折扣
    /// <summary>
    /// Reward IDs are grouped by hundreds: 10x discount, 20x SECOND_COIN, 30x COIN, 40x
    /// DISCOUNT_LIMIT. Each group must stay contiguous and ascending because CreateRewardPool draws
    /// with Random.Range(first, last + 1). GainReward switches on the literal values while
    /// MarqueeItem.InitObjData compares against these fields, so renumbering has to change both.
    /// </summary>
    public static int DISCOUNT_NEXTSTAGE = 101; //下一关卡折扣
    public static int SECOND_COIN_MAX = 200; //钻石1000
    public static int SECOND_COIN_MIN = 201; //钻石100
    public static int SECOND_COIN_MIN_DOUBLE = 202; //钻石200
    public static int SECOND_COIN_MIN_TRIPLE = 203; //钻石500
    public static int COIN_MAX = 300;//代币1000
    public static int COIN_MIN = 301;//代币100
    public static int COIN_MIN_DOUBLE = 302; //代币200
    public static int COIN_MIN_TRIPLE = 303; //代币500
    public static int DISCOUNT_LIMIT_DAY = 400; //折扣24小时
    public static int DISCOUNT_LIMIT_HOUR = 401; //折扣1小时
    public static int DISCOUNT_LIMIT_QUARTER = 402; //折扣15分钟

    enum RewardItem
    {
        yongjiuzhekou = 0, dayzhekou = 1, daibi = 2, jinbi = 3, hourzhekou = 4, quarterzhekou = 5, end = 6
    }
    /// <summary>
    /// Placeholder kinds written into rewardArr before CreateRewardPool replaces each with a
    /// concrete ID; Random.Range(0, 4) draws among them, so they must stay 0 to 3.
    /// </summary>
    const int TYPE_DISCOUNT = 0;//x%off
    const int TYPE_SECOND_COIN = 1;
    const int TYPE_COIN = 2;
    const int TYPE_DISCOUNT_LIMIT = 3;//xx小时xx%off

    int[] RewardItemArr = new int[] { (int)RewardItem.yongjiuzhekou, (int)RewardItem.dayzhekou, (int)RewardItem.daibi, (int)RewardItem.jinbi}; 
    /// <summary>
    /// discountArr[0] is the value whose first slot after shuffling becomes goalIndex.
    /// </summary>
    int[] discountArr = new int[] { DISCOUNT_CURR, DISCOUNT_NEXTSTAGE };
    int[] secondCoinArr = new int[] { SECOND_COIN_MAX, SECOND_COIN_MIN, SECOND_COIN_MIN_DOUBLE, SECOND_COIN_MIN_TRIPLE };
    int[] coinArr = new int[] { COIN_MAX, COIN_MIN, COIN_MIN_DOUBLE, COIN_MIN_TRIPLE };
    int[] discountLimitArr = new int[] { DISCOUNT_LIMIT_DAY, DISCOUNT_LIMIT_HOUR, DISCOUNT_LIMIT_QUARTER };

    /// <summary>
    /// Slot index, shared by rewardArr, objs_MarqueeItems and objs_TargetPos, of the card the spin
    /// stops on; set in CreateRewardPool and read by every later step through RecoverObj.
    /// </summary>
    int goalIndex = 0;

    /// <summary>
    /// Ordered target indices the frame visits in MoveScrollKuang, rebuilt on each
    /// GetRewardLotteryClick.
    /// </summary>
    private List<int> rollLocation = new List<int>();
    private static MarqueeController s_instance;

    /// <summary>
    /// Finds the scene's MarqueeController on first access and caches it; FindObjectOfType gives
    /// null when none exists, so the lookup is retried on later calls.
    /// </summary>
    public static MarqueeController Instance {
        get {
            if (s_instance == null) {
                s_instance = FindObjectOfType<MarqueeController>();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Returns the panel to its hidden state: cards, both buttons, the halo and the reward
    /// background go to zero scale, the spin button is re-enabled, and each card is recentred with
    /// its back face showing.
    /// </summary>
    public void RefreshView() {
        getRewardBg.transform.localScale = Vector3.zero;
        Img_holo.transform.localScale = Vector3.zero;
        btn_Spin.transform.localScale = Vector3.zero;
        btn_WLAN.transform.localScale = Vector3.zero;
        btn_Spin.interactable = true;
        // Disabling the iTween component stops the ping-pong pulse PlayMovePos requested; the
        // check covers a button that has no tween yet.
        if (btn_Spin.gameObject.GetComponent<iTween>()) {
            btn_Spin.gameObject.GetComponent<iTween>().enabled = false;
        }
        marquee_back_small.GetComponent<Animation>().Play();
        ScrollKuang.GetComponent<Animation>().Stop();
        for (int i = 0; i < objs_MarqueeItems.Length; i++)
        {
            objs_MarqueeItems[i].transform.localScale = Vector3.zero;
            objs_MarqueeItems[i].GetComponent<MarqueeItem>().RefreshPos();
        }
    }
    /// <summary>
    /// bIsOpenWLAN chooses which button appears first. With no connection, CheckInternet is also
    /// polled every 2 seconds starting at once, so the spin button appears once a connection shows
    /// up. The pool has to be built before InitCards reads it.
    /// </summary>
    public void ShowMarquee(bool bIsOpenWLAN) {
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            InvokeRepeating("CheckInternet", 0, 2);
            isWLANOpen(bIsOpenWLAN);
        }
        else {
            isWLANOpen(bIsOpenWLAN);
        }
        CreateRewardPool();
        InitCards();
        ShowAnim();
    }

    /// <summary>
    /// Shows one of the two buttons: the other goes to zero scale and the chosen one grows to full
    /// size in 0.4 s. Both branches call PlayMovePos when the grow ends, so the cards deal out
    /// either way.
    /// </summary>
    public void isWLANOpen(bool isOpen)
    {
        if (isOpen)
        {
            btn_WLAN.transform.localScale = Vector3.zero;
            iTween.ScaleTo(btn_Spin.gameObject, iTween.Hash(new object[] { "local", true, "scale", new Vector3(1f, 1f, 1f), "time", 0.4f, "easetype", iTween.EaseType.linear, "oncomplete", "PlayMovePos", "oncompletetarget", this.gameObject }));
        }
        else {
            btn_Spin.transform.localScale = Vector3.zero;
            iTween.ScaleTo(btn_WLAN.gameObject, iTween.Hash(new object[] { "local", true, "scale", new Vector3(1f, 1f, 1f), "time", 0.4f, "easetype", iTween.EaseType.linear, "oncomplete", "PlayMovePos", "oncompletetarget", this.gameObject }));
        }
    }

    /// <summary>
    /// Called through InvokeRepeating; on carrier or LAN reachability it stops the polling and
    /// switches to the spin button, which runs PlayMovePos once more.
    /// </summary>
    void CheckInternet() {
        Debug.Log("xzz  =====  CheckInternet");
        if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            CancelInvoke("CheckInternet");
            isWLANOpen(true);
        }
    }

    void Start()
    {
    }
    void Update()
    {
    }
    void OnEnable()
    {
    }

    /// <summary>
    /// SendMessage calls a method named GainReward on the components of the win panel's GameObject.
    /// </summary>
    public void TestBtnClick() {
        TSUIController.Instance.winPanel.SendMessage("GainReward");
    }

    /// <summary>
    /// Grows every card from zero to full size in 0.4 s while they are still stacked where
    /// InitObjData centred them.
    /// </summary>
    void ShowAnim() {
        for (int i = 0; i < objs_MarqueeItems.Length; i++) {
            iTween.ScaleTo(objs_MarqueeItems[i], iTween.Hash(new object[] { "local", true, "scale", new Vector3(1f, 1f, 1f), "time", 0.4f, "easetype", iTween.EaseType.linear }));
        }
    }

    /// <summary>
    /// Hands card i the ID in rewardArr[i], so the card count must not exceed rewardArr's eight
    /// slots.
    /// </summary>
    void InitCards()
    {
        for (int i = 0; i < objs_MarqueeItems.Length; i++) {
            objs_MarqueeItems[i].GetComponent<MarqueeItem>().InitObjData(rewardArr[i]);
        }
    }

    /// <summary>
    /// Runs as the oncomplete of the button grow in isWLANOpen. It requests a 1 s ping-pong pulse
    /// down to 0.8 scale on the spin button and sends card i to objs_TargetPos[i] after a delay of
    /// 0.1 * i s, so the cards leave one after another, the eighth 0.7 s after the first.
    /// </summary>
    void PlayMovePos() {
        iTween.ScaleTo(btn_Spin.gameObject, iTween.Hash(new object[] { "local", true, "scale", new Vector3(0.8f, 0.8f,0), "time", 1f, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong }));
        for (int i = 0; i < objs_MarqueeItems.Length; i++)
        {
            objs_MarqueeItems[i].GetComponent<MarqueeItem>().MoveToPos(objs_TargetPos[i], i*0.1f);
        }
    }

    /// <summary>
    /// Pass one fixes slots 0 and 1 to TYPE_DISCOUNT and slots 2 to 4 to one of each other kind,
    /// and draws slots 5 to 7 at random, so every kind appears at least once. Pass two turns each
    /// kind into an ID, then the pool is shuffled.
    /// </summary>
    void CreateRewardPool() {
        for (int i = 0; i < length; i++)
        {
            if (i == 0 || i ==1)
            {
                rewardArr[i] = TYPE_DISCOUNT;
            }else if (i ==2)
            {
                rewardArr[i] = TYPE_SECOND_COIN;
            }
            else if (i == 3)
            {
                rewardArr[i] = TYPE_COIN;
            }
            else if (i == 4)
            {
                rewardArr[i] = TYPE_DISCOUNT_LIMIT;
            }
            else {
                rewardArr[i] = UnityEngine.Random.Range(0, 4);
            }
        }
        // The first TYPE_DISCOUNT becomes DISCOUNT_CURR, the second DISCOUNT_NEXTSTAGE, and any
        // further one DISCOUNT_CURR again. Example: draws 0, 2, 0 in slots 5 to 7 give slot 0 =
        // 100, slot 1 = 101, slots 5 and 7 = 100, and slot 6 a COIN ID from 300 to 303.
        int discountYongIndex = 0;
        for (int i = 0; i < rewardArr.Length; i++)
        {
            if (rewardArr[i] == TYPE_DISCOUNT)
            {
                if (discountYongIndex == 0)
                {
                    rewardArr[i] = discountArr[0];
                    discountYongIndex++;
                }
                else if (discountYongIndex == 1)
                {
                    rewardArr[i] = discountArr[1];
                    discountYongIndex++;
                }
                else {
                    rewardArr[i] = discountArr[0];
                }
            }
            else if (rewardArr[i] == TYPE_SECOND_COIN)
            {
                // Random.Range with int bounds excludes the upper one, hence the + 1: this picks
                // 200 to 203.
                rewardArr[i] = UnityEngine.Random.Range(secondCoinArr[0], secondCoinArr[secondCoinArr.Length - 1] + 1);
            }
            else if (rewardArr[i] == TYPE_COIN)
            {
                rewardArr[i] = UnityEngine.Random.Range(coinArr[0], coinArr[coinArr.Length - 1] + 1);
            }
            else if (rewardArr[i] == TYPE_DISCOUNT_LIMIT)
            {
                rewardArr[i] = UnityEngine.Random.Range(discountLimitArr[0], discountLimitArr[discountLimitArr.Length - 1] + 1);
            }
        }

        // Slot 0 always holds DISCOUNT_CURR before the shuffle, so the search below always finds
        // one and goalIndex is set to the first DISCOUNT_CURR slot after shuffling.
        GetDisorderInts(rewardArr);
        for (int i = 0; i < length; i++)
        {
            if (rewardArr[i] == discountArr[0])
            {
                goalIndex = i;
                break;
            }
        }

        // Logs the goal index, then the pool laid out as a ring: 0, 1, 2 across, 7 and 3 at the
        // sides, 6, 5, 4 beneath.
        Debug.Log("======================" + goalIndex + "================================");
        Debug.Log("==============================================================");
        Debug.Log( string.Empty + rewardArr[0] + "---" + rewardArr[1] + "---" + rewardArr[2]);
        Debug.Log(string.Empty + rewardArr[7] + "-------" + rewardArr[3]);
        Debug.Log(string.Empty + rewardArr[6] + "---" + rewardArr[5] + "---" + rewardArr[4]);

    }

    /// <summary>
    /// Editor context-menu check that repeats CreateRewardPool's steps on a local array and logs
    /// the result the same way, leaving rewardArr and goalIndex untouched.
    /// </summary>
    [ContextMenu("TestResult")]
    void TestResult() {
        int length = 8;
        int[] testArr = new int[length];
        for (int i = 0; i < length; i++)
        {
            if (i == 0 || i == 1)
            {
                testArr[i] = TYPE_DISCOUNT;
            }
            else if (i == 2)
            {
                testArr[i] = TYPE_SECOND_COIN;
            }
            else if (i == 3)
            {
                testArr[i] = TYPE_COIN;
            }
            else if (i == 4)
            {
                testArr[i] = TYPE_DISCOUNT_LIMIT;
            }
            else
            {
                testArr[i] = UnityEngine.Random.Range(0, 4);
            }
        }
        int discountYongIndex = 0;
        for (int i = 0; i < testArr.Length; i++)
        {
            if (testArr[i] == TYPE_DISCOUNT)
            {
                if (discountYongIndex == 0)
                {
                    testArr[i] = discountArr[0];
                    discountYongIndex++;
                }
                else if (discountYongIndex == 1)
                {
                    testArr[i] = discountArr[1];
                    discountYongIndex++;
                }
                else
                {
                    testArr[i] = discountArr[0];
                }
            }
            else if (testArr[i] == TYPE_SECOND_COIN)
            {
                testArr[i] = UnityEngine.Random.Range(secondCoinArr[0], secondCoinArr[secondCoinArr.Length - 1] + 1);
            }
            else if (testArr[i] == TYPE_COIN)
            {
                testArr[i] = UnityEngine.Random.Range(coinArr[0], coinArr[coinArr.Length - 1] + 1);
            }
            else if (testArr[i] == TYPE_DISCOUNT_LIMIT)
            {
                testArr[i] = UnityEngine.Random.Range(discountLimitArr[0], discountLimitArr[discountLimitArr.Length - 1] + 1);
            }
        }

        GetDisorderInts(testArr);
        int testGoalIndex = 0;
        for (int i = 0; i < length; i++)
        {
            if (testArr[i] == discountArr[0])
            {
                testGoalIndex = i;
                break;
            }
        }

        Debug.Log("======================" + testGoalIndex + "================================");
        Debug.Log("==============================================================");
        Debug.Log(string.Empty + testArr[0] + "---" + testArr[1] + "---" + testArr[2]);
        Debug.Log(string.Empty + testArr[7] + "-------" + testArr[3]);
        Debug.Log(string.Empty + testArr[6] + "---" + testArr[5] + "---" + testArr[4]);
    }

    /// <summary>
    /// Shuffles in place. Each position j from 0 to n-2 swaps with a random k from j+1 to n-1 (read
    /// before iPos increments), so k never equals j and every element ends somewhere other than
    /// where it started. Example with n = 3: position 0 swaps with 1 or 2, then position 1 swaps
    /// with 2. One element leaves the loop unrun; an empty array is not accepted, as Next(1, 0)
    /// throws.
    /// </summary>
    public static void GetDisorderInts(int[] values)
    {
        int iPos = 1;
        int n = values.Length;

        int j = 0;

        int iTemp = 0;

        System.Random random = new System.Random();

        while (iPos != n)
        {
            int k = random.Next(iPos++, n);

            iTemp = values[j];

            values[j] = values[k];

            values[k] = iTemp;

            j++;//增大当前项
        }
    }

    /// <summary>
    /// Applies the winning reward before any animation runs, then starts the spin. Only 100 and 101
    /// change state here; every other ID goes straight on to the spin.
    /// </summary>
    public void GainReward() {
        Debug.Log("xzz  ======  GainReward ");
        // The persisted hint price is 100 when nothing has been saved.
        int HintPrice = PlayerPrefs.GetInt("ForeverHintPrice", 100);
        switch (rewardArr[goalIndex])
        {
            case 100://永久折扣
                {
                    // Lowers the stored price by 5 with a floor of 25, and lowers GameManager's
                    // current hint price only if it is above the new one. Examples: 100 becomes
                    // 95, 28 becomes 25, and at 25 or below nothing is saved.
                    if (HintPrice > 25)
                    {
                        HintPrice -= 5;
                        if (HintPrice <= 25)
                        {
                            HintPrice = 25;
                        }

                        if (GameManager.Instance.i_HintPrice > HintPrice)
                        {
                            GameManager.Instance.i_HintPrice = HintPrice;
                        }
                        PlayerPrefs.SetInt("ForeverHintPrice", HintPrice);
                    }
                } break;
            case 101://下一关折扣
                {
                    // Same rule with a step of 3: 100 becomes 97, 27 clamps to 25.
                    if (HintPrice > 25)
                    {
                        HintPrice -= 3;
                        if (HintPrice <= 25)
                        {
                            HintPrice = 25;
                        }

                        if (GameManager.Instance.i_HintPrice > HintPrice)
                        {
                            GameManager.Instance.i_HintPrice = HintPrice;
                        }
                        PlayerPrefs.SetInt("ForeverHintPrice", HintPrice);
                    }
                } break;
            case 200:
                break;
            case 201:
                break;
            case 202:
                break;
            case 203:
                break;
            case 300:
                break;
            case 301:
                break;
            case 302:
                break;
            case 303:
                break;
            case 400:
                break;
            case 401:
                break;
            case 402:
                break;
            default:
                break;
        }
        GetRewardLotteryClick();
    }

    /// <summary>
    /// Without the no-ads purchase, a reward video is shown only when one is ready, with goalIndex
    /// passed as text; if none is ready the click does nothing. With the purchase, the reward is
    /// granted at once.
    /// </summary>
    public void LotteryBtnClick() {
        if (!ADSController.Instance.IsNoAdsInAppPurchased())
        {
            if (ADSController.Instance.isADSRewardVideoReady())
            {
                ADSController.Instance.ShowVideoAds((int)ADSController.AdType.WHEEL_OF_FRAGUNE, goalIndex.ToString(), -1, default(Vector3));
            } 
        }
        else {
            GainReward();
        }
    }

    /// <summary>
    /// Shows the localized text stored under the key OpenWLAN as a tip.
    /// </summary>
    public void ShowOpenWLANTips()
    {
        TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey("OpenWLAN"), true, -1);
    }

    /// <summary>
    /// length must match rewardArr's size and the eight cards; CreateRewardPool's loops and logs
    /// reach index 7.
    /// </summary>
    int length = 8;
    int[] rewardArr = new int[8];

    /// <summary>
    /// Picks a random start card, shows the frame there, locks the spin button and stops its pulse,
    /// then builds rollLocation from start to 7, five full laps of 0 to 7, then 0 to goalIndex.
    /// That makes 49 - start + goalIndex entries, 42 to 56. Example: start 3 and goalIndex 5 give 5
    /// + 40 + 6 = 51 entries, ending on card 5.
    /// </summary>
    public void GetRewardLotteryClick() {
        int index = UnityEngine.Random.Range(0, objs_MarqueeItems.Length);
        ScrollKuang.transform.localPosition = objs_TargetPos[index].transform.localPosition;
        ScrollKuang.GetComponent<Image>().enabled = true;
        btn_Spin.interactable = false;
        // Expects the pulse tween added by PlayMovePos to be present on the button.
        btn_Spin.gameObject.GetComponent<iTween>().enabled = false;
        marquee_back_small.GetComponent<Animation>().Stop();
        int lengthCount = 0;
        rollLocation.Clear();
        for (int i = index; i < objs_MarqueeItems.Length; i++)
        {
            rollLocation.Add(i);
            lengthCount++;
        }

        for (int j = 0; j < 5; j++) //滚动5圈
        {
            for (int i = 0; i < objs_MarqueeItems.Length; i++)
            {
                rollLocation.Add(i);
                lengthCount++;
            }
        }

        for (int i = 0; i <= goalIndex; i++)
        {
            rollLocation.Add(i);
            lengthCount++;
        }

        StartCoroutine(MoveScrollKuang(index));
    }

    /// <summary>
    /// Steps the frame through rollLocation, waiting speed / 100 seconds after each step. speed
    /// starts at (Count - 8) / 2 in integer arithmetic, drops 1.15 on each of the first 15 steps,
    /// stays flat in the middle, and rises over the last 14, with extra jumps of 20, 30 and 30 on
    /// the fourth-, third- and second-last steps. Example with 51 entries: 21 falls to 3.75 (0.0375
    /// s per step), then climbs to 96.4, so the final wait is about 0.96 s before ShowKuang.
    /// </summary>
    IEnumerator MoveScrollKuang(int randomIndex) {
        float speed = (rollLocation.Count - 8) / 2;
        float speedStep = 1.15f;
        for (int p = 0; p < rollLocation.Count; p++)
        {
            ScrollKuang.transform.localPosition = objs_TargetPos[rollLocation[p]].transform.localPosition;
            if (p < 15)
            {
                speed -= speedStep;
            }
            else if (p > rollLocation.Count - 15)
            {
                if (p == (rollLocation.Count - 2))
                {
                    speed += 30f;
                }
                else if (p == (rollLocation.Count - 3))
                {
                    speed += 30f;
                }
                else if (p == (rollLocation.Count - 4))
                {
                    speed += 20f;
                }
                else
                {
                    speed += speedStep;
                }
            }

            yield return new WaitForSeconds(speed / 100);
            if (p == rollLocation.Count - 1)
            {
                ShowKuang();
            }
        }

    }

    /// <summary>
    /// Plays the frame's stop animation and, one second later, starts dismissing the other cards.
    /// </summary>
    public void ShowKuang() {
        ScrollKuang.GetComponent<Animation>().Play();
        Invoke("GetAnimation", 1.0f);
    }

    /// <summary>
    /// Shrinks every card but the winner, and the spin button, over 0.7 s; GetAnimation2 starts at
    /// 0.6 s, just before they finish.
    /// </summary>
    void GetAnimation()
    {
        for (int i = 0; i < objs_MarqueeItems.Length; i++)
        {
            if (i != goalIndex)
            {
                iTween.ScaleTo(objs_MarqueeItems[i], iTween.Hash(new object[] { "local", true, "scale", Vector3.zero, "time", 0.7f, "easetype", iTween.EaseType.easeInBack }));
            }

        }
        iTween.ScaleTo(btn_Spin.gameObject, iTween.Hash(new object[] { "local", true, "scale", Vector3.zero, "time", 0.7f, "easetype", iTween.EaseType.easeInBack }));
        Invoke("GetAnimation2", 0.6f);
    }

    /// <summary>
    /// Reparents the winner to the controller so that local zero is the controller's origin, grows
    /// it to 2.5 while moving it there, and plays the win panel's victory particles; CardAnim
    /// follows the grow.
    /// </summary>
    void GetAnimation2()
    {
        objs_MarqueeItems[goalIndex].transform.SetParent(this.transform);
        iTween.ScaleTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "local", true, "scale", new Vector3(2.5f, 2.5f, 2.5f), "time", 0.25f, "easetype", iTween.EaseType.linear, "oncomplete", "CardAnim", "oncompletetarget", this.gameObject }));
        iTween.MoveTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "easeType", iTween.EaseType.linear, "isLocal", true, "position", new Vector3(0f, 0f, 0f), "time", 0.3f }));
        WinPanelController.Instance.ps_VictoryPart.Play();
    }
    /// <summary>
    /// Settles the card from 2.5 down to 1.8 in 0.2 s, then calls RewardBg.
    /// </summary>
    public void CardAnim()
    {
        iTween.ScaleTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "local", true, "scale", new Vector3(1.8f, 1.8f, 1.8f), "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "RewardBg", "oncompletetarget", this.gameObject }));
    }
    /// <summary>
    /// Shows the reward background, grows Img_holo to 2.5, and requests a ping-pong bob of the card
    /// towards local (0, 5, 0), which RecoverObj stops by disabling the card's iTween component.
    /// </summary>
    void RewardBg()
    {
        getRewardBg.transform.localScale = Vector3.one;
        iTween.ScaleTo(Img_holo, iTween.Hash(new object[] { "local", true, "scale", new Vector3(2.5f, 2.5f, 2.5f), "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo }));
        iTween.MoveTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "local", true, "position", new Vector3(0f, 5f, 0f), "time", 0.8f, "easetype", iTween.EaseType.linear, "LoopType", iTween.LoopType.pingPong }));
    }
    /// <summary>
    /// Shrinks the card to zero while moving it to local (319, -514, 0) over 0.4 s and hides the
    /// reward background at once; RecoverObj runs when the move ends.
    /// </summary>
    public void CloseRewardBg()
    {
        iTween.ScaleTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "local", true, "scale", new Vector3(0f, 0f, 0f), "time", 0.4f, "easetype", iTween.EaseType.linear}));
        iTween.MoveTo(objs_MarqueeItems[goalIndex], iTween.Hash(new object[] { "easeType", iTween.EaseType.linear, "isLocal", true, "position", new Vector3(319f, -514f, 0f), "time", 0.4f, "oncomplete", "RecoverObj", "oncompletetarget", this.gameObject }));
        getRewardBg.transform.localScale = Vector3.zero;
    }
    int neighbourIndex;
    /// <summary>
    /// Returns the winner to the parent of a neighbouring card: goalIndex + 1 for slots 0 to 6,
    /// goalIndex - 1 for slot 7. This relies on the cards sharing one parent.
    /// </summary>
    void RecoverObj() {
        objs_MarqueeItems[goalIndex].transform.localScale = Vector3.zero;
        if (goalIndex >= 0 && goalIndex < (8 - 1/*最后一个物品不处理*/))
        {
            neighbourIndex = goalIndex + 1;
        }
        else {
            neighbourIndex = goalIndex - 1;
        }
        objs_MarqueeItems[goalIndex].transform.SetParent(objs_MarqueeItems[neighbourIndex].transform.parent);
        // ScrollKuang is moved to last place among its siblings and parked at local x 1470.
        objs_MarqueeItems[goalIndex].transform.SetSiblingIndex(8);
        ScrollKuang.transform.SetAsLastSibling();
        ScrollKuang.transform.localPosition = new Vector3(1470f, 0f, 0f);
        // Disabling the card's iTween stops the bob from RewardBg; the hint text is then refreshed
        // for the new price.
        objs_MarqueeItems[goalIndex].GetComponent<iTween>().enabled = false;
        GamePanelController.Instance.RefreshHintText();
    }
}
