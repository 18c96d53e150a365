/*
 * Clickable arrow that starts hidden and forwards a click to the Elevator on its parent, choosing
 * down or up by its own tag.
 */
using Harmony;
using UnityEngine;

public class ArrowKey : MonoBehaviour, IClickable
{
    GameObject currentElevator;
    
    void Start()
    {
        // The parent is read before the arrow deactivates itself.
        currentElevator = this.Parent().gameObject;
        gameObject.SetActive(false);        
    }

    public void OnClick()
    {
        if(gameObject.CompareTag("DownArrow")){
            currentElevator.GetComponent<Elevator>().MoveDown();
        }else if (gameObject.CompareTag("UpArrow"))
        {
            currentElevator.GetComponent<Elevator>().MoveUp();
        }
    }
}
