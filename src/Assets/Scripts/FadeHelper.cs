/*
 * Blinks a sprite: alpha drops to fade, returns to 1, drops again and returns. Each step is held
 * for time seconds, so the blink lasts three times time.
 */
using System.Collections;
using UnityEngine;

public static class FadeHelper
{
    public static IEnumerator FadeOut(SpriteRenderer spriteRenderer, float fade, float time)
    {
        // The color is read once, so only alpha changes between the writes.
        Color color = spriteRenderer.material.color;
        color.a = fade;

        spriteRenderer.material.color = color;
        yield return new WaitForSeconds(time);
        color.a = 1f;
        spriteRenderer.material.color = color;
        yield return new WaitForSeconds(time);

        color.a = fade;

        spriteRenderer.material.color = color;
        yield return new WaitForSeconds(time);
        color.a = 1f;
        spriteRenderer.material.color = color;
    }
}
