/*
 * Event channel whose Publish raises OnDeath for all subscribers and does nothing when none are
 * attached.
 */
using Harmony;
using UnityEngine;

[Findable("DeathEventChannel")]
public class TimmyDeathEventChannel : EventChannel
{
    public event EventHandler OnDeath;
    
    public override void Publish()
    {
       OnDeath?.Invoke();
    }
}
