/*
 * Spins the object every frame at constant per-axis speeds in degrees per second, because each
 * speed is scaled by the frame time.
 */
using UnityEngine;

namespace Code.Components
{
    /// <summary>
    /// Rotate the transform.
    /// </summary>
    public class RotateTransform : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The speed to rotate on the x-axis.")]
        private float xAxisRotationSpeed;
        [SerializeField]
        [Tooltip("The speed to rotate on the y-axis.")]
        private float yAxisRotationSpeed;
        [SerializeField]
        [Tooltip("The speed to rotate on the z-axis.")]
        private float zAxisRotationSpeed;

        public void Update()
        {
            // The three Rotate calls apply x, then y, then z, each from the orientation the
            // previous one left; a y speed of 90 turns a quarter each second.
            transform.Rotate(Vector3.right * (xAxisRotationSpeed * Time.deltaTime));
            transform.Rotate(Vector3.up * (yAxisRotationSpeed * Time.deltaTime));
            transform.Rotate(Vector3.forward * (zAxisRotationSpeed * Time.deltaTime));
        }
    }
}
