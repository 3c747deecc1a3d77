/*
 * Swaps the sprites of seven sight Images to a skin chosen by GameManager.SIGHT_TYPE; the Unity
 * callbacks are empty, so nothing changes until SightImage is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeSightImage : MonoBehaviour {

	public Image Sightarea = null;

	public Image sightsharpCorner = null;
	public Image sightouter = null;
	public Image sightcircle = null;
	public Image sightball = null;
	public Image sightline = null;
	public Image sightarrow = null;

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	// アクティブになったとき
	void OnEnable()
	{
		
	}

	// 非アクティブになったとき
	void OnDisable()
	{

	}

	// Imageの画像を設定する
	public void SightImage()
	{
		// SIGHT_TYPE 1 selects Sight2; 0 and every other value fall back to Sight1, the default
		// set here.
		string folder = "Sight1";
		if (GameManager.SIGHT_TYPE == 0) {
			folder = "Sight1";
		} else if (GameManager.SIGHT_TYPE == 1) {
			folder = "Sight2";
		}
		//スキンの画像をプレハブにアタッチされているImageComponentに代入します。
		Sightarea.sprite = Resources.Load(folder+"/sightarea", typeof(Sprite))as Sprite;

		// Each path is the folder plus a fixed asset name under a Resources folder; the as-cast
		// yields null when the asset is missing or not a Sprite.
		sightsharpCorner.sprite = Resources.Load(folder+"/sightsharpCorner", typeof(Sprite))as Sprite;
		sightouter.sprite = Resources.Load(folder+"/sightouter", typeof(Sprite))as Sprite;
		sightcircle.sprite = Resources.Load(folder+"/sightcircle", typeof(Sprite))as Sprite;
		sightball.sprite = Resources.Load(folder+"/sightball", typeof(Sprite))as Sprite;
		sightline.sprite = Resources.Load(folder+"/sightline", typeof(Sprite))as Sprite;
		sightarrow.sprite = Resources.Load(folder+"/sightarrow", typeof(Sprite))as Sprite;

	}
}
