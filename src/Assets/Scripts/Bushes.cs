/*
 * Hides any moving object that enters the trigger: it stops, becomes invisible for two seconds,
 * reappears, and resumes moving 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bushes : MonoBehaviour
{
   private void OnTriggerEnter2D(Collider2D other)
   {
      IMoveable otherMoveable = other.gameObject.GetComponent<IMoveable>();
      if (otherMoveable != null)
      {
         // Only an object with a Timmy component gets the bushes flag; the null-conditional skips
         // it for other movers.
         other.gameObject.GetComponent<Timmy>()?.SetBushes(true);
         SpriteRenderer otherRenderer = other.gameObject.GetComponent<SpriteRenderer>();
         StartCoroutine(BushFall(other.gameObject, otherMoveable, otherRenderer));
      
      }
   }

   /// <summary>
   /// The same sound plays on hiding and again on reappearing, and the object stays stopped while
   /// visible before MoveForward.
   /// </summary>
   private IEnumerator BushFall(GameObject other, IMoveable otherMoveable, SpriteRenderer otherRenderer)
   {
      otherMoveable.Stop();
      gameObject.GetComponent<AudioSource>().Play();
      otherRenderer.enabled = false;
      yield return new WaitForSeconds(2);
      otherRenderer.enabled = true;
      gameObject.GetComponent<AudioSource>().Play();
      yield return new WaitForSeconds(1.5f);
      otherMoveable.MoveForward();
      other.gameObject.GetComponent<Timmy>()?.SetBushes(false);
   }
}
