/*
 * Shows a share screen that summarises the player's progress. On enable it counts opened chapters
 * and cleared levels from GameManager's saved arrays, derives a percentage from them, writes the
 * three values into texts and slides the panel's GUIAnim parts in. On disable it slides them out
 * again. The back button plays a click, fades the camera and, after twice the configured animation
 * time, asks TSUIController to hide the panel. The share call sends the percentage from the last
 * InitUIText, so it relies on OnEnable having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SharePanelController : MonoBehaviour {
    public GameObject obj_chapterGroup;
    public GameObject obj_levelGroup;
    public GameObject obj_imgGroup;
    public GameObject obj_beatGroup;

    #region Animation

    public GUIAnim m_xfbg;
    public GUIAnim m_chapterGroup;
    public GUIAnim m_levelGroup;
    public GUIAnim m_beatGroup;
    public GUIAnim m_backBtn;
    public GUIAnim m_captureImg;
    public GUIAnim m_imgIcon;
    public GUIAnim m_imgLogo;
    public GUIAnim m_txtBeat;

    public GUIAnim m_logoShadow;
    public GUIAnim m_iconShadow;
    public GUIAnim m_xfbgShadow;
    #endregion

    public Image img_bg;
    public Text txt_Chapter;
    public Text txt_Level;
    public Text txt_Beat;
    /// <summary>
    /// Counters filled by InitUIText and reset to zero on each call, so reopening the panel
    /// recounts rather than adds to old totals.
    /// </summary>
    int openChapters;
    int clearLevels;
    double beatPlayers;
    int totalLevels;
    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        InitUIText();
        PlayAniIn();
    }

    void OnDisable() {
        PlayAniOut();
    }

    void InitUIText() {
        beatPlayers = 0;
        openChapters = 0;
        clearLevels = 0;
        totalLevels = 0;

        string bgName = img_bg.sprite.name;
        //计算打开的章节数
        for (int i = 0; i < GameManager.Instance.s_aLastLevel.Length; i++) {
            // A chapter counts as opened when its saved last-level value is non-zero.
            if (GameManager.Instance.s_aLastLevel[i] != 0) {
                openChapters++;
            }
        }

        //计算完成的关卡数
        for (int i = 0; i < GameManager.Instance.designLevel.Length; i++) {
            // Only star entries equal to 2 count as cleared levels. The outer bound comes from
            // designLevel, so s_aLevelStars must have at least as many chapters.
            for (int j = 0; j < GameManager.Instance.s_aLevelStars[i].Length; j++) {
                if (GameManager.Instance.s_aLevelStars[i][j] == 2) {
                    clearLevels++;
                }
            }
        }

        for (int k = 0; k < GameManager.Instance.designLevel.Length; k++) {
            // totalLevels is the sum of designed levels across all chapters.
            totalLevels += GameManager.Instance.designLevel[k];
        }

        // Percentage to one decimal: with 37 cleared out of 120, 37*100.0/120 = 30.83, which
        // rounds to 30.8.
        beatPlayers = System.Math.Round(clearLevels * 100.0 / totalLevels, 1);

        // Keeps the shown figure strictly between the ends, so 0 is shown as 0.1 and 100 as 99.9.
        if (beatPlayers == 0 || beatPlayers == 100) {
            if (beatPlayers == 0) {
                beatPlayers = 0.1;//最小为0.1%
            }
            if (beatPlayers == 100) {
                beatPlayers = 99.9;//最大为99.9%
            }
        }

        txt_Chapter.text = openChapters.ToString();
        txt_Level.text = clearLevels.ToString();
        // Uses default double formatting, so 30.0 prints as 30, while the share text uses N1.
        txt_Beat.text = beatPlayers.ToString() + "%";
    }

    // Update is called once per frame
    void Update() {

    }

    void PlayCaptureSound() {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CAPTURE);
    }

    public void HideShare() {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        StartCoroutine(StartHideShare());
    }

    IEnumerator StartHideShare() {
        TSUIController.Instance.FadeCamera(0);
        // Waits twice the shared animation time so the camera fade finishes before the panel is
        // hidden.
        yield return new WaitForSeconds(GameManager.Instance.fAnimationDuringTime * 2);
        TSUIController.Instance.HideShare();
    }

    #region Animation

    void PlayAniIn() {
        m_xfbg.MoveIn();
        m_chapterGroup.MoveIn();
        m_levelGroup.MoveIn();
        m_imgIcon.MoveIn();
        m_imgLogo.MoveIn();
        m_beatGroup.MoveIn();
        m_txtBeat.MoveIn();
        m_backBtn.MoveIn();
        m_captureImg.MoveIn();
        // Cancelling first keeps repeated PlayAniIn calls from queueing more than one pending
        // capture sound, which plays 3.8 seconds after the move-in starts.
        CancelInvoke("PlayCaptureSound");
        Invoke("PlayCaptureSound", 3.8f);

        m_xfbgShadow.MoveIn();
        m_logoShadow.MoveIn();
        m_iconShadow.MoveIn();
    }

    void PlayAniOut() {
        m_xfbg.MoveOut();
        m_chapterGroup.MoveOut();
        m_levelGroup.MoveOut();
        m_imgIcon.MoveOut();
        m_imgLogo.MoveOut();
        m_beatGroup.MoveOut();
        m_txtBeat.MoveOut();
        m_backBtn.MoveOut();
        // The capture image is not animated out; it is snapped back to its parent's origin, ready
        // for the next CaptureImgMoveOut.
        m_captureImg.transform.localPosition = Vector3.zero;
        m_xfbgShadow.MoveOut();
        m_logoShadow.MoveOut();
        m_iconShadow.MoveOut();
    }

    public void CaptureImgMoveOut() {
        // Slides the capture image away using its own move settings.
        m_captureImg.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    #endregion
    public void CaptureScreenShot() {
        // N1 formatting always gives one decimal, so 30 is shared as 30.0.
        NorvaZoUtils.Instance.Share(string.Format("{0:N1}", beatPlayers));
        GameManager.Instance.isGoToShare = true;
    }
}
