// Stand-in for the Unity engine: Debug. Not Unity's code; a log line is printed.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
