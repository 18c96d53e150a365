/*
 * Event channel whose Publish raises OnWaterStateChanged with no payload, doing nothing when
 * nobody is subscribed.
 */
using Harmony;
using UnityEngine;

[Findable("WaterEventChannel")]
public class WaterStateChangedEventChannel : EventChannel
{
    public event EventHandler OnWaterStateChanged;

    public override void Publish()
    {
        OnWaterStateChanged?.Invoke();
    }

}
