/*
 * Scene component reached through a lazily found instance; its methods let the game manager show
 * the arrow and make the centerball image transparent.
 */
using UnityEngine;

public class AnimEvents : MonoBehaviour
{

    public GameObject BallObject;
    public static AnimEvents s_instance;

    public static AnimEvents Instance
    {
        get
        {
            if (s_instance == null)
            {
                // Searched for again on every access while no AnimEvents exists in the scene.
                s_instance = FindObjectOfType<AnimEvents>();
            }

            return s_instance;
        }
    }

    private void Start()
    {
        BallObject = gameObject;
    }

    void Update()
    {

    }

    public void showMsg()
    {
        GameManager.Instance.isCanShowArrow = true;
    }

    public void hideBall()
    {
        Color ballColor = GameDataController.Instance.GetCurrThemeColor((int)GameManager.GetCurrentColorKey.BALL);

        // Keeps the theme's ball RGB but sets alpha to 0, hiding the image without disabling it.
        GameObject.Find("centerball").GetComponent<UnityEngine.UI.Image>().color = new Color(ballColor.r, ballColor.g, ballColor.b, 0);
    }
}
