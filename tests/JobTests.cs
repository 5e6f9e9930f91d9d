/*
 * Checks the terrarium's behaviour through the example scene, using the same text commands a user
 * would type. Each test gets a new scene, which has already woken every object, raised the
 * starting season and run one frame. Results are read from the "on:" line that Run returns, from
 * the scene's public objects, or from the static Screen. Angles and zoom steps follow from the
 * scene's 0.02 s frames and its serialized speeds and limits.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The stand-in's Screen and Time are static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The jobs of the terrarium scene, driven through the example's commands on the scene it builds.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh scene;
        /// Screen and Time are reset by its constructor.
        /// </summary>
        private readonly TerrariumScene _scene = new TerrariumScene();

        /// <summary>
        /// Runs a command and returns the names of the objects that are on.
        /// </summary>
        private string[] On(string command)
        {
            // Takes the first line of Run's output; after an exception that line is the error, so
            // tests that expect one read Run directly.
            return _scene.Run(command).Split('\n')[0].Split(' ');
        }

        private static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Passes when the two vectors are less than 0.001 apart.
            Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
        }

        [Fact]
        public void OrbitTurnsTheRigWhileTheRotateInputIsHeld()
        {
            // The rotate command's own frame plus 49 waits make 50 frames, or 1 s at 90 degrees a
            // second: forward turns from (0, 0, 1) to (1, 0, 0) about y.
            _scene.Run("rotate 1");
            _scene.Run("wait 49");
            AssertNear(Vector3.right, _scene.Rig.transform.forward);
            // With the input back at 0, ten more frames leave the rig where it is.
            _scene.Run("rotate 0");
            _scene.Run("wait 10");
            AssertNear(Vector3.right, _scene.Rig.transform.forward);
        }

        [Fact]
        public void ZoomMovesTheCameraTowardAndAwayFromTheRig()
        {
            // Placed away from its parent's origin, the rig still zooms along the camera's line to it.
            _scene.Rig.transform.localPosition = new Vector3(5, 0, 0);
            // With the scene's zoomSpeed of 1, one step moves the camera one unit along its line
            // to the rig, from -10 to -9.
            _scene.Run("zoom 1");
            AssertNear(new Vector3(0, 0, -9), _scene.FreeLookCamera.transform.localPosition);
            _scene.Run("zoom -1");
            AssertNear(new Vector3(0, 0, -10), _scene.FreeLookCamera.transform.localPosition);
        }

        [Fact]
        public void ZoomChecksItsLimitsBeforeTheStepAndIgnoresAStepWithNoVerticalPart()
        {
            // The limits measure the camera's distance to the rig, wherever the rig is placed.
            _scene.Rig.transform.localPosition = new Vector3(0, 0, 5);
            // The limits are 2.5 and 12.5. Eight steps bring the camera from -10 to -2; at 2 units
            // it is already inside the minimum, so the last two steps do nothing.
            for (int i = 0; i < 10; i++)
            {
                _scene.Run("zoom 1");
            }
            AssertNear(new Vector3(0, 0, -2), _scene.FreeLookCamera.transform.localPosition);
            _scene.Run("zoom 0");
            AssertNear(new Vector3(0, 0, -2), _scene.FreeLookCamera.transform.localPosition);
            // From -2, ten steps reach -12. At 12, still under 12.5, the eleventh step goes to
            // -13, which is past the maximum, so the twelfth step does nothing.
            for (int i = 0; i < 12; i++)
            {
                _scene.Run("zoom -1");
            }
            AssertNear(new Vector3(0, 0, -13), _scene.FreeLookCamera.transform.localPosition);
        }

        [Fact]
        public void PickingAFixedCameraLeavesOnlyItOnAndFreeLookComesBack()
        {
            string[] on = On("camera 1");
            Assert.Contains("FixedCamera1", on);
            Assert.DoesNotContain("FixedCamera0", on);
            Assert.DoesNotContain("FreeLookRig", on);
            on = On("freelook");
            Assert.Contains("FreeLookRig", on);
            Assert.DoesNotContain("FixedCamera1", on);
        }

        [Fact]
        public void ACameraIndexOutsideTheListThrowsAfterEveryCameraIsOff()
        {
            // Index 2 is past the two fixed cameras; the error comes first, so the "on:" list is
            // the second line.
            string[] lines = _scene.Run("camera 2").Split('\n');
            Assert.StartsWith("ArgumentOutOfRangeException", lines[0]);
            Assert.Empty(lines[1].Split(' ').Intersect(new[] { "FreeLookRig", "FixedCamera0", "FixedCamera1" }));
        }

        [Fact]
        public void PlantsToggleAndNonPlantsShowTheOpposite()
        {
            // Waits one frame only to get a state; the rock is hidden from the start because
            // showPlant is true.
            string[] on = On("wait 1");
            Assert.Contains("Plant", on);
            Assert.DoesNotContain("Rock", on);
            on = On("plants");
            Assert.DoesNotContain("Plant", on);
            Assert.Contains("Rock", on);
        }

        [Fact]
        public void SpinnerTurnsByItsSpeedTimesTheFrameTime()
        {
            // The scene's first frame and 49 more: one second at 90 degrees a second about y.
            _scene.Run("wait 49");
            // After the same 50 frames as the orbit test, a quarter turn about y takes forward
            // from (0, 0, 1) to (1, 0, 0).
            AssertNear(Vector3.right, _scene.Spinner.transform.forward);
        }

        [Fact]
        public void ScreenKeepsItsResolution()
        {
            // In windowed mode the test expects a changed display to be back at 1280 x 720 after
            // the command's frame.
            _scene.Run("display 1600 900");
            Assert.Equal("1280 x 720", Screen.currentResolution.ToString());
            _scene.Run("fullscreen");
            _scene.Run("display 1024 768");
            // Once fullscreen, the test expects 1920 x 1080 whatever size the display reports,
            // with fullscreen still on.
            Assert.Equal("1920 x 1080", Screen.currentResolution.ToString());
            Assert.True(Screen.fullScreen);
        }

        [Fact]
        public void SeasonButtonSetsTheSeasonAndEveryListenerFollows()
        {
            // Spring is already current, raised by the user interface while the scene was built.
            Assert.Same(_scene.Seasons["spring"], _scene.SeasonManager.CurrentSeason);
            string[] on = On("season autumn");
            Assert.Same(_scene.Seasons["autumn"], _scene.SeasonManager.CurrentSeason);
            Assert.Contains("AutumnFlora", on);
            Assert.DoesNotContain("SpringFlora", on);
            Assert.Equal("AutumnTexture", _scene.AlbedoTarget.mainTexture.name);
        }

        [Fact]
        public void FloraShownAgainMatchesASeasonChangedWhileHidden()
        {
            // Hides the plant first, so the autumn change reaches the flora while it is inactive.
            Assert.DoesNotContain("Plant", On("plants"));
            _scene.Run("season autumn");
            string[] on = On("plants");
            Assert.Contains("AutumnFlora", on);
            Assert.DoesNotContain("SpringFlora", on);
        }

        [Fact]
        public void TerrainFollowsSpringAndAutumnAndLeavesOtherSeasonsAsTheyAre()
        {
            _scene.Run("season autumn");
            // Summer has no branch in the terrain switcher, so both the albedo and the material
            // stay on autumn.
            _scene.Run("season summer");
            Assert.Equal("AutumnTexture", _scene.AlbedoTarget.mainTexture.name);
            Assert.Equal("AutumnMaterial", _scene.TerrainRenderer.material.name);
            _scene.Run("season spring");
            Assert.Equal("SpringTexture", _scene.AlbedoTarget.mainTexture.name);
            Assert.Equal("SpringMaterial", _scene.TerrainRenderer.material.name);
        }

        [Fact]
        public void LabelsSwitchBetweenEnglishAndFrench()
        {
            // Each language shows only its own labels; the checks cover the title after switching
            // to French and the caption after switching back to English.
            string[] on = On("french");
            Assert.Contains("FrenchTitle", on);
            Assert.DoesNotContain("EnglishTitle", on);
            on = On("english");
            Assert.Contains("EnglishCaption", on);
            Assert.DoesNotContain("FrenchCaption", on);
        }
    }
}
