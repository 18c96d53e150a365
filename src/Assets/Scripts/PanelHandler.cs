using UnityEngine;

public class PanelHandler : MonoBehaviour
{
    public void Deactivate()
    {
        // Hides only this panel; showing it again is up to whoever activates it.
        gameObject.SetActive(false);
    }
}
