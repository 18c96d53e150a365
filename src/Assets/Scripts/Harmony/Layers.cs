/*
 * Builds one bit mask per named layer when the class is first used, for raycasts, overlap queries
 * and layer checks elsewhere.
 */
using UnityEngine;

namespace Harmony
{
    public static class Layers
    {
        /// <summary>
        /// LayerMask.GetMask returns 0 for a name missing from the project's layer settings. A
        /// renamed layer therefore yields an empty mask that silently matches nothing.
        /// </summary>
        public static readonly LayerMask Timmy = LayerMask.GetMask("Timmy");
        public static readonly LayerMask Vegetation = LayerMask.GetMask("Vegetation");
        public static readonly LayerMask Default = LayerMask.GetMask("Default");
        public static readonly LayerMask Clickable = LayerMask.GetMask("Clickable");
        public static readonly LayerMask TransparentFX = LayerMask.GetMask("TransparentFX");
        public static readonly LayerMask Swinging = LayerMask.GetMask("Swinging");
        public static readonly LayerMask Dragged = LayerMask.GetMask("Dragged");
        public static readonly LayerMask Water = LayerMask.GetMask("Water");
        /// <summary>
        /// Each field holds a mask with one bit set at the layer's index, not the index itself.
        /// Test a gameObject.layer against it with (1 &lt;&lt; layer) &amp; mask, and combine masks
        /// with |.
        /// </summary>
        public static readonly LayerMask Ground = LayerMask.GetMask("Ground");
        public static readonly LayerMask UI = LayerMask.GetMask("UI");
        public static readonly LayerMask Draggable = LayerMask.GetMask("Draggable");
        public static readonly LayerMask Enemy = LayerMask.GetMask("Enemy");
        public static readonly LayerMask Ice = LayerMask.GetMask("Ice");
        public static readonly LayerMask Sensor = LayerMask.GetMask("Sensor");
        public static readonly LayerMask Floor = LayerMask.GetMask("Floor");
        public static readonly LayerMask Moss = LayerMask.GetMask("Moss");
    }
}
