// Stand-in for the Unity engine (UnityEngine.Coroutine, YieldInstruction, WaitForSeconds): a routine that a
// MonoBehaviour runs step by step, one step per frame or after a wait.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator Routine;
        internal bool Done;
        private int StepFrame;
        private double ResumeAt;
        private Coroutine WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }

        /// <summary>Its wait is over: a later frame, and the game time or the awaited coroutine reached.</summary>
        internal bool Ready
        {
            get
            {
                return Time.Frames > StepFrame &&
                    ((object)WaitFor != null ? WaitFor.Done : Time.Now + 1e-5 >= ResumeAt);
            }
        }

        /// <summary>
        /// Runs to the next yield: null (or any other value) waits a frame, WaitForSeconds waits scaled game time,
        /// a Coroutine or an IEnumerator (started as a coroutine) waits for that routine to end.
        /// </summary>
        internal void Step()
        {
            StepFrame = Time.Frames;
            WaitFor = null;
            ResumeAt = 0;
            object current;
            try
            {
                if (!Routine.MoveNext())
                {
                    Done = true;
                    return;
                }
                current = Routine.Current;
            }
            catch (Exception e)
            {
                Done = true;
                Scene.LogException(e);
                return;
            }
            if (current is WaitForSeconds wait)
            {
                ResumeAt = Time.Now + wait.Seconds;
            }
            else if (current is Coroutine co)
            {
                WaitFor = co;
            }
            else if (current is IEnumerator nested && !Done)
            {
                WaitFor = Owner.StartCoroutine(nested);
            }
        }
    }
}
