/*
 * Deactivate destroys this whole object, which takes effect after the current frame.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public void Deactivate()
    {
        Destroy(gameObject);
    }
}
