/*
 * Shows the player's healing effect for one second, then hides it.
 */
using System.Collections;
using UnityEngine;

public static class RestoreHealth 
{
    public static IEnumerator restoreHealth(Player player)
    {
        player.restoreHealthAnimation.SetActive(true);
        yield return new WaitForSeconds(1);

        player.restoreHealthAnimation.SetActive(false);
    }

}
