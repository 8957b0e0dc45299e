using UnityEngine;

/// <summary>
/// A component with no members; it adds no behaviour of its own.
/// </summary>
public class GameOverMenu : MonoBehaviour
{
}
