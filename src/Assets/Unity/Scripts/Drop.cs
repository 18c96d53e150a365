/*
 * Clicking applies gravityScale so the body falls. An object named Stick also plays its sound,
 * once only, guarded by stickIsBroken.
 */
using UnityEngine;

public class Drop : MonoBehaviour, IClickable
{
    [SerializeField] private float gravityScale = 2f;
    private bool stickIsBroken = false;
    public void OnClick()
    {
        GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        if (gameObject.name == "Stick" && !stickIsBroken)
        {
            GetComponent<AudioSource>().Play();
            stickIsBroken = true;
        }
    }
}
