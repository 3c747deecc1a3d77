/*
 * Runs the same alpha loop as a fading block, applied to a block image and to the direct children
 * of every sawtooth object as well. Each step computes one colour in newColor and writes it to all
 * of those images. When alpha falls to fAlphaMin, the block's box collider and the children's
 * polygon colliders are turned off. After fTimeOffset seconds ChangeTurnSwitch reverses direction,
 * turns every collider back on and lets Update resume; fadeEnable stops fading during the pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockSawtoothFading : MonoBehaviour
{
    public GameObject obj_BlockReflect;
    public GameObject[] objs_Sawtooths;
    private bool isTurn;
    public float dis = 100;
    /// <summary>
    /// Alpha change per second; each frame adds or subtracts speed times Time.deltaTime.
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
        // newColor starts as the block image's colour, so the sawtooth images take on the block's
        // RGB as well as its alpha from the first step.
        oldColor = obj_BlockReflect.GetComponent<Image>().color;
        newColor = oldColor;
    }

    void SubAlpha()
    {
        newColor.a -= speed * Time.deltaTime;
        for(int i = 0; i < objs_Sawtooths.Length; ++i)
        {
            // Iterating a Transform visits only its direct children; children without an Image are
            // skipped.
            foreach (Transform obj_Sawtooth in objs_Sawtooths[i].transform)
            {
                if (obj_Sawtooth.gameObject.GetComponent<Image>())
                {
                    obj_Sawtooth.gameObject.GetComponent<Image>().color = newColor;
                }
                    
            }
        }
        obj_BlockReflect.GetComponent<Image>().color = newColor;
        Debug.Log(newColor.a);
        // No clamping: a step from 0.003 by 0.005 leaves alpha at -0.002, and the next fade-in
        // climbs from there.
        if (newColor.a <= fAlphaMin)
        {
            obj_BlockReflect.GetComponent<BoxCollider2D>().enabled = false;
            // Unlike the tint loops, these collider loops don't test for the component first, so
            // every direct child needs a PolygonCollider2D.
            for (int i = 0; i < objs_Sawtooths.Length; ++i)
            {
                foreach (Transform obj_Sawtooth in objs_Sawtooths[i].transform)
                {
                    obj_Sawtooth.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                }    
            }
            fadeEnable = false;
            // Invoke looks ChangeTurnSwitch up by name, so renaming that method requires changing
            // this string too.
            Invoke("ChangeTurnSwitch", fTimeOffset);
        }
    }

    void ChangeTurnSwitch()
    {
        isTurn = !isTurn;
        fadeEnable = true;
        obj_BlockReflect.GetComponent<BoxCollider2D>().enabled = true;

        // Runs after either bound, so after a fade-in it re-enables colliders that are already on.
        for (int i = 0; i < objs_Sawtooths.Length; ++i)
        {
            foreach (Transform obj_Sawtooth in objs_Sawtooths[i].transform)
            {
                obj_Sawtooth.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
            }
        }
    }

    void AddAlpha()
    {
        newColor.a += speed * Time.deltaTime;
        for (int i = 0; i < objs_Sawtooths.Length; ++i)
        {
            foreach (Transform obj_Sawtooth in objs_Sawtooths[i].transform)
            {
                if (obj_Sawtooth.gameObject.GetComponent<Image>())
                {
                    obj_Sawtooth.gameObject.GetComponent<Image>().color = newColor;
                }
            }
        }
        obj_BlockReflect.GetComponent<Image>().color = newColor;

        // Reaching fAlphaMax leaves the colliders untouched; only the faded-out end disables them.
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
