using UnityEngine;

namespace Crystal
{
    /// <summary> Debug key input; FeedbackManager switches it off while feedback is open. </summary>
    public class DebugInput : MonoBehaviour
    {
    }
}
