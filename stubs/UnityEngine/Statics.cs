// Stands in for Unity's static services: Time, Input, Screen, Application, SystemInfo, Debug, Random, Resources.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Input here never sees the mouse: its position stays zero and no button is ever down, unlike
    /// Unity.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => Engine.frameTime;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "standin-" + Environment.MachineName;
    }

    public static class Application
    {
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClient");

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Print(message);
        public static void LogWarning(object message) => Print(message);
        public static void LogError(object message) => Print(message);
        public static void LogException(Exception exception) => Print(exception);

        // One line: an exception gives its message and the frame it was thrown in.
        static void Print(object message)
        {
            string s = message == null ? "Null" : message.ToString();
            if (message is Exception)
            {
                s = string.Join(" ", s.Split('\n').Take(2));
            }
            Console.WriteLine(s.Replace("\r", "").Replace('\n', ' '));
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
            // return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Resources
    {
        // Missing art: a blank object of that type named after the path's last segment.
        public static T Load<T>(string path) where T : Object
        {
            // Unity returns null for a path with no asset, but this stub always returns an object.
            T o = (T)Activator.CreateInstance(typeof(T));
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return o;
        }
    }
}
