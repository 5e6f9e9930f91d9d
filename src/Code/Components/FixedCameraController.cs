using System.Collections.Generic;
using UnityEngine;

namespace Code.Components
{
    /// <summary>
    /// Manages the application of the Cameras Per Terrarium.
    /// </summary>
    public class FixedCameraController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("The free look camera.")]
        private CameraController freeLookCamera;
        [SerializeField]
        [Tooltip("List of Fixed position Cameras")]
        private List<Camera> fixedPositionCameras;
        
        /// <summary>
        /// Kept empty; setup happens in Start.
        /// </summary>
        public void Awake()
        {

        }

        /// <summary>
        /// When the application is started up, default to free cam.
        /// </summary>
        public void Start()
        {
            ActivateFreeLookCamera();
        }
        
        /// <summary>
        /// Activates a given fixed camera.
        /// </summary>
        /// <param name="cameraIndex">The index to activate.</param>
        public void ActivateFixedCamera(int cameraIndex)
        {
            // Everything is switched off first so that only the requested camera stays active.
            freeLookCamera.gameObject.SetActive(false);
            foreach (var cam in fixedPositionCameras)
            {
                cam.gameObject.SetActive(false);
            }
            // An index outside the list throws; indices follow the order set in the inspector.
            fixedPositionCameras[cameraIndex].gameObject.SetActive(true);
        }

        /// <summary>
        /// Switches to free look cam.
        /// </summary>
        public void ActivateFreeLookCamera()
        {
            freeLookCamera.gameObject.SetActive(true);
            foreach (var cam in fixedPositionCameras)
            {
                cam.gameObject.SetActive(false);
            }
        }
    }
}
