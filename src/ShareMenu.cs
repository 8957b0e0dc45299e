/*
 * A Unity component class with no fields or methods of its own.
 */
using UnityEngine;

public class ShareMenu : MonoBehaviour
{
}
