/*
 * Toggles the button image on each call: the first call shows Down, the next Up, and so on, once
 * per water toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterButtonSpriteChange : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite Up;
    [SerializeField] private Sprite Down;
    
    private bool pressed = false;
    
    public void WaterButtonClicked()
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
