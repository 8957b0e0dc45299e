/*
 * An empty component that Scene adds to the PfbCloudSave prefab of the canvas.
 */
using UnityEngine;

public class CloudSave : MonoBehaviour
{
}
