/*
 * Sets the animator's activated flag on any collision, and plays a sound only when Timmy is the
 * one hitting it. EndAnimation clears the flag. The serialized animator is replaced in Start by
 * the one on this object.
 */
using UnityEngine;

public class Spring : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        animator.SetBool(Harmony.AnimatorParameters.activated, true);
        if (other.gameObject.CompareTag("Timmy"))
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void EndAnimation()
    {
        animator.SetBool(Harmony.AnimatorParameters.activated, false);
    }
}
