// A plain stand-in for the Unity engine and its Input System package, not the engine: nothing is
// drawn, and it holds only the members that the terrarium's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity's CreateInstance also calls Awake and OnEnable on the new asset; this stub only
        /// constructs it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake and, on an active object, OnEnable as soon as a MonoBehaviour is
            // added; this stub calls neither, which is why the scene sends them itself.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Sends OnEnable or OnDisable to the object's behaviours when its state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            // Only this object's own behaviours get the message here; Unity also sends OnEnable or
            // OnDisable to the behaviours of active children whose activeInHierarchy changes.
            SendMessage(value ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Calls the named method, public or private, on each of the object's behaviours that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        /// <summary>
        /// Unity's overload without arguments skips components on inactive objects; this stub
        /// returns those of inactive objects and children too.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (var child in transform.children)
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Transform : Component
    {
        private Transform _parent;
        private Numerics.Quaternion _rotation = Numerics.Quaternion.Identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 up => Direction(Vector3.up);
        public Vector3 forward => Direction(Vector3.forward);

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        /// <summary>
        /// Rotates by angle degrees about an axis given in local space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            var localAxis = Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z));
            _rotation = Numerics.Quaternion.Normalize(_rotation * Numerics.Quaternion.CreateFromAxisAngle(localAxis, angle * MathF.PI / 180));
        }

        /// <summary>
        /// Rotates in local space by z degrees about z, then x about x, then y about y.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            Rotate(Vector3.up, eulers.y);
            Rotate(Vector3.right, eulers.x);
            Rotate(Vector3.forward, eulers.z);
        }

        /// <summary>
        /// Leaves the rotation as it is: nothing is drawn, so where a camera looks shows nowhere.
        /// </summary>
        public void LookAt(Transform target)
        {
        }

        private Vector3 Direction(Vector3 local)
        {
            var world = Numerics.Vector3.Transform(new Numerics.Vector3(local.x, local.y, local.z), _rotation);
            return new Vector3(world.X, world.Y, world.Z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1E-05f ? this * (1 / magnitude) : new Vector3();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public static class Time
    {
        /// <summary>
        /// Unity's Time.deltaTime is read-only; here the scene sets it directly.
        /// </summary>
        public static float deltaTime { get; set; }
        public static float fixedDeltaTime { get; set; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }

        public override string ToString() => $"{width} x {height}";
    }

    /// <summary>
    /// The display: the example changes its resolution and mode as a user's display would.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.currentResolution has no setter; this stub lets the scene and the scripts
        /// assign it.
        /// </summary>
        public static Resolution currentResolution { get; set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call) => _calls += call;

        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        /// <summary>
        /// What an input action hands its callbacks: the control's value.
        /// </summary>
        public struct CallbackContext
        {
            private readonly object _value;

            public CallbackContext(object value)
            {
                _value = value;
            }

            public TValue ReadValue<TValue>() where TValue : struct => (TValue)_value;
        }
    }
}
