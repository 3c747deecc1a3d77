/*
 * Pulses the alpha of this object's UI Image up and down around its starting alpha, and optionally
 * the alpha of Images on its children and grandchildren. Start records the starting color. Update
 * moves alpha by speed per second in the current direction and reverses once the drift from the
 * start passes dis. OnEnable and OnDisable switch the whole loop on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour {
    private bool isTurn = false;
    public bool bChildren = false;
    /// <summary>
    /// Drift from the starting alpha that triggers a reversal, in alpha units where 1 is fully
    /// opaque.
    /// </summary>
    public float dis = 100;
    /// <summary>
    /// Alpha change per second; at 0.5 a full swing from 1 to 0 takes two seconds.
    /// </summary>
    public float speed = 0.001f;
    private bool fadeEnable;
    private Color oldColor;
    private Color newColor;

    void OnEnable() {
        fadeEnable = true;
    }

    void OnDisable() {
        fadeEnable = false;
    }

    // Use this for initialization
    void Start() {
        // Needs an Image on this object; both colors start equal, so the first drift is measured
        // from zero.
        oldColor = this.GetComponent<Image>().color;
        newColor = oldColor;
    }

    // Update is called once per frame
    void Update() {

        
        if (fadeEnable) {
            // isTurn starts false, so the first phase lowers alpha.
            if (isTurn == true) {
                
                newColor.a += speed * Time.deltaTime;
                this.GetComponent<Image>().color = newColor;
                if (bChildren) {
                    // Only direct children and their direct children are recolored, and a
                    // grandchild is reached only when its parent has an Image itself.
                    foreach (Transform child in transform) {
                        if (child.gameObject.GetComponent<Image>()) {
                            child.gameObject.GetComponent<Image>().color = newColor;
                            if (child.childCount > 0) {
                                foreach (Transform child2 in child.transform) {
                                    if (child2.gameObject.GetComponent<Image>()) {
                                        child2.gameObject.GetComponent<Image>().color = newColor;
                                    }
                                }
                            }
                        }
                    }
                }
                // Start alpha 0.5 with dis 0.3 reverses once alpha rises above 0.8.
                if ((newColor.a - oldColor.a) > dis) {
                    isTurn = false;
                }
            } else {
                newColor.a -= speed * Time.deltaTime;
                this.GetComponent<Image>().color = newColor;
                if (bChildren) {
                    foreach (Transform child in transform) {
                        if (child.gameObject.GetComponent<Image>()) {
                            child.gameObject.GetComponent<Image>().color = newColor;
                            if (child.childCount > 0) {
                                foreach (Transform child2 in child.transform) {
                                    if (child2.gameObject.GetComponent<Image>()) {
                                        child2.gameObject.GetComponent<Image>().color = newColor;
                                    }
                                }
                            }
                        }
                    }
                }
                // In the same example alpha turns back up once it drops below 0.2.
                if ((newColor.a - oldColor.a) < -dis) {
                    isTurn = true;
                }
            }
        }
    }
}
