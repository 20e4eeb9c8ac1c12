/*
 * Rolls a chance to spawn a pickup at a given position.
 */
using UnityEngine;

public class DropItem : MonoBehaviour
{
    public static float dropChance = 5f;

    public static void DropCollectableItem(Transform transform, GameObject dropItem)
    {
        // The integer Range returns 0 to 99, so with dropChance 5 the rolls 0 through 5 pass: six
        // in a hundred.
        if (Random.Range(0, 100) <= dropChance)
        {
            Instantiate(dropItem, transform.position, Quaternion.identity);
        }
    }    
}
