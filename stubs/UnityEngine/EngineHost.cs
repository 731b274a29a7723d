// Stand-in for the Unity engine, which is not part of this project: its frame loop, scene loading,
// application, input and saved preferences, driven by a host program such as example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>What the host program drives: scene builders, frames, keys and the screen.</summary>
    public static class EngineHost
    {
        /// <summary>Builds a scene's objects and wires their fields, as the scene file would.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>The Android packages installed on the stand-in device.</summary>
        public static readonly List<string> installedPackages = new List<string>();
        public static bool quit;
        public static string scene;

        internal class Pending
        {
            internal MonoBehaviour script;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<string> screenshots = new List<string>();
        internal static int frame;
        internal static double time;
        static bool building;

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        /// <summary>One frame: Start, Update, coroutines, due Invokes and destroys, scene loads, screenshots.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime * Time.timeScale;
            MonoBehaviour[] scripts = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.live && !s.started)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (s.live && s.started)
                    Call(s, "Update");
            }
            // Any yielded value but an unfinished AsyncOperation resumes on the next frame, so
            // timed waits are not honoured as in Unity.
            foreach (var r in routines.ToArray())
            {
                // A disabled script on an active object loses its coroutines here, while Unity
                // keeps them running until the object is deactivated or destroyed.
                if (!r.script.live)
                    routines.Remove(r);
                else if (r.frame < frame && !(r.routine.Current is AsyncOperation op && !op.isDone) && !r.routine.MoveNext())
                    routines.Remove(r);
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (!p.script)
                    invokes.Remove(p);
                else if (invokes.Contains(p) && p.due <= time + 1e-4)
                {
                    if (p.rate > 0f)
                        p.due += p.rate;
                    else
                        invokes.Remove(p);
                    Call(p.script, p.method);
                }
            }
            foreach (var d in doomed.ToArray())
            {
                if (d.due <= time + 1e-4)
                {
                    doomed.Remove(d);
                    Object.Destroy(d.obj);
                }
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                op.progress = Math.Min(1f, op.progress + 0.25f);
                op.isDone = op.progress >= 1f;
                if (op.isDone)
                    Application.LoadLevel(op.scene);
            }
            foreach (string file in screenshots)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, file), new byte[0]);
            }
            screenshots.Clear();
            Input.down.Clear();
        }

        /// <summary>The open scene's objects by hierarchy, with what their components show.</summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder("scene " + scene + ", quality " + QualitySettings.names[QualitySettings.level] + "\n");
            foreach (GameObject g in objects.Where(g => g.parent is null))
                Show(g, "", screen);
            return screen.ToString();
        }

        static void Show(GameObject g, string indent, StringBuilder screen)
        {
            screen.Append(indent + g.name + (g.activeSelf ? "" : " (inactive)"));
            foreach (string shown in g.components.Select(c => c.Show()).Where(s => s != null))
                screen.Append(" | " + shown);
            screen.AppendLine();
            foreach (GameObject child in g.children)
                Show(child, indent + "  ", screen);
        }

        internal static string Number(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        internal static void Load(string name)
        {
            foreach (GameObject g in objects.Where(g => g.parent is null).ToArray())
                g.Remove();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            loads.Clear();
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject g in objects.Where(g => g.parent is null).ToArray())
                Sync(g);
        }

        /// <summary>Awake and OnEnable for scripts that became active, OnDisable for those that stopped.</summary>
        internal static void Sync(GameObject root)
        {
            if (building)
                return;
            foreach (MonoBehaviour s in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                bool on = !s.gameObject.destroyed && s.gameObject.activeInHierarchy && s.enabled;
                if (on && !s.live)
                {
                    s.live = true;
                    if (!s.awoken)
                    {
                        s.awoken = true;
                        Call(s, "Awake");
                    }
                    Call(s, "OnEnable");
                }
                else if (!on && s.live)
                {
                    s.live = false;
                    Call(s, "OnDisable");
                }
            }
        }

        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string scene;
    }

    public static class Application
    {
        /// <summary>Where saved values and screenshots go; the host may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayerData");

        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity opens it in the browser or the app that handles
            // it.
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Only sets the flag that ends the host's loop, where Unity closes the player.
            EngineHost.quit = true;
        }

        public static void LoadLevel(string name)
        {
            EngineHost.Load(name);
        }

        /// <summary>Progress rises over a few frames; at 1 the scene loads.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name };
            EngineHost.loads.Add(op);
            return op;
        }

        /// <summary>A blank placeholder, since nothing is rendered here, written at the end of the frame.</summary>
        public static void CaptureScreenshot(string filename)
        {
            EngineHost.screenshots.Add(filename);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape is defined, while Unity's KeyCode lists every key.
        /// </summary>
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    /// <summary>Saved values, kept as lines of key=value in a text file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static string Get(string key)
        {
            string value;
            Load().TryGetValue(key, out value);
            return value;
        }

        static void Set(string key, IFormattable value)
        {
            Dictionary<string, string> saved = Load();
            saved[key] = value.ToString(null, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Application.persistentDataPath);
            // Rewrites the whole file on every set, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(FilePath, saved.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }
    }
}
