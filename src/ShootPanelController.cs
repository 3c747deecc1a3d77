/*
 * Lists sight types in the shop and lets the player equip or buy one. Each time the panel is
 * enabled, every cell's status is set from GameManager.list_sight and a highlight square is moved
 * onto the equipped cell. A click equips an owned sight. For an unowned sight with enough gold,
 * the click marks it owned, saves the choice and the ownership to PlayerPrefs and refreshes the
 * ball.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShootPanelController : MonoBehaviour {
    public int m_type;
    int m_choose = 0;
    public GameObject[] obj_ShooterCells;
    public GameObject itemObject;
    public GameObject Content;
    private Vector2 contentSize;
    public Image img_SelectedSquare;
    List<GameObject> messages = new List<GameObject>();
    float itemHeight;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnEnable() {
        UpdateShooterCell();
    }

    void OnDisable() {

    }

    void UpdateShooterCell() {
        // The square is hidden by zero scale first and only becomes visible if some index matches
        // SIGHT_TYPE.
        img_SelectedSquare.transform.localScale = Vector3.zero;
        for (int i = 0; i < obj_ShooterCells.Length; i++) {
            if (GameManager.list_sight[i] == 0) {
                obj_ShooterCells[i].GetComponent<ShootCell>().ChangeCellStatus(ShopPanelController.STATUS_NO_HAVE);
            } else {
                obj_ShooterCells[i].GetComponent<ShootCell>().ChangeCellStatus(ShopPanelController.STATUS_HAVE);
            }
            if (i == GameManager.SIGHT_TYPE) {
                //画方块
                img_SelectedSquare.transform.parent = obj_ShooterCells[i].transform;
                img_SelectedSquare.transform.localPosition = Vector3.zero;
                img_SelectedSquare.transform.localScale = Vector3.one;
                
            } 
        }

    }

    public void CellBtnClick(int iBtnIndex) {
        // The cell's price as last set by ChangeCellStatus or sightData.
        int sightPrice = obj_ShooterCells[iBtnIndex].GetComponent<ShootCell>().sightPrice;
        if (GameManager.list_sight[iBtnIndex] == 1) {
            GameManager.SIGHT_TYPE = iBtnIndex;
            PlayerPrefs.SetInt("SightType", GameManager.SIGHT_TYPE);
            UpdateShooterCell();
            TSUIController.Instance.UpdateBall();
        } else {
            if (GameManager.Instance.GoldCount >= sightPrice) {
                GameManager.SIGHT_TYPE = iBtnIndex;
                PlayerPrefs.SetInt("SightType", GameManager.SIGHT_TYPE);
                // Ownership is stored per index under keys such as list_sight3, next to the
                // equipped index.
                PlayerPrefs.SetInt("list_sight" + iBtnIndex.ToString(), 1);
                GameManager.list_sight[iBtnIndex] = 1;
                TSUIController.Instance.UpdateBall();
                UpdateShooterCell();
            }
            GameManager.Instance.SubGoldCount(sightPrice);
        }
    }
}
