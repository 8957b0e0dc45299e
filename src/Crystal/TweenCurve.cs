using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// A curve asset: Keys are its values at evenly spaced points from 0 to 1, joined by straight
    /// lines. Without keys it is the straight line from 0 to 1.
    /// </summary>
    [CreateAssetMenu(fileName = "TweenCurve", menuName = "Crystal/Tween Curve")]
    public class TweenCurve : ScriptableObject
    {
        public float[] Keys = { 0f, 1f };

        public float Evaluate(float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            if (Keys == null || Keys.Length < 2)
            {
                return t;
            }

            float pos = t * (Keys.Length - 1);
            int i = Mathf.Min((int)pos, Keys.Length - 2);
            return Keys[i] + (Keys[i + 1] - Keys[i]) * (pos - i);
        }
    }
}
