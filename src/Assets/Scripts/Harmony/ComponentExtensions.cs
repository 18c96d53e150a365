/*
 * Gives any component a Parent() shortcut to its transform's parent.
 */
using UnityEngine;

namespace Harmony
{
    public static class ComponentExtensions
    {
        public static Transform Parent(this Component component)
        {
            return component.transform.parent;
        }
    }
}
