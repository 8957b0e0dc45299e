using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Turns its transform by Angle degrees times the curve's value over Duration seconds; a curve
    /// that ends at 0 brings it back where it started.
    /// </summary>
    public class PropRotateCurve : MonoBehaviour
    {
        [SerializeField] private Vector3 Angle = new Vector3(0f, 0f, 90f);
        [SerializeField] private float Duration = 0.5f;
        [SerializeField] private TweenCurve Curve;

        private int Dir;
        private float Progress;

        /// <summary> Each play runs from its start: 1 turns forward, -1 back. </summary>
        public void Play(int dir)
        {
            Dir = dir;
            Progress = dir > 0 ? 0f : 1f;
        }

        private void Update()
        {
            if (Dir == 0)
            {
                return;
            }

            float last = Evaluate(Progress);
            Progress = Duration > 0f ? Mathf.Clamp(Progress + Dir * Time.deltaTime / Duration, 0f, 1f) : (Dir > 0 ? 1f : 0f);
            transform.Rotate(Angle * (Evaluate(Progress) - last));

            if (Progress == 0f || Progress == 1f)
            {
                Dir = 0;
            }
        }

        private float Evaluate(float t)
        {
            return Curve != null ? Curve.Evaluate(t) : t;
        }
    }
}
