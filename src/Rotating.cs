/*
 * Spins this object around local z every frame while enabled. It subtracts speed degrees per frame
 * when bIsClockWise is set and adds them otherwise.
 */
using UnityEngine;


public class Rotating : MonoBehaviour {
    public float speed = 0.001f;
    public bool bIsClockWise = true;
    private Vector3 rotateVec;
    private bool rotateEnable;

    void OnEnable() {
        rotateEnable = true;
    }

    void OnDisable() {
        rotateEnable = false;
    }

    // Use this for initialization
    void Start() {
        rotateVec = transform.localEulerAngles;
    }

    // Update is called once per frame
    void Update() {
        if (rotateEnable) {
            if (bIsClockWise) {
                // The step is per frame, not per second, so the spin rate follows the frame rate:
                // 0.5 at 60 fps is 30 degrees per second.
                rotateVec.z -= speed;
                transform.localEulerAngles = rotateVec;
            } else {
                rotateVec.z += speed;
                transform.localEulerAngles = rotateVec;
            }
        }
    }
}
