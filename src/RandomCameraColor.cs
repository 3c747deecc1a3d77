/*
 * Sets the main camera background to a random opaque colour at start.
 */
using UnityEngine;

public class RandomCameraColor : MonoBehaviour
{ 
    void Start() {
        Camera.main.backgroundColor = UnityEngine.Random.ColorHSV(0f, 1f, 0.5f, 0.7f, 0.7f, 0.8f, 1f, 1f);
    }

}
