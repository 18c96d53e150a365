/*
 * Marks Timmy as in moss while inside the trigger, and plays this object's sound on entry. Timmy's
 * fall check skips death while this flag is set.
 */
using UnityEngine;

public class Moss : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Timmy"))
        {
            other.gameObject.GetComponent<Timmy>().SetMoss(true);
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Timmy"))
        {
            other.gameObject.GetComponent<Timmy>().SetMoss(false);
        }
    }
}
