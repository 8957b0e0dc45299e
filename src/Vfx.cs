using UnityEngine;

/// <summary>
/// Holds the effect prefabs of the scene for the code that spawns them.
/// </summary>
public class Vfx : MonoBehaviour
{
    [SerializeField] private GameObject Teleport;
    [SerializeField] private GameObject Fireworks;

    public static GameObject PfbTeleport { get; private set; }
    public static GameObject PfbFireworks { get; private set; }

    private void Awake()
    {
        PfbTeleport = Teleport;
        PfbFireworks = Fireworks;
    }
}
