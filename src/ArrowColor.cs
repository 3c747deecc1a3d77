/*
 * Tints a set of UI images with theme colour 3 each time the object is enabled, either at full
 * opacity or at 40% opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowColor : MonoBehaviour
{
    public bool isNormal;
    public Image[] ImageColor;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        Color color = GameDataController.Instance.GetCurrThemeColor(3);
        for (int i = 0; i < ImageColor.Length; i++)
        {
            // Only the alpha differs between the two modes; the RGB channels always come from the
            // theme.
            if (isNormal)
                ImageColor[i].color = color;
            else
            {
                float r = color.r;
                float g = color.g;
                float b = color.b;
                ImageColor[i].color = new Color(r, g, b, 0.4f);
            }
        }
    }

    void OnDisable()
    {
    }
}
