/*
 * Holds references to one level-select page's background and its level button objects; it has no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPageProperty : MonoBehaviour
{

    #region 变量
    public GameObject obj_PageBg;
    public GameObject[] obj_Levels;
    #endregion

    #region 方法
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion



}
