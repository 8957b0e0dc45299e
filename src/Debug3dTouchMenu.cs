/*
 * Holds no fields or methods, so it adds no behaviour itself.
 */
using UnityEngine;

public class Debug3dTouchMenu : MonoBehaviour
{
}
