/*
 * Declares nothing, so the object gets no behaviour from this.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
}
