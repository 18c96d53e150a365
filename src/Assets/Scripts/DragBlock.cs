/*
 * Tints its sprite translucent red while an object on the Dragged layer touches it and sets alpha
 * back to 0 when one leaves.
 */
using UnityEngine;

public class DragBlock : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Dragged"))
        {
            gameObject.GetComponent<SpriteRenderer>().color =  new Color(0.5f, 0f, 0f, 0.2f);
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        // Draggable is checked too because a released object is put back on that layer, so its
        // exit may arrive with the new layer.
        if (other.gameObject.layer == LayerMask.NameToLayer("Dragged") || other.gameObject.layer == LayerMask.NameToLayer("Draggable"))
        {
            gameObject.GetComponent<SpriteRenderer>().color =  new Color(0.5f, 0f, 0f, 0f);
        }
    }
}
