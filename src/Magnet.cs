/*
 * Pulls coins once a magnet pickup is touched. Each frame, while isMagnet is set, it flags every
 * "Coin" collider within magnetScope so the coin starts moving.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public int magnetScope;
    public bool isMagnet;

    void Start()
    {
    }

    void Update()
    {
        if (isMagnet)
        {
            Collider2D[] allCoin = Physics2D.OverlapCircleAll(this.transform.position, magnetScope);

            foreach (Collider2D item in allCoin)
            {
                if (item.tag.Equals("Coin"))
                {
                    item.GetComponent<CoinMoveController>().isCanMove = true;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Magnet"))
        {
            isMagnet = true;
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.EAT_COIN);
            Destroy(other.gameObject);
        }
    }
}
