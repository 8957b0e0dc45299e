using UnityEngine;
using UnityEngine.EventSystems;

namespace Crystal
{
    public static class XInput
    {
        /// <summary> A drag starts after the pointer moves this far, in centimetres. </summary>
        private const float DragCm = 0.5f;

        /// <summary>
        /// Sets the event system's drag threshold to the same physical length on every screen; left
        /// as it is when there is no event system or the screen's dpi is unknown (0).
        /// </summary>
        public static void PxlThreshOverride()
        {
            EventSystem system = EventSystem.current;
            if (system != null && Screen.dpi > 0f)
            {
                system.pixelDragThreshold = (int)(Screen.dpi * DragCm / 2.54f);
            }
        }
    }
}
