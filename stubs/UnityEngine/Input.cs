// Stand-in for the Unity engine's input device, screen and application state (fed by the host through Player).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only a few keys exist here, and their numbers count up from zero, whereas Unity's KeyCode
    /// has far more keys with fixed numbers of their own, so casting a key to int gives other
    /// values than in Unity.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; internal set; }

        internal static void EndFrame() => down.Clear();
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; internal set; }
        public static string lastOpenedURL { get; internal set; }
        public static void Quit() => isQuitting = true;
        /// <summary>
        /// No browser is opened here: the url is only recorded, and Quit likewise only sets a flag,
        /// where Unity really leaves the player.
        /// </summary>
        public static void OpenURL(string url) => lastOpenedURL = url;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class QualitySettings
    {
        public static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Debug
    {
        public static System.IO.TextWriter Output = Console.Error;
        public static void Log(object message) => Output.WriteLine(message);
        public static void LogWarning(object message) => Output.WriteLine("Warning: " + message);
        public static void LogError(object message) => Output.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Output.WriteLine("Exception: " + exception);
    }
}
