// Stand-in for the Unity engine: Screen. Not Unity's code. The monitor is a fixed 1920x1200, so a
// 16:9 or 4:3 design size in fullscreen gets black bars; a change of mode or size applies at once.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1200 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
