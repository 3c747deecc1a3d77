/*
 * Fades a UI image's alpha back and forth between fAlphaMin and fAlphaMax, pausing at each end.
 * Update fades out while isTurn is false and fades in while it is true. When a bound is reached,
 * fading stops and the box collider is turned off if the image has faded out. After fTimeOffset
 * seconds ChangeTurnSwitch flips the direction, turns the collider back on and resumes. fadeEnable
 * gates every step.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockReflectFading : MonoBehaviour
{
    public GameObject obj_BlockReflect;
    private bool isTurn;
    public float dis = 100;
    /// <summary>
    /// Alpha units per second, since each step is scaled by Time.deltaTime; at 0.5 a full fade from
    /// 1 to 0 takes 2 seconds.
    /// </summary>
    public float speed = 0.001f;
    public float fTimeOffset = 2;
    // 透明度
    public float fAlphaMin;
    public float fAlphaMax = 1.0f;

    private bool fadeEnable;
    Color oldColor;
    Color newColor;

    // Use this for initialization

    private void OnEnable()
    {
        fadeEnable = true;
    }

    private void OnDisable()
    {
        fadeEnable = false;
    }

    void Start()
    {
        oldColor = obj_BlockReflect.GetComponent<Image>().color;
        newColor = oldColor;
    }

    void SubAlpha()
    {
        newColor.a -= speed * Time.deltaTime;
        obj_BlockReflect.GetComponent<Image>().color = newColor;
        Debug.Log(newColor.a);
        // Alpha isn't clamped, so any overshoot past fAlphaMin stays in newColor and the next
        // fade-in starts from it.
        if (newColor.a <= fAlphaMin)
        {
            obj_BlockReflect.GetComponent<BoxCollider2D>().enabled = false;
            fadeEnable = false;
            Invoke("ChangeTurnSwitch", fTimeOffset);
        }
    }

    void ChangeTurnSwitch()
    {
        isTurn = !isTurn;
        fadeEnable = true;
        obj_BlockReflect.GetComponent<BoxCollider2D>().enabled = true;
    }

    void AddAlpha()
    {
        newColor.a += speed * Time.deltaTime;
        obj_BlockReflect.GetComponent<Image>().color = newColor;

        if (newColor.a >= fAlphaMax)
        {
            fadeEnable = false;
            Invoke("ChangeTurnSwitch", fTimeOffset);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeEnable)
        {
            if (isTurn)
            {
                AddAlpha();
            }
            else
            {
                SubAlpha();
            }
        }
    }
}
