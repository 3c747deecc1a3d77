/*
 * Counts as collected on contact with any 2D trigger, passing its amounts and screen position to
 * the collection effect, then removes itself.
 */
using UnityEngine;

/// <summary>
/// 收集道具
/// </summary>
public class CollectableItem : MonoBehaviour
{

    [Tooltip("The amount of item collect")]
    public int _quantity = 1;
    public int _addCount = 1;

    //check the trigger
    private void OnTriggerEnter2D(Collider2D other)
    {
        CollectingEffectController.s_instance.CollectItemAtPosition(_quantity, Camera.main.WorldToScreenPoint(transform.position), _addCount, Color.yellow);
        Destroy(gameObject);
    }
}
