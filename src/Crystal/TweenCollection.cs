using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Crystal
{
    /// <summary>
    /// The tweens of one menu or effect, run together. Only their timing is kept here (the drawing
    /// is not rebuilt): an outro ends after OutTime and then raises OnOutEnd, which prefabs wire to
    /// their Deactivate.
    /// </summary>
    public class TweenCollection : MonoBehaviour
    {
        public float InTime;
        public float OutTime;
        public UnityEvent OnOutEnd = new UnityEvent();

        /// <summary> True from the start of an outro until the next intro. </summary>
        public bool IsOut { get; private set; }

        public void RunTweenIns()
        {
            IsOut = false;
        }

        public void RunTweenOuts()
        {
            IsOut = true;
            StartCoroutine(EndOut());
        }

        public void RunTweenLoops()
        {
        }

        public float GetMaxInTime()
        {
            return InTime;
        }

        public float GetMaxOutTime()
        {
            return OutTime;
        }

        private IEnumerator EndOut()
        {
            yield return new WaitForSeconds(OutTime);
            OnOutEnd.Invoke();
        }
    }
}
