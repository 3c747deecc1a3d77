/*
 * Moves this object along local y around its starting position at speed units per second,
 * reversing whenever it drifts more than dis from the start; isTurn is public, so setting it true
 * in the Inspector makes the first move go up.
 */
using UnityEngine;

public class FloatUpDown : MonoBehaviour {
    public bool isTurn = false;
    public float dis = 100;
    public int speed = 20;
    private Vector3 oldlocalPos;
    private Vector3 newlocalPos;

    // Use this for initialization
    void Start() {
        oldlocalPos = this.transform.localPosition;
        newlocalPos = oldlocalPos;
    }

    // Update is called once per frame
    void Update() {
        if (isTurn == true) {
            newlocalPos.y += speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            if ((newlocalPos.y - oldlocalPos.y) > dis) {
                isTurn = false;
            }
        } else {
            newlocalPos.y -= speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            if ((newlocalPos.y - oldlocalPos.y) < -dis) {
                isTurn = true;
            }
        }
    }
}
