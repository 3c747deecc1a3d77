/*
 * Hosts a scrolling list of SoundCell items. OnEnable animates the background in and builds one
 * item per list_sound entry, and OnDisable animates it out and destroys the items. m_type decides
 * whether the list is built, is read by SoundCell, and is reset from 3 to 1 by closeClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundPanelController : MonoBehaviour {
	public GUIAnim m_BlackBg;
	public GUIAnim m_Bg;

	public GameObject buySound;

	public int m_type;
	public int m_choose = 0;

	public GameObject itemObject;
	public GameObject Content;
	private Vector3 itemLocalPos;
	private Vector2 contentSize;
	private float itemHeight;
	public static SoundPanelController s_instance = null;

	/// <summary>
	/// FindObjectOfType runs on first access and its result is cached, so it returns null if no
	/// active panel exists then.
	/// </summary>
	public static SoundPanelController Instance {
		get{
			if (s_instance == null) {
				s_instance = GameObject.FindObjectOfType<SoundPanelController> ();
			}
			return s_instance;
		}
	}
	/// <summary>
	/// closeClick acts only while this is true. It starts true, and closeSetting sets it true again
	/// one second after enabling.
	/// </summary>
	private bool isClose = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable()
	{
		TSUIController.Instance.UpdateThemeDisplay ();
		// The m_Bg calls are guarded only by m_BlackBg.
		if(m_BlackBg)
		{
			m_BlackBg.MoveIn();
			m_Bg.MoveIn();
		}

		StartCoroutine (closeSetting ());

		showSoundList ();
	}


	void OnDisable()
	{
		if(m_BlackBg)
		{
			m_BlackBg.MoveOut();
			m_Bg.MoveOut();
		}
		clearData ();
	}

	/// <summary>
	/// The count of instantiated items drives the content height.
	/// </summary>
	private List<GameObject> messages = new List<GameObject>();

	//清除列表Item
	public void clearData()
	{
		messages.Clear();
		// showSoundList reads sizeDelta again, so this height is replaced on the next build.
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop.
		contentSize = new Vector2 (0f, 450);
		for (int i = 0; i < Content.transform.childCount; i++) {
			Destroy (Content.transform.GetChild (i).gameObject);
		}
	}

	public void showSoundList(){
		contentSize = Content.GetComponent<RectTransform>().sizeDelta;  
		// Each row takes 100 plus 20 spacing. With a 450 height, the 4th item gives 480, which is
		// at least 450, so the height becomes 480, and the 5th item makes it 600.
		itemHeight = 100;
		itemLocalPos = itemObject.transform.localPosition;  
		for (int i = 0; i < GameManager.list_sound.Count; i++) {
			// Only m_type 1 or 2 builds items, and both add every index with isMore false. Any
			// other value leaves the list empty.
			if(m_type == 1){
				AddItem(i, false);
			}else if(m_type == 2){
				AddItem(i, false);
			}
		}
	}
	public void AddItem(int index, bool isMore){
		GameObject prefab = GameObject.Instantiate(itemObject);
		// These fields are set before the cell's Start runs, so Start sees the right index.
		prefab.GetComponent<SoundCell>().cellType = index;
		prefab.GetComponent<SoundCell>().isMore = isMore;
		prefab.GetComponent<RectTransform>().SetParent(Content.GetComponent<RectTransform>(), false);  
		messages.Add(prefab);

		if (contentSize.y <= (messages.Count * (itemHeight + 20f)))
		{
			Content.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, (messages.Count) * (itemHeight + 20f));
		}
	}

	public void updateCell(){
		for (int i = 0; i < Content.transform.childCount; i++) {
			Content.transform.GetChild (i).gameObject.GetComponent<SoundCell> ().currentSound ();
		}
	}

	private IEnumerator closeSetting(){
		yield return new WaitForSeconds(1);
		isClose = true;
	}

	public void closeClick(){
		if (isClose) {
			gameObject.SetActive (false);
			// Only 3 is changed, back to 1, so the next open builds the list again.
			if (m_type == 1) {
			} else if (m_type == 2) {
			} else if (m_type == 3) {
				m_type = 1;
			}
		}
	}
}
