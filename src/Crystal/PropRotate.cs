using UnityEngine;

namespace Crystal
{
    /// <summary> Turns its transform at a steady speed, in degrees per second on each axis. </summary>
    public class PropRotate : MonoBehaviour
    {
        private Vector3 Speed;

        public void Set(Vector3 speed)
        {
            Speed = speed;
        }

        private void Update()
        {
            transform.Rotate(Speed * Time.deltaTime);
        }
    }
}
