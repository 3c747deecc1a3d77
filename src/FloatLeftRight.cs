/*
 * Moves this object left and right along local x around its starting position. It first moves left
 * at speed units per second, turns once it is more than dis left of the start, then moves right
 * until it is more than dis right of it.
 */
using UnityEngine;

public class FloatLeftRight : MonoBehaviour {
    private bool isTurn = false;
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
            newlocalPos.x += speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            if ((newlocalPos.x - oldlocalPos.x) > dis) {
                isTurn = false;
            }
        } else {
            newlocalPos.x -= speed * Time.deltaTime;
            transform.localPosition = newlocalPos;
            if ((newlocalPos.x - oldlocalPos.x) < -dis) {
                isTurn = true;
            }
        }
    }
}
