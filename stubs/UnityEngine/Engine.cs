// A plain stand-in for the Unity engine: the frame, time, input, the log, quitting and the scenes.
// The host registers each scene's content as code, sets the input and calls Engine.Frame once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static readonly FrameContext context = new FrameContext();

        // Scene loads and what follows an await run at the start of the next frame, as in Unity; any thread may ask.
        internal static void Post(Action action)
        {
            lock (pending)
            {
                pending.Enqueue(action);
            }
        }

        // Loads, then Start once before the first Update of each behaviour, Update, LateUpdate, the overlaps, and the key presses end.
        public static void Frame(float deltaTime)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Time.deltaTime = deltaTime;
                Action action;
                while (TryTake(out action))
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
                MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
                foreach (MonoBehaviour script in scripts.Where(script => !script.started && script.isActiveAndEnabled))
                {
                    script.started = true;
                    script.Call("Start");
                }
                foreach (string message in new[] { "Update", "LateUpdate" })
                {
                    foreach (MonoBehaviour script in scripts.Where(script => script.started && script.isActiveAndEnabled))
                    {
                        script.Call(message);
                    }
                }
                Physics.Step();
                Input.EndFrame();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        // A new world: no scene, no object, nothing pending, no input, not quit.
        public static void Reset()
        {
            lock (pending)
            {
                pending.Clear();
            }
            SceneManager.UnloadAll();
            foreach (GameObject obj in GameObject.all.ToArray())
            {
                obj.DestroyNow();
            }
            Input.Reset();
            Application.quitRequested = false;
        }

        private static bool TryTake(out Action action)
        {
            lock (pending)
            {
                return pending.TryDequeue(out action);
            }
        }

        private class FrameContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                Engine.Post(() => callback(state));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Set when the player quits, so that the host stops.
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// Only the flag is set here and the caller runs on, whereas Unity's Quit closes the
        /// player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Only these eight keys exist, with other numeric values than Unity's KeyCode, which lists
    /// every key.
    /// </summary>
    public enum KeyCode { W, A, S, D, Q, Mouse0, Mouse1, Mouse2 }

    // Set by the host between frames.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Both are settable here, whereas Unity's mousePosition and mouseScrollDelta are read-only
        /// and filled from the device.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // True in the one frame after the press.
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>
        /// An axis that was never set gives 0 here, whereas Unity throws an ArgumentException for
        /// an axis not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
                pressed.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
            mouseScrollDelta = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// This holds nothing, whereas Unity's AsyncOperation has isDone, progress and a completed
    /// event.
    /// </summary>
    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool isLoaded { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.all.Where(obj => obj.scene == this && obj.transform.parent == null).ToArray();
        }
    }

    // A scene is named with or without its folder. Objects made while no scene is being built go to the active scene,
    // the last one loaded Single; unloading a scene destroys its objects.
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Scene> loaded = new List<Scene>();
        private static Scene active, building;

        internal static Scene sceneForNewObjects => building ?? active;
        public static int sceneCount => loaded.Count;

        // The host registers the code that builds a scene's content.
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetSceneAt(int index)
        {
            return loaded[index];
        }

        public static Scene GetSceneByName(string name)
        {
            return loaded.FirstOrDefault(scene => scene.name == Short(name)) ?? new Scene(Short(name));
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.Post(() => Load(Short(sceneName), mode));
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Engine.Post(() =>
            {
                Scene scene = GetSceneByName(sceneName);
                if (scene.isLoaded)
                {
                    Unload(scene);
                }
            });
            return new AsyncOperation();
        }

        internal static void UnloadAll()
        {
            foreach (Scene scene in loaded.ToArray())
            {
                Unload(scene);
            }
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.Log($"Scene '{name}' couldn't be loaded: it is not registered");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                UnloadAll();
            }
            Scene scene = new Scene(name) { isLoaded = true };
            loaded.Add(scene);
            active = mode == LoadSceneMode.Single ? scene : active ?? scene;
            building = scene;
            try
            {
                build();
            }
            finally
            {
                building = null;
            }
        }

        private static void Unload(Scene scene)
        {
            loaded.Remove(scene);
            scene.isLoaded = false;
            foreach (GameObject obj in GameObject.all.Where(obj => obj.scene == scene).ToArray())
            {
                obj.DestroyNow();
            }
            if (active == scene)
            {
                active = loaded.FirstOrDefault();
            }
        }

        private static string Short(string name)
        {
            return name.Substring(name.LastIndexOf('/') + 1);
        }
    }
}
