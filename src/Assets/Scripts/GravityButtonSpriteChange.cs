/*
 * Toggles the button image on each call: the first call shows Down, the next Up, and so on, with
 * no link to the gravity state other than being called once per accepted flip.
 */
using UnityEngine;
using UnityEngine.UI;

public class GravityButtonSpriteChange : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite Up;
    [SerializeField] private Sprite Down;
    
    private bool pressed = false;
    
    public void GravityButtonClicked()
    {
        if (!pressed)
        {
            pressed = !pressed;
            image.sprite = Down;
        }
        else
        {
            pressed = !pressed;
            image.sprite = Up;
        }
    }
}
