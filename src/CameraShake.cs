/*
 * Shakes a transform by random offsets around its local rest position while the public shake timer
 * is above zero, then returns it to that position; setting shake above zero starts a shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public Transform camTransform;
    public float shake;
    private Vector3 originalPos;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    void Awake() {
        if (camTransform == null) {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable() {
        originalPos = camTransform.localPosition;
    }

    void Update() {
        if (shake > 0) {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // The timer drops by decreaseFactor per second, so shake 0.5 with factor 1 lasts about
            // half a second of game time.
            shake -= Time.deltaTime * decreaseFactor;
        } else {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
