/*
 * Sets the frame rate to 60 at startup and picks which axis the attached CanvasScaler matches,
 * optionally keeping this object alive across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour {

	public bool bIsDontDestoryOnLoad;

	void Start () {
		
		if (bIsDontDestoryOnLoad) {
			DontDestroyOnLoad (this.gameObject);
		}
		float originHeight = 7.5f;
		float originWidth = 13.36f;
		float currWidth = 0.0f;
		float currHeight = 0.0f;
		float percent = 0.0f;
		currWidth = Screen.width;
		currHeight = Screen.height;

		float origin = originHeight/originWidth;
		float curr = currWidth/currHeight;
		// For 1920x1080, curr is 1.778 against origin 0.561, so percent stays 0 and the scaler
		// matches height.
		if(curr<origin)
		{
			percent = origin/curr;

		}

		Application.targetFrameRate = 60;
		CanvasScaler cs = transform.GetComponent<CanvasScaler> ();
		if (percent == 0.0f) {
			cs.matchWidthOrHeight = 1f;
		} else {
			cs.matchWidthOrHeight = 0f;
		}
	}


	// Update is called once per frame
	void Update () {
	
	}




}
