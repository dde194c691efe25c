// Stand-in for Unity's engine loop and static API (not Unity): frames, trigger delivery, scene switching,
// input, time, log and quitting. No collision detection, gravity or drawing: the host reports contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the named scene's objects; set by the host.
        public static Action<string> build;

        static readonly List<(GameObject other, GameObject trigger)> contacts = new List<(GameObject, GameObject)>();
        static readonly List<(GameObject other, GameObject trigger, bool enter)> reported = new List<(GameObject, GameObject, bool)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(Behaviour b, string methodName, object value = null)
        {
            var key = (b.GetType(), methodName);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
        }

        // The behaviours of objects active in the hierarchy, read as the loop goes on.
        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (var o in objects.ToArray())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && o.activeInHierarchy) yield return b;
        }

        // Awake once for every object newly active, all before any Start.
        static void Awaken()
        {
            foreach (var b in Live())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in Live())
                if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
        }

        // A contact that physics would report: OTHER enters or leaves the trigger of TRIGGER, delivered in the next frame.
        public static void Report(GameObject other, GameObject trigger, bool enter) => reported.Add((other, trigger, enter));

        static void Touch(GameObject other, GameObject trigger, string message)
        {
            var collider = trigger.GetComponent<Collider>();
            var otherCollider = other.GetComponent<Collider>();
            if (collider is not null && collider.enabled && otherCollider is not null && trigger.activeInHierarchy && other.activeInHierarchy)
                trigger.SendMessage(message, otherCollider);
        }

        public static void Frame()
        {
            Awaken();
            // Physics before Update, as in Unity: rigidbodies move, then the contacts are delivered.
            foreach (var o in objects.ToArray())
                if (o.activeInHierarchy && o.GetComponent<Rigidbody>() is Rigidbody rb) o.transform.position += rb.velocity * Time.deltaTime;
            foreach (var (other, trigger) in contacts.ToArray()) Touch(other, trigger, "OnTriggerStay");
            foreach (var (other, trigger, enter) in reported.ToArray())
            {
                bool inside = contacts.Remove((other, trigger));
                if (enter) contacts.Add((other, trigger));
                if (enter != inside) Touch(other, trigger, enter ? "OnTriggerEnter" : "OnTriggerExit");
            }
            reported.Clear();
            foreach (var b in Live())
                if (b.started && b.enabled) Call(b, "Update");
            SwitchScene();
        }

        // Takes a LoadScene into effect: the scene left is destroyed whole, the new one built and awoken.
        public static void SwitchScene()
        {
            if (SceneManager.pending is not string name) return;
            SceneManager.pending = null;
            foreach (var o in objects.ToArray()) Object.Destroy(o);
            contacts.Clear();
            reported.Clear();
            SceneManager.active = name;
            build?.Invoke(name);
            Awaken();
        }
    }

    public enum KeyCode { A, D, E, S, W }

    public static class Input
    {
        static KeyCode[] held = { }, down = { };
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Set by the host each frame: the keys held now; a key is down on the first frame it is held.
        public static void Hold(params KeyCode[] keys)
        {
            down = keys.Except(held).ToArray();
            held = keys;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string pending, active;
        // Takes effect after the current frame.
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
