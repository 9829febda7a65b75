// Stand-in for the Unity engine: input and time, answering from what the host sets each frame, and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow, Space, R
    }

    public static class Input
    {
        // The keys held, the keys that went down this frame, and the axes, as the host sets them.
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        // The frame's real seconds, as the host sets them.
        public static float unscaledDeltaTime;

        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
