// The start: a short example program that plays the engine's part. It builds the terrarium scene in
// code, as the scene file would, sends the engine's messages, and turns typed commands into the input
// and button presses that the scripts receive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Code.Components;
using Code.Events;
using Code.ScriptableObjects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Prints the state of the freshly built scene, then runs one command per line read and
        /// prints its result, until ReadLine returns null at the end of input.
        /// </summary>
        public static void Main()
        {
            var scene = new TerrariumScene();
            Console.WriteLine(scene.State());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine(scene.Run(line));
            }
        }
    }

    /// <summary>
    /// The terrarium scene, built as its scene file would build it; art is named blank placeholders.
    /// </summary>
    public class TerrariumScene
    {
        /// <summary>
        /// Returned in place of a state for an empty line or an unknown first word; in that case
        /// Run returns before its frame loop, so no frame runs.
        /// </summary>
        private const string Commands = "commands: rotate D, zoom Y, camera N, freelook, plants, season NAME, english, french, fullscreen, display W H, wait N";

        /// <summary>
        /// Every object made through Add, in creation order. That order is the order of Awake and
        /// OnEnable in the constructor and of every later message, and State lists the active ones
        /// in it.
        /// </summary>
        public readonly List<GameObject> Objects = new List<GameObject>();
        public readonly Dictionary<string, Season> Seasons = new Dictionary<string, Season>();
        /// <summary>
        /// One asset shared by the flora, the albedo switcher and the user interface, so all three
        /// see the same current season.
        /// </summary>
        public readonly SeasonManager SeasonManager = ScriptableObject.CreateInstance<SeasonManager>();
        public readonly GameObject Rig;
        public readonly GameObject FreeLookCamera;
        public readonly GameObject Spinner;
        /// <summary>
        /// The material whose mainTexture the albedo switcher sets; State prints that texture's
        /// name.
        /// </summary>
        public readonly Material AlbedoTarget = new Material { name = "TerrainAlbedo" };
        public readonly MeshRenderer TerrainRenderer;
        private readonly CameraController _cameraController;
        private readonly FixedCameraController _fixedCameraController;
        private readonly PlantToggle _plantToggle;
        private readonly UserInterface _userInterface;

        public TerrariumScene()
        {
            // With both steps at 0.02 s, each frame is one fixed step and one update of 0.02 s, so
            // 50 frames make one second: at 90 degrees a second that is a quarter turn.
            Time.deltaTime = Time.fixedDeltaTime = 0.02f;
            Screen.fullScreen = false;
            Screen.currentResolution = new Resolution { width = 1280, height = 720 };
            // One event shared by both listeners and by the user interface that raises it; a
            // listener is registered only once its OnEnable has run.
            var seasonEvent = ScriptableObject.CreateInstance<GameEvent>();
            foreach (var name in new[] { "spring", "summer", "autumn" })
            {
                Seasons[name] = ScriptableObject.CreateInstance<Season>();
                Seasons[name].name = name;
            }

            Rig = Add("FreeLookRig");
            // The camera is a child of the rig and starts 10 units behind it on local z, so
            // zooming and orbiting act on it through the rig.
            FreeLookCamera = Add("FreeLookCamera", Rig.transform);
            FreeLookCamera.AddComponent<Camera>();
            FreeLookCamera.transform.localPosition = new Vector3(0, 0, -10);
            // The names must match private instance fields of T; see Add below for what a
            // misspelled name does.
            _cameraController = Add<CameraController>(Rig, ("rotationSpeed", 90f), ("zoomSpeed", 1f), ("zoomMin", 2.5f), ("zoomMax", 12.5f));
            // Index 0 and 1 in this list are what the "camera N" command picks; any other N is
            // outside the list.
            var fixedCameras = new List<Camera> { Add("FixedCamera0").AddComponent<Camera>(), Add("FixedCamera1").AddComponent<Camera>() };
            _fixedCameraController = Add<FixedCameraController>(Add("CameraSwitcher"), ("freeLookCamera", _cameraController), ("fixedPositionCameras", fixedCameras));

            var plant = Add("Plant");
            // Only spring and autumn have flora bindings; summer has none.
            var bindings = new List<SeasonalFlora.SeasonalFloraBinding>
            {
                new SeasonalFlora.SeasonalFloraBinding { season = Seasons["spring"], geometry = Add("SpringFlora", plant.transform) },
                new SeasonalFlora.SeasonalFloraBinding { season = Seasons["autumn"], geometry = Add("AutumnFlora", plant.transform) },
            };
            var flora = Add<SeasonalFlora>(plant, ("seasonalFlora", bindings), ("seasonManager", SeasonManager));
            Add<GameEventListener>(plant, ("gameEvent", seasonEvent), ("response", Response(flora.UpdateSeason)));
            // With showPlant true the plant is shown and the rock, as a non-plant object, is the
            // one hidden.
            _plantToggle = Add<PlantToggle>(Add("PlantToggle"), ("showPlant", true), ("plantObjects", new List<GameObject> { plant }), ("nonPlantObjects", new List<GameObject> { Add("Rock") }));

            var terrain = Add("Terrain");
            TerrainRenderer = terrain.AddComponent<MeshRenderer>();
            TerrainRenderer.material = new Material { name = "TerrainMaterial" };
            var switcher = Add<TerrainAlbedoSwitcher>(terrain, ("seasonalManager", SeasonManager), ("spring", Seasons["spring"]), ("autumn", Seasons["autumn"]),
                ("springTexture", new Texture2D { name = "SpringTexture" }), ("autumnTexture", new Texture2D { name = "AutumnTexture" }),
                ("springMaterial", new Material { name = "SpringMaterial" }), ("autumnMaterial", new Material { name = "AutumnMaterial" }),
                ("albedoTarget", AlbedoTarget), ("materialTargets", new List<MeshRenderer> { TerrainRenderer }));
            Add<GameEventListener>(terrain, ("gameEvent", seasonEvent), ("response", Response(switcher.SwitchAlbedo)));

            Spinner = Add("Spinner");
            Add<RotateTransform>(Spinner, ("yAxisRotationSpeed", 90f));
            Add("ScreenManager").AddComponent<ScreenManager>();
            // The user interface is added after both listeners, so in the wake-up loop below their
            // OnEnable has already registered them when the starting season is raised.
            _userInterface = Add<UserInterface>(Add("UserInterface"), ("seasonalEvent", seasonEvent), ("seasonManager", SeasonManager), ("startingSeason", Seasons["spring"]),
                ("englishLabels", new List<GameObject> { Add("EnglishTitle"), Add("EnglishCaption") }),
                ("frenchLabels", new List<GameObject> { Add("FrenchTitle"), Add("FrenchCaption") }));

            // Each object is woken and enabled in turn, the listeners' before the user interface's,
            // which raises the starting season; then every object starts and the first frame runs.
            foreach (var obj in Objects)
            {
                obj.SendMessage("Awake");
                obj.SendMessage("OnEnable");
            }
            // Start goes only to objects active at this point, through the same snapshot as every
            // other message.
            Send("Start");
            // This first frame runs before any command, so a test's "wait 49" adds up to 50 frames
            // with it.
            Frame();
        }

        /// <summary>
        /// Turns a typed command into the script's input or button press, then runs a frame.
        /// </summary>
        public string Run(string line)
        {
            // An empty or all-space line gives an empty array, so FirstOrDefault yields null and
            // the switch falls to the default case.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string error = "";
            // Every command except wait runs exactly one frame; "wait 0" or a negative count runs
            // none and only reports the state.
            int frames = 1;
            try
            {
                switch (words.FirstOrDefault())
                {
                    // The rotate value is held by the controller as a float; "zoom Y" becomes a
                    // Vector2 whose x is always 0.
                    case "rotate": _cameraController.OnRotateRig(new InputAction.CallbackContext(float.Parse(words[1]))); break;
                    case "zoom": _cameraController.OnZoomCamera(new InputAction.CallbackContext(new Vector2(0, float.Parse(words[1])))); break;
                    case "camera": _fixedCameraController.ActivateFixedCamera(int.Parse(words[1])); break;
                    case "freelook": _fixedCameraController.ActivateFreeLookCamera(); break;
                    case "plants": _plantToggle.Toggle(); break;
                    // An unknown season name throws KeyNotFoundException here, and a missing
                    // argument throws IndexOutOfRangeException at words[1]; the catch below turns
                    // either into an error line.
                    case "season": _userInterface.RaiseSeasonChange(Seasons[words[1]]); break;
                    case "english": _userInterface.ShowEnglishLabels(); break;
                    case "french": _userInterface.ShowFrenchLabels(); break;
                    // The display mode is flipped directly, as a user's display would do it, not
                    // through any script.
                    case "fullscreen": Screen.fullScreen = !Screen.fullScreen; break;
                    case "display": Screen.currentResolution = new Resolution { width = int.Parse(words[1]), height = int.Parse(words[2]) }; break;
                    case "wait": frames = int.Parse(words[1]); break;
                    default: return Commands;
                }
            }
            catch (Exception e)
            {
                // As the engine does, the exception is logged and the program goes on.
                error = $"{e.GetType().Name}: {e.Message}\n";
            }
            // The frames run even after a caught exception, so the state printed after an error
            // includes their effects.
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
            // On error the state starts on the second line; otherwise its first line is the "on:"
            // list.
            return error + State();
        }

        public string State()
        {
            // Five lines. The first is "on:" followed by the active object names separated by
            // spaces, which the tests split on. A null albedo texture prints as an empty name.
            return string.Join("\n",
                "on: " + string.Join(" ", Objects.Where(o => o.activeInHierarchy).Select(o => o.name)),
                $"rig forward {Rig.transform.forward}, free-look camera at {FreeLookCamera.transform.localPosition}",
                $"spinner forward {Spinner.transform.forward}",
                $"albedo {AlbedoTarget.mainTexture?.name}, terrain material {TerrainRenderer.material.name}",
                $"screen {Screen.currentResolution}, {(Screen.fullScreen ? "fullscreen" : "windowed")}");
        }

        /// <summary>
        /// A null parent leaves the object at the root; each object is recorded in Objects, so it
        /// gets every message.
        /// </summary>
        private GameObject Add(string name, Transform parent = null)
        {
            var obj = new GameObject(name);
            obj.transform.parent = parent;
            Objects.Add(obj);
            return obj;
        }

        /// <summary>
        /// Adds a component and sets its serialized fields, as the engine's scene loading does.
        /// </summary>
        private static T Add<T>(GameObject obj, params (string Field, object Value)[] fields) where T : Component, new()
        {
            // The fields are set only after AddComponent, and Awake is sent later by the
            // constructor, so the scripts see their fields filled before they wake.
            var component = obj.AddComponent<T>();
            foreach (var (field, value) in fields)
            {
                // GetField returns null for a misspelled or public field name, and the SetValue
                // call then throws NullReferenceException while the scene is built.
                typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
            }
            return component;
        }

        /// <summary>
        /// Wraps one call in a UnityEvent, as a response wired up in the scene file would be.
        /// </summary>
        private static UnityEvent Response(UnityAction call)
        {
            var response = new UnityEvent();
            response.AddListener(call);
            return response;
        }

        private void Frame()
        {
            // Every active object gets its fixed step before any object gets Update.
            Send("FixedUpdate");
            Send("Update");
        }

        private void Send(string message)
        {
            // Which objects are active is read once, before the first message. An object switched
            // off by an earlier object's handler still gets this message, and one switched on does
            // not get it until the next send.
            foreach (var obj in Objects.Where(o => o.activeInHierarchy).ToList())
            {
                obj.SendMessage(message);
            }
        }
    }
}
