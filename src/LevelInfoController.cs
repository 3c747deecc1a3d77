/*
 * Sets up a loaded level: Start puts a coin instance under each coin anchor and an end-point
 * instance under the end anchor, pushes the bounce limit to the game panel, strips coins according
 * to the saved status and starts an intro that scales everything up from zero. After a short delay
 * the intro moves the sliding blocks to positions stored in GameManager. GetLevelCoinStatus reads
 * coin state back as the same status codes InitCoinWithStatus consumes, and the hide and delete
 * methods clear the level away. Awake publishes the component through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelInfoController : MonoBehaviour
{


    #region 变量
    public int i_MaxBounceCount;

    public GameObject obj_EndPoint;

    public GameObject obj_GiftBoxPos;


    public GameObject[] obj_CoinsPos;

    /// <summary>
    /// Rebuilt in Start with one spawned coin per obj_CoinsPos entry, at the same index.
    /// </summary>
    public GameObject[] obj_Coins;
    public GameObject prefab_Coin;
    public GameObject prefab_EndPoint;


    public GameObject[] obj_Switchs;

    public GameObject[] obj_NeedChange;

    public GameObject sightObject;

    #region new
    public static LevelInfoController instance;
    public GameObject[] GuideObject;
    public GUIAnim[] GuideAnim;
    public float HintRotation;
    public GameObject obj_SightareaMin, obj_SightareaMax;

    public bool is_SpecialLevel;
/// <summary>
/// savePos moves each entry to the GameManager.list_moveBlock_Vec entry with the same index, so
/// that list must be at least as long as this one.
/// </summary>
public List<GameObject> list_moveBlock = new List<GameObject>();

    #endregion
    #endregion

    #region 方法
    // Use this for initialization
    void Start()
    {
        obj_Coins = new GameObject[obj_CoinsPos.Length];

        GameObject prefab;

        for (int i = 0; i < obj_CoinsPos.Length; i++)
        {
            prefab = Instantiate(prefab_Coin);
            prefab.transform.parent = obj_CoinsPos[i].transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;

            obj_Coins[i] = (prefab);

        }


         prefab = Instantiate(prefab_EndPoint);
        prefab.transform.parent = obj_EndPoint.transform;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.SetAsFirstSibling();
        prefab.transform.localPosition = Vector3.zero;
        #region new
         // Points the end point's up axis along the sight object's local position.
         prefab.transform.up = sightObject.transform.localPosition;
        GamePanelController.Instance.UpdateCountDownNum(i_MaxBounceCount);
        #region 碰撞声音音调
        TSSoundController.Instance.ResetHitCount();
        #endregion

        #region 滑块滑动
        // Must follow the coin spawning above, since it strips children from the obj_Coins
        // entries.
        InitCoinWithStatus(GameManager.Instance.currentChapter, GameManager.Instance.currentLevel);
        #endregion

        TSUIController.Instance.UpdateLevelThemeDisplay();

        #region 关卡动画
        StartCoroutine(showLevel());

        #endregion
        #region  对炮口进行指示
        if (is_SpecialLevel)
        {
            GamePanelController.Instance.SpecialHint.GetComponent<Animation>().Play();
        }
        else
        {
            GamePanelController.Instance.SpecialHint.transform.localScale = Vector3.zero;
        }
        #endregion
        #endregion  

    }

    private IEnumerator showLevel()
    {
        // GameObject.Find returns only active objects, so each of these four must exist and be
        // active or the scale calls below throw on null.
        GameObject Sight = GameObject.Find("Sight");
        GameObject Endpoint = GameObject.Find("Endpoint(Clone)");
        GameObject Endpoint_Particle = GameObject.Find("Endpoint_Particle");
        GameObject blockParent = GameObject.Find("BlockParent");

        // Coins, sight, end point and blocks start at zero scale and are tweened back to full size
        // over 0.3 seconds.
        for (int i = 0; i < obj_Coins.Length; i++)
        {
            obj_Coins[i].transform.localScale = Vector3.zero;
        }
        Sight.transform.localScale = Vector3.zero;
        Endpoint.transform.localScale = Vector3.zero;
        Endpoint_Particle.GetComponent<ParticleSystem>().startColor = GameDataController.Instance.GetCurrThemeColor(3);
        Endpoint_Particle.transform.localScale = Vector3.zero;
        for (int i = 0; i < blockParent.transform.childCount; i++)
        {
            GameObject go = blockParent.transform.GetChild(i).gameObject;
            go.transform.localScale = Vector3.zero;
            iTween.ScaleTo(go, iTween.Hash("local", true, "scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
        }

        #region  助理提示
        GameObject[] Guides = GameObject.FindGameObjectsWithTag("Guide");
        for (int i = 0; i < Guides.Length; i++)
        {
            // Guide images fade to half opacity; guide texts snap to transparent, then cross-fade
            // to half opacity over 0.3 seconds.
            if (Guides[i].GetComponent<Image>())
            {
                iTween.FadeTo(Guides[i], iTween.Hash("amount", 0.5, "time", 0.3f));
            }
            else if (Guides[i].GetComponent<Text>())
            {
                Guides[i].GetComponent<Text>().CrossFadeAlpha(0, 0, false);
                Guides[i].GetComponent<Text>().CrossFadeAlpha(0.5f, 0.3f, false);
            }
        }
        #endregion

        iTween.ScaleTo(Sight, iTween.Hash("local", true, "scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(Endpoint, iTween.Hash("local", true, "scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(Endpoint_Particle, iTween.Hash("local", true, "scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        for (int i = 0; i < obj_Coins.Length; i++)
        {
            iTween.ScaleTo(obj_Coins[i], iTween.Hash("local", true, "scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        }
       #region 关卡背景框的显示
        // The blocks move to their saved positions 0.2 seconds in, while the scale-in tweens are
        // still running.
        yield return new WaitForSeconds(0.2f);
        savePos();

        #endregion
    }

    #region 关卡金币
    public void InitCoinWithStatus(int iChapter, int iLevel)
    {
        int iCoinStatus = GameManager.Instance.s_aLevelStatus[iChapter][iLevel];

        LevelInfoController lic = GetComponent<LevelInfoController>();

        // COIN_STATUS_3 keeps both coins, COIN_STATUS_2 strips the first, COIN_STATUS_1 the second
        // and COIN_STATUS_0 both, the same pattern GetLevelCoinStatus reads back.
        switch (iCoinStatus)
        {
            case GameManager.COIN_STATUS_3:
                break;
            case GameManager.COIN_STATUS_2:
                Transform[] objChildrenTF = lic.obj_Coins[0].GetComponentsInChildren<Transform>();
                foreach (var item in objChildrenTF)
                {
                    // GetComponentsInChildren includes the coin root itself, so this keeps any
                    // transform named Coin(Clone) and destroys everything else under it.
                    if (item.name != "Coin(Clone)")
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            case GameManager.COIN_STATUS_1:
                objChildrenTF = lic.obj_Coins[1].GetComponentsInChildren<Transform>();
                foreach (var item in objChildrenTF)
                {
                    if (item.name != "Coin(Clone)")
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            case GameManager.COIN_STATUS_0:
                // Only the first two coins are handled, whatever the length of obj_Coins.
                for (int i = 0; i < 2; i++)
                {
                    objChildrenTF = lic.obj_Coins[i].GetComponentsInChildren<Transform>();
                    foreach (var item in objChildrenTF)
                    {
                        if (item.name != "Coin(Clone)")
                        {
                            Destroy(item.gameObject);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
    #endregion
    #region 隐藏BlockParent


    public void hideBlockParent()
    {
        GameObject go = GameObject.Find("BlockParent");
        // Blocks and coins shrink to zero over 0.3 seconds but stay active; deletBlockParent is
        // what deactivates the parent.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject block = go.transform.GetChild(i).gameObject;
            iTween.ScaleTo(block, iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
        }
        for (int i = 0; i < obj_Coins.Length; i++)
        {
            iTween.ScaleTo(obj_Coins[i], iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        }
    }

    public void deletBlockParent()
    {
        GameObject go = GameObject.Find("BlockParent");
        if (go != null)
        {
            // Once deactivated, BlockParent can no longer be found by GameObject.Find.
            go.SetActive(false);
        }

    }

    public void hideLevelObject()
    {
        // Only direct children are deactivated; this object itself stays active.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            go.SetActive(false);
        }
    }
    public void savePos()
    {
        for (int i = 0; i < list_moveBlock.Count; i++)
        {
            // Skips null or destroyed entries; ignoretimescale lets the move play even when time
            // scale is zero.
            if (list_moveBlock[i])
            {
                iTween.MoveTo(list_moveBlock[i], iTween.Hash("easeType", iTween.EaseType.linear, "isLocal", true, "position", GameManager.Instance.list_moveBlock_Vec[i], "time", 0.15f, "ignoretimescale", true));
            }
        }
    }
    #endregion

    #region 获得金币数量
    public int GetLevelCoinStatus()
    {
        int iStatus = 0;
        int iCnt = 0;
        // A coin anchor with no children counts as empty; Destroy takes effect at the end of the
        // frame, so removals made this frame are not counted yet.
        for (int i = 0; i < obj_Coins.Length; i++)
        {
            if (obj_Coins[i].transform.childCount == 0)
            {
                iCnt++;
            }
        }
        // Example: with two coins, only the first empty gives iCnt 1 and COIN_STATUS_2, only the
        // second empty gives COIN_STATUS_1, both empty gives COIN_STATUS_0, and more than two
        // empty returns -1.
        switch (iCnt)
        {
            case 0:
                iStatus = GameManager.COIN_STATUS_3;
                break;
            case 1:
                if (obj_Coins[0].transform.childCount == 0)
                    iStatus = GameManager.COIN_STATUS_2;
                else
                    iStatus = GameManager.COIN_STATUS_1;
                break;
            case 2:
                iStatus = GameManager.COIN_STATUS_0;
                break;
            default:
                iStatus = -1;
                break;
        }


        return iStatus;
    }
    #endregion
    // Update is called once per frame
    void Update()
    {

    }
    void Awake()
    {

        // Set in Awake, so other scripts can reach this component through instance before its
        // Start runs; each newly loaded level overwrites it.
        instance = this;
    }
    #endregion

}
