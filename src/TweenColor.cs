/*
 * Runs a coroutine that colours a sprite along a gradient, forward or reversed; ResetTween sets
 * the sprite back to white.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TweenColor : MonoBehaviour
{
    [SerializeField]
    Gradient ColorGradient;
    [SerializeField]
    SpriteRenderer SpriteRef;
    [SerializeField]
    float Speed = 2;

    float progress = 0;

    [ContextMenu("ResetTween")]
    public void ResetTween()
    {
        progress = 0;
        SpriteRef.color = Color.white;
        
    }

    [ContextMenu("TweenRight")]
    public void TweenRight()
    {
        // StartCoroutine fails on an inactive object, so inactive ones skip the tween.
        if (this.isActiveAndEnabled)
        {
            StartCoroutine(DoTween(false));
        }
    }

    [ContextMenu("TweenLeft")]
    public void TweenLeft()
    {

        if (this.isActiveAndEnabled)
        {
            StartCoroutine(DoTween(true));
        }
    }

    IEnumerator DoTween(bool back)
    {
        progress = 0;

        // Progress grows by deltaTime times Speed before each evaluation, so with Speed 2 the
        // sweep takes about half a second; reversed runs evaluate 1 minus progress.
        while (progress <= 1f)
        {
            progress += Time.deltaTime * Speed;
            float tmp = progress;

            if (back)
            {
                tmp = 1f - tmp;
            }

            SpriteRef.color = ColorGradient.Evaluate(tmp);

            yield return null;
        }
    }

}
