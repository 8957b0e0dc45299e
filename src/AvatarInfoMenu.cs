/*
 * An empty component that Scene adds to the PfbAvatarInfoMenu prefab of the canvas.
 */
using UnityEngine;

public class AvatarInfoMenu : MonoBehaviour
{
}
