// Stand-in for the Unity engine (not here): plain objects and components, no scene, no rendering, no sound.
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        protected static readonly List<Component> live = new();

        public static T[] FindObjectsOfType<T>() => live.OfType<T>().ToArray();

        /// <summary>
        /// Unlike Unity, which clones the object with its field values and children, this stub
        /// makes fresh components of the same types with default fields, running only Awake on
        /// each.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject { name = original.name };
            foreach (Component component in original.components)
                copy.AddComponent(component.GetType());
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame; this stub calls OnDestroy and drops the
        /// components at once.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            foreach (Component component in gameObject.components)
            {
                Send(component, "OnDestroy");
                live.Remove(component);
            }
            gameObject.components.Clear();
        }

        // Unity sends messages such as Awake to private methods too.
        protected static void Send(Component component, string message)
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            live.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name}: animator trigger {name}");
    }

    public class AudioSource : Component
    {
        public float minDistance;
        public float maxDistance;

        public void Play() => Console.WriteLine($"{gameObject.name}: sound plays, heard fully within {minDistance}, fading out to {maxDistance}");
    }

    public struct Vector3
    {
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    // Placeholder bundle: one line a prefab, "name: component types in order".
    public class AssetBundle : Object
    {
        string[] lines;

        public static AssetBundle LoadFromStream(Stream stream) => new AssetBundle { lines = new StreamReader(stream).ReadToEnd().Split('\n') };

        public T LoadAsset<T>(string name) where T : Object
        {
            GameObject prefab = new GameObject { name = name };
            foreach (string typeName in lines.First(line => line.StartsWith(name + ":")).Split(' ').Skip(1))
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(typeName.Trim())).First(type => type != null));
            return prefab as T;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
