/*
 * Debug panel for editing theme 0: ApplyColor parses ten '#'-separated R,G,B triplets from
 * txt_ColorsMore, and RandomColor makes ten random triplets and writes them as text to txt_Input.
 * Both fill twelve slots, convert 0–255 values to 0–1 colors, write them to themeColor1 and
 * themeColors[0], switch THEME_TYPE to THEME0 and refresh the display.
 */
using UnityEngine.UI;
using UnityEngine;

public class DebugColorController : MonoBehaviour
{
    public Text[] txt_Colors;
    public Text txt_ColorsMore;
    public InputField txt_Input;
	
    void Start()
    {
		
    }
	
    void Update()
    {
		
    }

    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
    }

    public void ApplyColor()
    {
        bool hasError = false;
        Color[] colors = new Color[12];
        string[] ColorSplits = txt_ColorsMore.text.Split('#');
        // Exactly ten '#' parts are required; nine separators give ten parts, and a trailing '#'
        // adds an empty eleventh part that fails this check.
        if (ColorSplits.Length != 10)
        {
            TSUIController.Instance.ShowTip("颜色值输入有问题", true, -1);
        }
        else
        {
            for (int i = 0; i < ColorSplits.Length; i++)
            {
                // float.Parse below throws on non-numeric text, ending the method before any theme
                // color is written.
                string[] RGB = ColorSplits[i].Split(',');
                if (RGB.Length != 3)
                {
                    TSUIController.Instance.ShowTip("第 " + i + " 个颜色值输入有问题", true, -1);
                    hasError = true;
                }
                else
                {
                    // Entry 1 also fills slots 10 and 11, so all twelve slots are set from ten
                    // inputs.
                    if (i == 1)
                    {
                        colors[10] = new Color(float.Parse(RGB[0]), float.Parse(RGB[1]), float.Parse(RGB[2]), 255);
                        colors[11] = new Color(float.Parse(RGB[0]), float.Parse(RGB[1]), float.Parse(RGB[2]), 255);
                    }
                    colors[i] = new Color(float.Parse(RGB[0]), float.Parse(RGB[1]), float.Parse(RGB[2]), 255);
                }
            }
            // One bad triplet blocks the whole update, though a tip is shown for each bad one.
            if (!hasError)
            {
                for (int i = 0; i < colors.Length; i++)
                {
                    // Values stay in 0–255 until here; the input '255,128,0' becomes (1, 0.502, 0,
                    // 1).
                    GameDataController.Instance.themeColor1[i] = new Color(colors[i].r / 255, colors[i].g / 255, colors[i].b / 255, colors[i].a / 255);
                    GameDataController.Instance.themeColors[0][i] = new Color(colors[i].r / 255, colors[i].g / 255, colors[i].b / 255, colors[i].a / 255);
                    GameManager.THEME_TYPE = (int)TEAM_THEME_TYPE.THEME0;
                    TSUIController.Instance.UpdateThemeDisplay();
                }
            }
        }
    }

    public void CloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    public void RandomColor()
    {
        Color[] colors = new Color[12];
        string colorStr = string.Empty;
        for (int i = 0; i < 10; i++)
        {
            colors[i] = new Color(Random.Range(0, 255), Random.Range(0, 255), Random.Range(0, 255), 255); 
            if (i == 9)
            {
                colorStr += colors[i].r + "," + colors[i].g + "," + colors[i].b;
            }
            else
            {
                colorStr += colors[i].r + "," + colors[i].g + "," + colors[i].b + "#";
            }
        }
        // Slots 10 and 11 repeat entry 1, as ApplyColor fills them.
        colors[10] = colors[1];
        colors[11] = colors[1];
        txt_Input.text = colorStr;
        for (int i = 0; i < colors.Length; i++)
        {
            GameDataController.Instance.themeColor1[i] = new Color(colors[i].r / 255, colors[i].g / 255, colors[i].b / 255, colors[i].a / 255);
            GameDataController.Instance.themeColors[0][i] = new Color(colors[i].r / 255, colors[i].g / 255, colors[i].b / 255, colors[i].a / 255);
            GameManager.THEME_TYPE = (int)TEAM_THEME_TYPE.THEME0;
            TSUIController.Instance.UpdateThemeDisplay();
        }

    }
}
