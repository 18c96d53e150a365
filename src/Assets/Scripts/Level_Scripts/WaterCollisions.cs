/*
 * Changes the movement of any IMoveable object that passes through the water trigger. On entry the
 * object is slowed and gets lower gravity. On exit, only a living IHurtable object moves forward
 * again with normal gravity.
 */
using Harmony;
using UnityEngine;

public class WaterCollisions : MonoBehaviour
{
  [SerializeField]
  float xWaterSlowDown = 0.7f;

  /// <summary>
  /// Has no default, so it is 0 unless set in the inspector.
  /// </summary>
  [SerializeField]
  float normalGravity;

  [SerializeField]
  float gravityInWater = 0.5f;

  void OnTriggerEnter2D(Collider2D other)
  {
    var moveable = other.gameObject.GetComponent<IMoveable>();
    if (moveable != null)
    {
      moveable.SlowDown(xWaterSlowDown);
      moveable.SetGravity(gravityInWater);
    }
  }

  void OnTriggerExit2D(Collider2D other)
  {
    var moveable = other.gameObject.GetComponent<IMoveable>();
    var hurtable = other.gameObject.GetComponent<IHurtable>();
    // Dead objects and objects with no IHurtable keep the water gravity after they leave.
    if (moveable != null && hurtable != null && !hurtable.IsDead)
    {
      moveable.MoveForward();
      moveable.SetGravity(normalGravity);
    }
  }
}
