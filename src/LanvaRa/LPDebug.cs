/*
 * Wraps Unity's Debug logging in methods marked Conditional on a settings symbol. Calls to them,
 * including evaluation of their arguments, are dropped at compile time unless that symbol is
 * defined.
 */
using System.Diagnostics;

using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LanvaRa
{
    public static class LPDebug
    {
        [Conditional(Constants.Settings.DebugModeKey)]
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// The context overloads pass a Unity object along, so selecting the log entry in the
        /// editor highlights that object.
        /// </summary>
        [Conditional(Constants.Settings.DebugModeKey)]
        public static void Log(string message, Object context)
        {
            Debug.Log(message, context);
        }

        [Conditional(Constants.Settings.DebugModeKey)]
        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        [Conditional(Constants.Settings.DebugModeKey)]
        public static void LogWarning(string message, Object context)
        {
            Debug.LogWarning(message, context);
        }

        [Conditional(Constants.Settings.DebugModeKey)]
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        [Conditional(Constants.Settings.DebugModeKey)]
        public static void LogError(string message, Object context)
        {
            Debug.LogError(message, context);
        }
    }
}
