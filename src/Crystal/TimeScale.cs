/*
 * Sets Unity's global time scale; 0 also halts WaitForSeconds waits.
 */
using UnityEngine;

namespace Crystal
{
    public static class TimeScale
    {
        public static void Set(float value)
        {
            Time.timeScale = value;
        }
    }
}
