// Stand-in for Unity's UnityEngine, not the real engine: only the members that this project calls.
namespace UnityEngine
{
    /// <summary>A plain base class: here nothing calls its messages but the host.</summary>
    public class MonoBehaviour
    {
    }

    public static class Debug
    {
        /// <summary>Writes the message to the console.</summary>
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>Seeds the generator, so that the same seed plays the same game.</summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A whole number from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}

// src/ names these namespaces in its using lines and calls nothing in them.
namespace UnityEngine.UI
{
    public class Button
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
