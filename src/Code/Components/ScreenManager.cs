/*
 * Watches the screen resolution each frame and, when it changes, sets it again: to 1920 by 1080 in
 * full screen, or otherwise to the last windowed resolution. The last seen and last windowed
 * resolutions persist across frames.
 */
using UnityEngine;

namespace Code.Components
{ 
    public class ScreenManager : MonoBehaviour
    {
        private Resolution _previousResolution;
        private Resolution _previousWindowedResolution;
        
        private void Start()
        {
            _previousResolution = Screen.currentResolution;
        }

        private void Update()
        {
            if (_previousResolution.height != Screen.currentResolution.height || _previousResolution.width != Screen.currentResolution.width)
            {
                if (Screen.fullScreen)
                {
                    Screen.SetResolution(1920, 1080, Screen.fullScreen);
                }
                else
                {
                    Screen.SetResolution(_previousWindowedResolution.width, _previousWindowedResolution.height, Screen.fullScreen);
                }
            }

            // Only windowed frames are stored, so leaving full screen restores the size the window
            // last had.
            if (!Screen.fullScreen)
            {
                _previousWindowedResolution = Screen.currentResolution;
            }
            
            _previousResolution = Screen.currentResolution;
        }
    }
}
