using UnityEngine;

public class DataSceneController : MonoBehaviour {
    // Use this for initialization
    void Start() {
        // This only prints one fixed message to the console when the object starts.
        print("unity,zzzzzzzzz");
    }

    // Update is called once per frame
    void Update() {

    }
}
