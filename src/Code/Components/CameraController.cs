using UnityEngine;
using UnityEngine.InputSystem;

namespace Code.Components
{
    /// <summary>
    /// Manages camera movement around the scene.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("How fast the camera rotates")]
        private float rotationSpeed;
        [SerializeField]
        [Tooltip("How fast the camera zooms.")]
        private float zoomSpeed;
        [SerializeField]
        [Tooltip("The minimum value to which the camera can zoom into.")]
        private float zoomMin;
        [SerializeField]
        [Tooltip("The maximum value to which the camera can zoom out to.")]
        private float zoomMax;

        private Camera _controlledCamera;
        private float _rigRotateDirection;
        private Vector3 _cameraTargetPosition;

        /// <summary>
        /// Sets up component references.
        /// </summary>
        public void Awake()
        {
            // The first camera found among this object and its children is the one controlled;
            // with none, indexing throws.
            Camera[] cameras = GetComponentsInChildren<Camera>();
            _controlledCamera = cameras[0];
            _controlledCamera.transform.LookAt(transform);
            // Zoom works on this target, starting from the camera's placed offset so the first
            // FixedUpdate does not move it.
            _cameraTargetPosition = _controlledCamera.transform.localPosition;
        }
        
        /// <summary>
        /// Physically updates the scene.
        /// </summary>
        public void FixedUpdate()
        {
            // Position is applied every physics step from the stored target, so zoom input never
            // moves the camera directly.
            _controlledCamera.transform.localPosition = _cameraTargetPosition;
            // Rotation scales by the fixed step, so speed is in degrees per second regardless of
            // frame rate.
            transform.Rotate(transform.up, _rigRotateDirection * rotationSpeed * Time.fixedDeltaTime);
        }

        /// <summary>
        /// Reacts to the camera being rotated in input. Simply stores the rotation direction to be used in FixedUpdate.
        /// </summary>
        /// <param name="context">The given context of the input.</param>
        public void OnRotateRig(InputAction.CallbackContext context)
        {
            _rigRotateDirection = context.ReadValue<float>();
        }

        /// <summary>
        /// Reacts to the Camera being zoomed in input.
        /// </summary>
        /// <param name="context">The given context of the input.</param>
        public void OnZoomCamera(InputAction.CallbackContext context)
        {
            // A scroll event with no vertical component does nothing.
            if (context.ReadValue<Vector2>().y == 0)
            {
                return;
            }
            // The camera's local position is in the rig's space, whose origin is the rig's center.
            Vector3 directionToRigCenter = (Vector3.zero - _controlledCamera.transform.localPosition).normalized;
            if (context.ReadValue<Vector2>().y > 0)
            {
                // Limits are checked before the step, so the distance can pass zoomMin or zoomMax
                // by up to one zoomSpeed.
                if (_cameraTargetPosition.magnitude > zoomMin)
                {
                    _cameraTargetPosition += directionToRigCenter * zoomSpeed;
                }
            }
            else
            {
                if (_cameraTargetPosition.magnitude < zoomMax)
                {
                    _cameraTargetPosition -= directionToRigCenter * zoomSpeed;
                }
            }
        }
    }
}
