using UnityEngine;

/// <summary> The prize screen's camera; it zooms in on the reward once it spawns. </summary>
public class PrizeCamera : MonoBehaviour
{
    public bool IsZoomed { get; private set; }

    public void ZoomIn()
    {
        IsZoomed = true;
    }
}
