/*
 * Fires a themed bullet every i_ShootOffset seconds, starting after the same delay, until StopFire
 * cancels the repeat.
 */
using UnityEngine;

public class FireShooterController : MonoBehaviour {
	public GameObject obj_FireBullet;

	public float f_Speed;
	public float i_ShootOffset;
	public float f_DestoryBulletTime;

	private static FireShooterController s_instance;
	public static FireShooterController Instance{
		get{ 
			if(s_instance== null)
				s_instance	= FindObjectOfType<FireShooterController>();
			return s_instance;
		}
	}
	void Start () {
		InvokeRepeating ("ShootFireBullet", i_ShootOffset, i_ShootOffset);
	}
	// Update is called once per frame
	void Update () {
	}

	  
	public void ShootFireBullet(){
		
		// The bullet becomes a sibling of the shooter at the shooter's local position; making it
		// the first sibling draws it behind the other children.
		GameObject bullet = Object.Instantiate (obj_FireBullet,transform.parent);
		bullet.transform.localPosition = transform.localPosition;
		bullet.transform.SetAsFirstSibling ();
		bullet.GetComponent<UnityEngine.UI.Image> ().color = GameDataController.Instance.GetCurrThemeColor ((int)TEAM_THEME_COLOR_TYPE.BACKGROUND);

		// The push follows the shooter's up axis, and DestroyGameObject removes the bullet after
		// f_DestoryBulletTime.
		bullet.GetComponent<Rigidbody2D>().AddForce(transform.up * f_Speed);
		bullet.GetComponent <DestroyGameObject>().delay = f_DestoryBulletTime;
	}
	 

	public void StopFire(){
		CancelInvoke ("ShootFireBullet");
	}
}
