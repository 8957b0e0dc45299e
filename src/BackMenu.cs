using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A menu that the Back key closes: on waking it pushes OnBack, which its prefab wires to the
/// menu's Deactivate, onto MainCanvas's back stack.
/// </summary>
public abstract class BackMenu : MonoBehaviour
{
    public UnityEvent OnBack = new UnityEvent();

    protected virtual void Awake()
    {
        MainCanvas.PushBackMenu(OnBack);
    }

    /// <summary> Destroys this gameobject </summary>
    public void Deactivate()
    {
        Destroy(gameObject);
    }
}
