/*
 * An empty component that Scene adds to the PfbCompete prefab of the canvas.
 */
using UnityEngine;

public class CompeteMenu : MonoBehaviour
{
}
