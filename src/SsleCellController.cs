using UnityEngine;
using UnityEngine.UI;
#if UNITY_IOS
using UnityEngine.iOS;
#endif

public class SsleCellController : MonoBehaviour {
	public int shopType;

	public Text GetNumber;
	public Text Presented;
	public Text NoADS;
	public GameObject NOADSImage;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		if(shopType == 1){
		}else if(shopType == 2){
			if(GameManager.REMOVE_ADS == 1){
				NoADS.gameObject.SetActive(false);
				NOADSImage.SetActive(false);
			} else {
				HideIOSRemoveAds ();
			}
		}else if(shopType == 3){
			if(GameManager.REMOVE_ADS == 1){
				NoADS.gameObject.SetActive(false);
				NOADSImage.SetActive(false);
			} else {
				HideIOSRemoveAds ();
			}
		}else if(shopType == 4){
			if(GameManager.REMOVE_ADS == 1){
				NoADS.gameObject.SetActive(false);
				NOADSImage.SetActive(false);
			} else {
				HideIOSRemoveAds ();
			}
		}else if(shopType == 5){
			if(GameManager.REMOVE_ADS == 1){
				NoADS.gameObject.SetActive(false);
				NOADSImage.SetActive(false);
			} else {
				HideIOSRemoveAds ();
			}
		}else if(shopType == 6){
			if(GameManager.REMOVE_ADS == 1){
				NoADS.gameObject.SetActive(false);
				NOADSImage.SetActive(false);
			} else {
				HideIOSRemoveAds ();
			}
		}
	}

	private void HideIOSRemoveAds(){
#if UNITY_IOS
		if (AdManage.Instance.isIOSReview ()) {
			NoADS.gameObject.SetActive(false);
		} else {
			NoADS.gameObject.SetActive(true);
		}
#endif
	}

	void OnDisable()
	{

	}

}
