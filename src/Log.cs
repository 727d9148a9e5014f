/*
 * Forwards info messages to one shared log source; Init must run before any LogInfo call.
 */
using BepInEx.Logging;

namespace SpeedrunTimeDisplay
{
    internal static class Log
    {
        static ManualLogSource logSource;

        internal static void Init(ManualLogSource source) => logSource = source;

        internal static void LogInfo(object data) => logSource.LogInfo(data);
    }
}
