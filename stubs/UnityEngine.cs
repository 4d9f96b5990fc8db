// Stand-in for the Unity engine: only the members the game calls, and Engine, the frame loop that plays the host's part.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() => name;

        internal static string Format(params float[] values) => "(" + string.Join(", ", values.Select(v => v.ToString("0.####", CultureInfo.InvariantCulture))) + ")";
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (!value)
                    Engine.StopRoutines(behaviour, null);
                // OnEnable and OnDisable reach every behaviour here, even one whose enabled is
                // false, unlike Unity, which sends them only to enabled behaviours.
                behaviour.Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                // Awake runs at once even on an inactive object, unlike Unity, which waits until
                // the object is first activated.
                behaviour.Call("Awake");
                if (activeSelf)
                    behaviour.Call("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A plain field that links nothing: deactivating a parent here neither hides its children
        /// nor stops their Update, unlike Unity's hierarchy, where it does both.
        /// </summary>
        public Transform parent;

        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class BoxCollider : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource: play " + clip);
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName, (IEnumerator)Call(methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);

        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        // Unity's messages: found by name, private ones and base classes' too.
        internal object Call(string method)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (info != null)
                    return info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return null;
        }
    }

    // The host's frame loop: each step runs FixedUpdate, Update and the tweens, then the coroutines and Invokes that are due.
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public int frame;
            public float wake;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
                Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            // Only FixedUpdate and Update are sent, once each per step; Start and LateUpdate are
            // never called, unlike Unity, which calls Start once before a behaviour's first
            // Update.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                    if (behaviour.enabled && behaviour.gameObject.activeSelf)
                        behaviour.Call(message);
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && Time.frameCount > routine.frame && Time.time >= routine.wake - 0.001f)
                    Resume(routine);
            foreach (var invoke in invokes.ToArray())
                if (Time.time >= invoke.time - 0.001f && invokes.Remove(invoke))
                    invoke.target.Call(invoke.method);
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name) => routines.RemoveAll(r => r.owner == owner && (name == null || r.name == name));

        private static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            routine.frame = Time.frameCount;
            routine.wake = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds per step, so deltaTime equals fixedDeltaTime and time is frameCount
        /// × 0.02, unlike Unity, where deltaTime follows real frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static float time => frameCount * fixedDeltaTime;
        public static int frameCount { get; internal set; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Floor(float f) => MathF.Floor(f);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);

        public override string ToString() => Object.Format(x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + new Vector3(b.x - a.x, b.y - a.y, b.z - a.z) * t;

        public override string ToString() => Object.Format(x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color LerpUnclamped(Color from, Color to, float t) => new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);

        public override string ToString() => "RGBA" + Object.Format(r, g, b, a);
    }

    public class HideInInspector : Attribute { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
