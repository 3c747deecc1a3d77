/*
 * Once isCanMove is set, moves toward the PlayerTrigger-tagged object at speed units per second,
 * finding that target again each frame, and destroys itself on touching a PlayerTrigger collider.
 */
using UnityEngine;

public class CoinMoveController : MonoBehaviour {
	private GameObject target;

	public bool isCanMove = false;

	public float speed = 50F;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (isCanMove) {
			target = GameObject .FindGameObjectWithTag("PlayerTrigger");
			//获取当前游戏对象位置  
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime * speed);  
		}

	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals("PlayerTrigger")) {
			Destroy (this.gameObject);
		}
	}
}
