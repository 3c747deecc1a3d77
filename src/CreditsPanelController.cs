/*
 * Shows a credits roll over a faded black background: enabling the panel spawns a fresh credits
 * object 300 units above its prefab position and hooks the Credits singleton's end event to
 * restart the roll, so it loops. closeClick is ignored for the first two seconds, after which it
 * destroys the spawned object and hides the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CreditsPanelController : MonoBehaviour {
	public GUIAnim m_BlackBg;
	public GameObject CreditsObject;

	bool isClose;
	public GameObject Credit;
	bool bIsCanUpdate = true;
	Vector3 tempVec;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable(){
		m_BlackBg.MoveIn ();
		Credit = Instantiate (CreditsObject);
		Credit.GetComponent<RectTransform> ().SetParent (this.transform, false);
		tempVec = Credit.transform.localPosition;
		Credit.transform.localPosition = new Vector3 (tempVec.x, tempVec.y + 300, tempVec.z);

		Credits.getInstance().endListeners += creditsEnded;
		isClose = false;
		StartCoroutine (closeSetting ());
	}
	void OnDisable(){
		m_BlackBg.MoveOut ();
	}


	public void closeClick(){
		if (isClose) {
			Destroy (Credit);
			this.gameObject.SetActive (false);
		}

	}
	private void creditsEnded(Credits c){
		Credits.getInstance().ResetStartStatus();
		Credits.getInstance().beginCredits();

	}


	IEnumerator closeSetting(){
		yield return new WaitForSeconds (2f);
		isClose = true;
		bIsCanUpdate = false;
		
	}
}
