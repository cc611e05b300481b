// Stand-in for the Unity engine: it draws nothing. Only the members that the kiosk's scripts call,
// with the engine rules they rely on. The host plays frames with MonoBehaviour.PlayFrame.
// A transform's position and rotation are its own: a parent's are not added in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class Texture2D : Object { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
        }

        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Here only OnEnable is called, never Awake; Unity runs Awake first when a component is
        /// added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            var b = c as MonoBehaviour;
            if (b != null)
            {
                MonoBehaviour.all.Add(b);
                if (activeInHierarchy) b.Call("OnEnable");
            }
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = true;
            var changed = MonoBehaviour.all.Where(b => b.transform.IsIn(transform) && b.gameObject.activeInHierarchy).ToList();
            active = value;
            if (was == activeInHierarchy) return;
            foreach (var b in changed)
            {
                if (was) b.StopAllCoroutines();
                b.Call(was ? "OnDisable" : "OnEnable");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();
        Transform up;

        /// <summary>
        /// Setting a parent only adds this transform to the new parent's children, never removes it
        /// from the old one, and null throws. Unity moves the child and accepts null.
        /// </summary>
        public Transform parent { get { return up; } set { (up = value).children.Add(this); } }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        /// <summary>
        /// Only a direct child's name is matched; Unity's Find also takes slash-separated paths.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.gameObject.name == n); }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
        internal bool IsIn(Transform t) { return this == t || (up != null && up.IsIn(t)); }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public IEnumerator body;
            public string name;
            public double until;
        }

        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static double time;
        readonly List<Routine> routines = new List<Routine>();
        bool started;

        public static void PlayFrame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            var now = all.ToList();
            foreach (var b in now.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in now.Where(b => b.started && b.gameObject.activeInHierarchy)) b.Call("Update");
            foreach (var b in now)
            {
                foreach (var r in b.routines.ToList().Where(r => r.until <= time && b.routines.Contains(r))) b.Step(r);
            }
        }

        internal void Call(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var body = m == null ? null : m.Invoke(this, args) as IEnumerator;
            if (body != null) Run(body, method);
        }

        void Run(IEnumerator body, string name)
        {
            var r = new Routine { body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            // Every yielded value must be a WaitForSeconds, or the cast throws; Unity also accepts
            // null, meaning wait one frame.
            if (r.body.MoveNext()) r.until = time + ((WaitForSeconds)r.body.Current).seconds;
            else routines.Remove(r);
        }

        public void StartCoroutine(IEnumerator routine) { Run(routine, null); }
        public void StartCoroutine(string methodName) { Call(methodName); }
        public void StartCoroutine(string methodName, object value) { Call(methodName, value); }
        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
        public void StopAllCoroutines() { routines.Clear(); }
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 up = new Vector3(0, 1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, s = Math.Sin(half);
            return new Quaternion { x = (float)(axis.x * s), y = (float)(axis.y * s), z = (float)(axis.z * s), w = (float)Math.Cos(half) };
        }

        // The engine turns about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion
            {
                x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
            };
        }

        public override string ToString() { return string.Format("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute { }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Component
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
