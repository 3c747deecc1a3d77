/*
 * One entry in the music list: either a track chosen by cellType or a "more" entry that leads to
 * the shop. Start fills a track's name and cost from GameDataController's lists. currentMusic then
 * sets the cell's highlight and markers from three sources: the playing track, the in-memory
 * unlock list and the purchase flag in PlayerPrefs. chooseMusic works through the parent
 * MusicPanelController. It applies an unlocked track when the panel is in mode 1, opens the
 * purchase dialog for a locked track, or closes the panel and opens the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MusicCell : MonoBehaviour
{
    public int cellType;
    public bool isMore;

    public Button musicBtn;
    public Image Mask;
    public Image tryImage;
    public Image m_have;

    public Text MusicNameText;
    public Text MusicCostText;
    // Use this for initialization
    void Start()
    {
        if (isMore)
        {
            MusicNameText.text = LocalizationService.Instance.GetTextByKey("more");
            Mask.gameObject.SetActive(false);
            tryImage.gameObject.SetActive(false);
            m_have.gameObject.SetActive(false);
        }
        else
        {
            MusicNameText.text = LocalizationService.Instance.GetTextByKey(GameDataController.Instance.MusicNameList[cellType].ToString());
            MusicCostText.text = GameDataController.Instance.MusicCostList[cellType].ToString();
            currentMusic();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// default是当前播放的
    /// </summary>
    public void currentMusic()
    {
        // The playing track gets the light text colour; every other cell gets the dark one.
        if (GameManager.MUSIC_TYPE == cellType)
        {
            transform.Find("Text").gameObject.GetComponent<Text>().color = new Color32(234, 218, 175, 255);
        }
        else
        {
            transform.Find("Text").gameObject.GetComponent<Text>().color = new Color32(49, 39, 27, 255);
        }
        
        m_have.gameObject.SetActive(false);

        // The owned marker shows only when the purchase flag is nonzero, and never for track 0.
        if (PlayerPrefs.GetInt("musicList" + cellType.ToString()) == 0)
        {
             m_have.gameObject.SetActive(false);
        }
        else
        {
            if (cellType == 0)
            { m_have.gameObject.SetActive(false); }
            else
            {m_have.gameObject.SetActive(true);}
        }

            // The mask covers tracks that list_music still marks as locked.
            if (GameManager.list_music[cellType] == 0)
        {
            Mask.gameObject.SetActive(true);
        }
        else
        {
            Mask.gameObject.SetActive(false);
        }

        // Trial marker: the track is unlocked in list_music but has no purchase flag, as happens
        // after tryOutMusicClick.
        if (GameManager.list_music[cellType] == 1 && 
            PlayerPrefs.GetInt("musicList" + cellType.ToString()) == 0)
        {
            tryImage.gameObject.SetActive(true);
        }
        else
        {
            tryImage.gameObject.SetActive(false);
        }
    }

    public void chooseMusic()
    {
        if (isMore)
        {
            // closeClick resets mode 3 to 1 if the panel actually closes.
            this.GetComponentInParent<MusicPanelController>().m_type = 3;
            this.GetComponentInParent<MusicPanelController>().closeClick();

            ShopPanelController.itemType = 2;
            TSUIController.Instance.ShowShop();
            ShopPanelController.m_type = 1;
        }
        else
        {
            if (GameManager.list_music[cellType] == 1)
            {
                // Unlocked tracks are applied only while the panel is in mode 1; in other modes
                // the click does nothing.
                if (this.GetComponentInParent<MusicPanelController>().m_type == 1)
                {
                    GameManager.MUSIC_TYPE = cellType;
                    PlayerPrefs.SetInt("MusicType",GameManager.MUSIC_TYPE);
                    TSUIController.Instance.UpdateMusic();
                    this.GetComponentInParent<MusicPanelController>().updateCell();
                    this.GetComponentInParent<MusicPanelController>().closeClick();
                }
            }
            else
            {
                this.GetComponentInParent<MusicPanelController>().buyMusicView(cellType);
            }
        }   
    }
}
