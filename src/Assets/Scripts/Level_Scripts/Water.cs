/*
 * Switches a water body between liquid and ice each time the water-state event fires. A child zone
 * reports which objects are in the water. Freezing makes their rigidbodies static, stops any that
 * can move and calls DieByWater(true) on those that can also be hurt. The surface then becomes a
 * visible, solid collider on the Ice layer. Thawing undoes this and turns the frozen bodies
 * dynamic again.
 */
using System.Collections.Generic;
using Harmony;
using UnityEngine;

public class Water : MonoBehaviour
{
  List<GameObject> objectsInWater = new List<GameObject>();
  List<GameObject> frozenObjects = new List<GameObject>();
  /// <summary>
  /// Starts false and flips on every event, so the state only stays correct if events keep
  /// alternating from liquid.
  /// </summary>
  bool isFrozen;

  void Start()
  {
    isFrozen = false;
    // Liquid water is drawn by nothing here; the sprite shows only as ice.
    GetComponent<SpriteRenderer>().enabled = false;
    Finder.WaterStateChangedEventChannel.OnWaterStateChanged += ChangeState;
  }

  void OnDestroy()
  {
    Finder.WaterStateChangedEventChannel.OnWaterStateChanged -= ChangeState;
  }

  void ChangeState()
  {
    // There is no target state, so each event toggles.
    isFrozen = !isFrozen;

    if(isFrozen)
    {
      FreezeObjects();
      gameObject.GetComponent<SpriteRenderer>().enabled = true;
      gameObject.GetComponent<Collider2D>().isTrigger = false;
      gameObject.layer = LayerMask.NameToLayer("Ice");
    }else
    {
      gameObject.GetComponent<SpriteRenderer>().enabled = false;
      gameObject.GetComponent<Collider2D>().isTrigger = true;
      gameObject.layer = LayerMask.NameToLayer("Water");
      UnFreezeObjects();
    }
  }

  void UnFreezeObjects()
  {
    foreach(GameObject frozenObject in frozenObjects)
    {
      frozenObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    // Emptied after thawing so the next freeze records only the objects in the water at that time.
    frozenObjects.Clear();
  }

  void FreezeObjects()
  {
    foreach(GameObject objectInWater in objectsInWater)
    {
      if(!frozenObjects.Contains(objectInWater))
      {
        frozenObjects.Add(objectInWater);
      }
      objectInWater.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
      var moveable = objectInWater.gameObject.GetComponent<IMoveable>();
      var hurtable = objectInWater.gameObject.GetComponent<IHurtable>();
      // An object that can be hurt but cannot move is made static but is never told it died.
      if(moveable != null )
      {
        moveable.Stop();
        if(hurtable != null)
        {
          hurtable.DieByWater(true);
        }
      }   
    }
  }

  public void AddObjectToWater(GameObject objectInWater)
  {
    // Repeated enter reports are ignored, so each object is frozen once per freeze.
    if (!objectsInWater.Contains(objectInWater))
    {
      objectsInWater.Add(objectInWater);
    }
  }

  public void RemoveObjectFromWater(GameObject objectOutOfWater)
  {
    if (objectsInWater.Contains(objectOutOfWater))
    {
      objectsInWater.Remove(objectOutOfWater);
    }
  }

  void OnTriggerEnter2D(Collider2D other) 
  {
    // The sound plays only for the "Timmy" tag while the water is liquid.
    if(other.gameObject.CompareTag("Timmy") && !isFrozen)
    {
      gameObject.GetComponent<AudioSource>().Play();
    }
  }
}
