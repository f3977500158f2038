// Stand-in for Unity's engine services: Time, Application, SystemInfo, Screen, Input, Debug,
// PlayerPrefs (kept in a file under persistentDataPath), Resources (CSV and JSON files under the
// program's Resources folder) and scene loading through builders that the start registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static void Reset() { time = 0; timeScale = 1f; }
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string identifier = "com.theater.game";
        /// <summary>Set by the start's --data option.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "theater-data");
        /// <summary>Set by the start's --offline option.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        /// <summary>
        /// The address is only logged, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in Device (Model 1)";
        public static string operatingSystem = "Android OS 10 (API 29)";
        public static string deviceUniqueIdentifier = "standin-device";
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        static bool clicked, down;
        /// <summary>One screen tap: GetMouseButtonDown(0) is true during the next frame.</summary>
        public static void Click() => clicked = true;
        internal static void BeginFrame() { down = clicked; clicked = false; }
        /// <summary>
        /// No device is read: only a Click makes button 0 down for one frame, and any other button
        /// is always false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Debug
    {
        public static void Log(object m) => Console.WriteLine(m);
        public static void LogWarning(object m) => Console.WriteLine("Warning: " + m);
        public static void LogError(object m) => Console.WriteLine("Error: " + m);
        public static void LogException(Exception e) =>
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message.Replace((char)10, (char)32) + " " + string.Join(" / ", e.StackTrace.Split((char)10).Take(3)));
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values()
        {
            if (values != null && loadedFrom == FilePath) return values;
            loadedFrom = FilePath;
            values = File.Exists(FilePath)
                ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
            return values;
        }

        public static string GetString(string key, string def = "") => Values().TryGetValue(key, out string v) ? v : def;
        /// <summary>
        /// Each SetString writes the file at once, unlike Unity, which writes PlayerPrefs to disk
        /// on Save or on quit.
        /// </summary>
        public static void SetString(string key, string value) { Values()[key] = value; Save(); }
        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonMapper.ToJson(Values()));
        }
    }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The folder that holds the data files: Resources beside the program.</summary>
        public static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        /// <summary>Resources/name.csv or .txt as a TextAsset; Resources/name.json into a ScriptableObject's public fields.</summary>
        public static Object Load(string name, Type type)
        {
            string basePath = Path.Combine(Folder, name);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(basePath + ".json"))
            {
                var o = (ScriptableObject)Activator.CreateInstance(type, true);
                JsonData data = JsonMapper.ToObject(File.ReadAllText(basePath + ".json"));
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (((System.Collections.IDictionary)data).Contains(f.Name) && data[f.Name] != null)
                        f.SetValue(o, Convert.ChangeType(data[f.Name].IsBoolean ? (object)(bool)data[f.Name] : data[f.Name].ToString(), f.FieldType));
                o.name = name;
                return o;
            }
            foreach (string ext in new[] { ".csv", ".txt" })
                if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(basePath + ext))
                    return new TextAsset(File.ReadAllText(basePath + ext)) { name = name };
            return null;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is only 0 or 1 here, unlike Unity, where it rises during the load.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Collider2D : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    using System.Linq;

    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<(int index, AsyncOperation op)> pending = new List<(int, AsyncOperation)>();
        static Scene active;

        /// <summary>The start registers how scene i is built, as Unity reads it from a scene file.</summary>
        public static void Register(int index, Action build) => builders[index] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of this frame: what DontDestroyOnLoad did not keep is destroyed, then the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            pending.Add((index, op));
            return op;
        }

        public static void LoadScene(int index)
        {
            // Here the load finishes within this call, with any pending async loads, unlike Unity,
            // where LoadScene completes in the next frame.
            LoadSceneAsync(index);
            FinishLoad();
        }

        internal static void FinishLoad()
        {
            foreach (var (index, op) in pending.ToList())
            {
                pending.RemoveAt(0);
                Engine.Unload();
                int before = Engine.Objects.Count;
                Engine.Loading = true;
                try { builders[index](); }
                finally { Engine.Loading = false; }
                active = new Scene { buildIndex = index, name = "Scene" + index };
                List<GameObject> made = Engine.Objects.Skip(before).ToList();
                ES3AutoSaveMgr.SceneLoaded(made);
                Engine.WakeAll(made);
                op.isDone = true;
            }
        }
    }
}
