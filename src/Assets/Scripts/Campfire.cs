/*
 * Fetches the object's Animator at start; its trigger handler does nothing.
 */
using UnityEngine;

public class Campfire : MonoBehaviour
{
    [SerializeField] private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
    }
}
