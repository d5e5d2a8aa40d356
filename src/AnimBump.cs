/*
 * Fires the Bump trigger on the assigned Animator, caching the trigger hash at Start.
 */
using UnityEngine;

public class AnimBump : MonoBehaviour
{
    [SerializeField]
    Animator animRef;

    int hash = -1;

    void Start()
    {
        hash = Animator.StringToHash("Bump");
    }

    public void Bump()
    {
        animRef.SetTrigger(hash);
    }
}
