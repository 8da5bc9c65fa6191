// Stand-in for the Unity engine (not Unity's code): Input, Time, Debug, Application and Resources.
// Host side: set keys, the mouse and Resources' assets; read the quit flag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, A, D, E, S, W, Space, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool button;
        static bool buttonDown;

        /// <summary>Screen units, which are world units from the camera's position.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKey(string name) => GetKey(Code(name));

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));

        public static bool GetMouseButton(int index) => index == 0 && button;

        public static bool GetMouseButtonDown(int index) => index == 0 && buttonDown;

        /// <summary>A key by its name, such as "w" or "space".</summary>
        public static KeyCode Code(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        /// <summary>Host side: holds or lets go of a key; a new hold is that frame's key down.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
            {
                held.Remove(key);
            }
            else if (held.Add(key))
            {
                pressed.Add(key);
            }
        }

        /// <summary>Host side: presses or lets go of the left mouse button.</summary>
        public static void SetMouseButton(bool down)
        {
            buttonDown |= down && !button;
            button = down;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            buttonDown = false;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            button = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime => 1 / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public static class Application
    {
        /// <summary>Host side: set once the game has asked to quit.</summary>
        public static bool HasQuit { get; internal set; }

        public static void Quit() => HasQuit = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        /// <summary>Host side: puts an asset under a Resources path.</summary>
        public static void Add(string path, Object asset)
        {
            if (!assets.ContainsKey(path))
            {
                assets[path] = new List<Object>();
            }
            assets[path].Add(asset);
        }

        /// <summary>The assets under path that are, or carry, a T.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            IEnumerable<Object> found = assets.TryGetValue(path, out List<Object> list) ? list : Enumerable.Empty<Object>();
            return found.Select(asset => asset is GameObject go ? go.GetComponent<T>() : asset as T).Where(asset => asset != null).ToArray();
        }
    }
}
