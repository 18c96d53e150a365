/*
 * Passes its collider's enter and exit events to the Water component on its parent, which decides
 * what to freeze.
 */
using Harmony;
using UnityEngine;

public class WaterZone : MonoBehaviour
{
  GameObject currentWater;

  void Start()
  {
    // The parent is cached once, but the Water component is looked up again on every event.
    currentWater = this.Parent().gameObject;
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    currentWater.GetComponent<Water>().AddObjectToWater(other.gameObject);
  }

  void OnTriggerExit2D(Collider2D other)
  {
    currentWater.GetComponent<Water>().RemoveObjectFromWater(other.gameObject);
  }
}
