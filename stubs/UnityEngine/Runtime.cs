// Stand-in for Unity's runtime services: Time, Debug, PlayerPrefs (in memory for the run), Resources,
// scene loading (Application, SceneManager, AsyncOperation), Input, Screen, GUILayout, and the
// device, gizmo, batching and physics calls that have nothing here to act on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
        public static int frameCount;
        static float scale = 1;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0, value); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add("" + message);
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Engine.log.Add("Error: " + message);
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under that path, or a data file under Resources/ beside the build.</summary>
        public static Object Load(string path)
        {
            Object prefab = Engine.LoadPrefab(path);
            if (prefab != null)
                return prefab;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>Every object of that type, inactive ones and prefabs included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.FindAll<T>(true).ToArray();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool isDone;

        /// <summary>While false the load holds at 0.9.</summary>
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        static string Known(object scene)
        {
            string name = Engine.SceneName(scene);
            if (name == null)
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
            return name;
        }

        public static void LoadLevel(string name) { Schedule(name, false); }
        public static void LoadLevel(int index) { Schedule(index, false); }
        public static void LoadLevelAdditive(string name) { Schedule(name, true); }

        static void Schedule(object scene, bool additive)
        {
            string name = Known(scene);
            if (name != null)
                Engine.pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
        }

        public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadAsync(index); }

        static AsyncOperation LoadAsync(object scene)
        {
            string name = Known(scene);
            if (name == null)
                return null;
            AsyncOperation op = new AsyncOperation { scene = name };
            Engine.asyncLoads.Add(op);
            return op;
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can ever report a press here, unlike Unity, which also reports the
            // right and middle buttons (1 and 2).
            return button == 0 && Engine.mouseDown;
        }

        internal static void ResetAll()
        {
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.ResetAll();
            ETCInput.ResetAll();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed, settable value of 1280, unlike Unity, where it is read-only and gives the
        /// current screen or window width.
        /// </summary>
        public static int width = 1280;
    }

    public static class GUILayout
    {
        /// <summary>True in the OnGUI of the frame the host clicks that label.</summary>
        public static bool Button(string text)
        {
            return Engine.guiClick == text;
        }
    }

    /// <summary>No device: Vibrate does nothing.</summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    /// <summary>Nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    /// <summary>No renderer: combining does nothing.</summary>
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject root)
        {
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    /// <summary>No physics world: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty in this stub, unlike Unity, where SceneManager loads, unloads and queries scenes.
    /// </summary>
    public static class SceneManager
    {
    }
}
