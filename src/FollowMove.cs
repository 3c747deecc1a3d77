/*
 * Each LateUpdate shows the target's world y in followText and records the highest multiple of ten
 * reached as lastLevel; Start stores the target-to-this offset in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowMove : MonoBehaviour {
    public Transform target;
    public Text followText;
    public static Vector3 offset;
    private Vector3 localoffect;
    private int iText = 0;
    private int lastLevel;

    public GameObject zhangai;

    // Use this for initialization
    void Start() {
        offset = target.position - transform.position;
    }

    // Update is called once per frame
    void LateUpdate() {
        followText.text = target.position.y.ToString();
        iText = (int)target.position.y;
        // Heights are truncated, so y 29.9 gives 29 and is skipped; only an exact 30 raises
        // lastLevel to 3.
        if (iText % 10 == 0 && iText > 0) {
            if (iText / 10 > lastLevel) {
                lastLevel = iText / 10;
            }
        }
    }
}
