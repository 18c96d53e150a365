/*
 * Finds two event channel components by scene tag on first access and caches them in static
 * fields. Later accesses skip the scene search until the cached component is destroyed.
 */
using UnityEngine;

namespace Harmony
{
    public static class Finder
    {
        private static TimmyDeathEventChannel findableTimmyDeathEventChannel;

        public static TimmyDeathEventChannel TimmyDeathEventChannel
        {
            get
            {
                // Unity's bool conversion treats a destroyed component as false, so a stale cache
                // triggers a fresh search. A failed search stores null and is retried on the next
                // access.
                if (!findableTimmyDeathEventChannel)
                {
                    findableTimmyDeathEventChannel = FindWithTag<TimmyDeathEventChannel>("DeathEventChannel");
                }

                return findableTimmyDeathEventChannel;
            }
        }

        private static WaterStateChangedEventChannel findableWaterStateChangedEventChannel;

        public static WaterStateChangedEventChannel WaterStateChangedEventChannel
        {
            get
            {
                if (!findableWaterStateChangedEventChannel)
                {
                    findableWaterStateChangedEventChannel = FindWithTag<WaterStateChangedEventChannel>("WaterEventChannel");
                }

                return findableWaterStateChangedEventChannel;
            }
        }

        /// <summary>
        /// Returns null when no active object carries the tag. Otherwise it returns whatever
        /// GetComponent gives for T on the first match. GameObject.FindWithTag throws if the tag is
        /// not defined in the project.
        /// </summary>
        public static T FindWithTag<T>(string tag) where T : class
        {
            var foundGameObject = GameObject.FindWithTag(tag);

            return foundGameObject == null ? null : foundGameObject.GetComponent<T>();
        }
    }
}
