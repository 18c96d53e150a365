/*
 * Base component whose subclasses each announce an event through Publish.
 */
using UnityEngine;

namespace Harmony
{
    public abstract class EventChannel : MonoBehaviour
    {
        public abstract void Publish();
    }
}
