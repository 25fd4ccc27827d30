// Stand-in for the Unity engine: the host API (frame loop, registries, input, reset) that Unity hides.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class StandIn
    {
        static partial void ResetMath();
        static partial void ResetUI();
        static partial void ResetPhysics();

        /// <summary>Every line written by Debug.Log/LogWarning/LogError/LogException, with its "[warn] "/"[error] " prefix.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Frames run since the last Reset (same as Time.frameCount).</summary>
        public static int FrameCount => Time.frameCount;

        /// <summary>Folder of Application.persistentDataPath (PlayerPrefs file lives there); setting it reloads PlayerPrefs from the new folder.</summary>
        public static string PersistentDataPath
        {
            get { return Application.dataFolder; }
            set
            {
                Application.dataFolder = value;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>Destroys every object (DontDestroyOnLoad and prefab templates too), clears PlayerPrefs (memory and file), clock, registries, log, input, invokes and coroutines.</summary>
        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.Clear();
            Time.Reset();
            Input.Reset();
            Resources.registry.Clear();
            Resources.loaded.Clear();
            SceneManager.scenes.Clear();
            SceneManager.active = new Scene { index = -1 };
            Screen.w = 1280;
            Screen.h = 720;
            ResetMath();
            ResetUI();
            ResetPhysics();
            Log.Clear();
        }

        /// <summary>Runs the given number of frames of dt seconds each (unscaled; Time.timeScale applies to deltaTime).</summary>
        public static void RunFrames(int frames, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.RunFrame(dt);
            }
        }

        /// <summary>Runs frames of dt seconds until the given unscaled time has passed.</summary>
        public static void RunSeconds(float seconds, float dt = 1f / 60f)
        {
            RunFrames(Mathf.CeilToInt(seconds / dt - 1e-4f), dt);
        }

        /// <summary>Creates the root of a prefab template: not in the scene, no lifecycle; GameObjects parented under it become part of it. Add components after parenting.</summary>
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name, false, true);
        }

        /// <summary>Registers an asset (usually a prefab template) that Resources.Load(path) returns.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            Resources.registry[path] = asset;
        }

        /// <summary>Registers a scene builder under its name; the build index is the registration order. Load it with SceneManager.LoadScene.</summary>
        public static void RegisterScene(string name, Action build)
        {
            SceneManager.scenes.Add((name, build));
        }

        /// <summary>Sets Screen.width and Screen.height.</summary>
        public static void SetScreenSize(int width, int height)
        {
            Screen.w = width;
            Screen.h = height;
        }

        /// <summary>Sets the value Input.GetAxis/GetAxisRaw return for the axis until changed.</summary>
        public static void SetAxis(string name, float value)
        {
            Input.axes[name] = value;
        }

        /// <summary>Holds a key down from the next frame (GetKeyDown true on that frame only) until ReleaseKey.</summary>
        public static void PressKey(KeyCode key)
        {
            if (Input.held.Add(key))
            {
                Input.pressed.Add(key);
            }
        }

        /// <summary>Releases a held key (GetKeyUp true on the next frame only).</summary>
        public static void ReleaseKey(KeyCode key)
        {
            if (Input.held.Remove(key))
            {
                Input.released.Add(key);
            }
        }

        /// <summary>Presses (down) or releases a mouse button (0 left, 1 right, 2 middle), like PressKey/ReleaseKey.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                PressKey(KeyCode.Mouse0 + button);
            }
            else
            {
                ReleaseKey(KeyCode.Mouse0 + button);
            }
        }

        /// <summary>Sets Input.mousePosition (screen pixels).</summary>
        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>Sets the touches Input reports (touchCount, GetTouch, touches) until changed; none clears them.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touchList = touches ?? new Touch[0];
        }
    }
}
