using UnityEngine;

public class LookRotate : MonoBehaviour {
    public Transform other = null;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (other != null) {
            Debug.DrawLine(this.transform.position, other.position, Color.cyan);
            // Points the local up axis at other. The cyan line is only a debug aid shown in the
            // editor.
            this.transform.up = other.position - this.transform.position;
        }
    }
}
