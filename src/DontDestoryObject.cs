using UnityEngine;

public class DontDestoryObject : MonoBehaviour {
    public DontDestoryObject() {

    }

    // Use this for initialization
    void Start() {
        // From Start onward, this object and its children survive scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
}
