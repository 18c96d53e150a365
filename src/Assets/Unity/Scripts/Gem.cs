/*
 * Kills any IHurtable that touches it, and grants the gem achievement when that object is tagged
 * Timmy.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        other.gameObject.GetComponent<IHurtable>()?.Die();

        if(other.CompareTag("Timmy"))
            GameObject.Find("Achievements").GetComponent<Achievements>().GotGemAchievement();
    }
}
