// Stand-in for the Unity engine: application, time, input, saved preferences, log, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static string persistentDataPath { get; internal set; }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index)
        {
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 60;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    /// <summary>What the host sets for the next frame; cleared after it.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static int touchCount { get; private set; }
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        /// <summary>One finger on the screen, which Unity also reports as the left mouse button.</summary>
        public static void Touch(Vector3 position, TouchPhase phase)
        {
            touchCount = 1;
            mousePosition = position;
            if (phase == TouchPhase.Began)
                down.Add(KeyCode.Mouse0);
            if (phase == TouchPhase.Ended)
                up.Add(KeyCode.Mouse0);
            else
                held.Add(KeyCode.Mouse0);
        }

        internal static void EndFrame()
        {
            down.Clear();
            held.Clear();
            up.Clear();
            touchCount = 0;
        }
    }

    /// <summary>Kept as key, kind and value lines in a file of the data folder, written at each
    /// change so that the next start reads them back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                    values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", "\\n"));
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return values.TryGetValue(key, out value) && int.TryParse(value, out int result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>A field type only: there is no Java here.</summary>
    public class AndroidJavaObject
    {
    }
}
