using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    public static class Util
    {
        /// <summary> Sets the scrollbar's value once the given number of frames has passed. </summary>
        public static IEnumerator ScrollAfter(int frames, Scrollbar scrollbar, float value)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }
            scrollbar.value = value;
        }

        /// <summary> Rounds a positive value up to a multiple of step, e.g. (12, 5) gives 15. </summary>
        public static int RoundUp(int value, int step)
        {
            return (value + step - 1) / step * step;
        }

        /// <summary> True when value lies between min and max, both included. </summary>
        public static bool IsInRange(TimeSpan value, TimeSpan min, TimeSpan max)
        {
            return value >= min && value <= max;
        }

        public static string ListToString<T>(IEnumerable<T> list, string separator)
        {
            return string.Join(separator, list);
        }

        public static GameObject LoadResourceGO(string path)
        {
            return Resources.Load<GameObject>(path);
        }

        public static RuntimeAnimatorController LoadResourceRAC(string path)
        {
            return Resources.Load<RuntimeAnimatorController>(path);
        }

        /// <summary> True when running in the Unity editor on a desktop platform. </summary>
        public static bool IsStandaloneEditor()
        {
            return Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.LinuxEditor;
        }
    }
}
