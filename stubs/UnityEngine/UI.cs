// Stand-in for the Unity engine's UI (UnityEngine.UI.Image, Text, Selectable, Button, SpriteState, Scrollbar,
// CanvasScaler): components that keep their state; nothing is drawn and no pointer reaches them.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private bool m_RaycastTarget = true;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
    }

    public class Text : MonoBehaviour
    {
        [SerializeField] private string m_Text = string.Empty;

        /// <summary>
        /// Setting null keeps null here, while Unity's Text stores an empty string.
        /// </summary>
        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public struct SpriteState
    {
        [SerializeField] private Sprite m_HighlightedSprite;
        [SerializeField] private Sprite m_PressedSprite;
        [SerializeField] private Sprite m_DisabledSprite;

        public Sprite highlightedSprite { get { return m_HighlightedSprite; } set { m_HighlightedSprite = value; } }
        public Sprite pressedSprite { get { return m_PressedSprite; } set { m_PressedSprite = value; } }
        public Sprite disabledSprite { get { return m_DisabledSprite; } set { m_DisabledSprite = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private SpriteState m_SpriteState;
        [SerializeField] private bool m_Interactable = true;

        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; } }
        /// <summary>
        /// The setter only stores the flag; Unity's Selectable also runs its state transition, such
        /// as showing the disabled sprite.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
        [SerializeField] private UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;

        /// <summary>The handle's position, kept within 0..1.</summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        [SerializeField] private int m_DragThreshold = 10;

        /// <summary>The event system enabled last.</summary>
        public static EventSystem current { get; set; }

        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
