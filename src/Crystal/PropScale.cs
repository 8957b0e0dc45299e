using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Scales its transform from its scale at Set to the target over the given time, paced by the
    /// curve; Play(-1) scales it back.
    /// </summary>
    public class PropScale : MonoBehaviour
    {
        private TweenCurve Curve;
        private float Duration;
        private bool Loop;
        private Vector3 From;
        private Vector3 Target;
        private int Dir;
        private float Progress;

        /// <summary> With loop, a finished run starts again from its beginning. </summary>
        public void Set(TweenCurve curve, float time, bool loop, Vector3 target)
        {
            Curve = curve;
            Duration = time;
            Loop = loop;
            From = transform.localScale;
            Target = target;
        }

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

            Progress = Duration > 0f ? Mathf.Clamp(Progress + Dir * Time.deltaTime / Duration, 0f, 1f) : (Dir > 0 ? 1f : 0f);
            float k = Curve != null ? Curve.Evaluate(Progress) : Progress;
            transform.localScale = From + (Target - From) * k;

            if ((Dir > 0 && Progress == 1f) || (Dir < 0 && Progress == 0f))
            {
                if (Loop)
                {
                    Progress = Dir > 0 ? 0f : 1f;
                }
                else
                {
                    Dir = 0;
                }
            }
        }
    }
}
