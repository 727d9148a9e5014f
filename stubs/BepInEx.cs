// Stand-in for BepInEx, UnityEngine and R2API: only what the plug-in calls. The host holds keys.
using System;
using System.Collections.Generic;
using System.IO;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;
        public BepInPlugin(string guid, string name, string version) => GUID = guid;
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency }
        public BepInDependency(string guid, DependencyFlags flags) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger = new Logging.ManualLogSource();
        protected Configuration.ConfigFile Config;
        protected BaseUnityPlugin() => Config = new Configuration.ConfigFile(((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).GUID + ".cfg");
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogInfo(object data) => Console.WriteLine(data);
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T> { public T Value; }

    public class ConfigFile
    {
        readonly string path;
        public ConfigFile(string path) => this.path = path;

        /// <summary>
        /// This stub ignores section, matching by key alone, unlike BepInEx, which keys entries by
        /// section and key.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair[0].Trim() == key) return new ConfigEntry<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T)) };
            }
            File.AppendAllText(path, "## " + description + "\n" + key + " = " + defaultValue + "\n");
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}

namespace UnityEngine
{
    public class MonoBehaviour { }
    public enum KeyCode { Backspace, Minus }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// True every frame the key is held in this stub, unlike Unity, which gives true only on
        /// the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key);
    }
}

namespace R2API.Utils
{
    public static class ChatMessage
    {
        public static void SendColored(string message, string colorHex) => Console.WriteLine("<color=" + colorHex + ">" + message + "</color>");
    }
}
