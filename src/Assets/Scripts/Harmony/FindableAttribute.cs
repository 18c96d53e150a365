using System;

namespace Harmony
{
    // Marks a component that Finder finds by the tag of its GameObject.
    [AttributeUsage(AttributeTargets.Class)]
    public class FindableAttribute : Attribute
    {
        public FindableAttribute(string tag)
        {
        }
    }
}
