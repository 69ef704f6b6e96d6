// Stand-in for the Unity engine's debug log, input, animator and canvas pieces: only the members
// the game's scripts call. Nothing is drawn or animated.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Input
    {
        public static Vector3 mousePosition; // set by the host
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditModeAttribute : Attribute { }

    public class Animator : Component
    {
        public void SetTrigger(string name) { } // no animation is played
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true, interactable = true;
    }

    public class RectOffset
    {
        public int left, right;
    }
}
