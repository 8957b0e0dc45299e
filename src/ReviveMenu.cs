/*
 * An empty component: no fields or methods, so no behaviour.
 */
using UnityEngine;

public class ReviveMenu : MonoBehaviour
{
}
