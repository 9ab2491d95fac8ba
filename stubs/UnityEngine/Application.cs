// Stand-in for Unity's Application: LoadLevel takes effect at the end of the frame through the FrameLoop.
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Where the game saves; the host sets it.
        /// </summary>
        public static string persistentDataPath { get; set; }

        public static void LoadLevel(string name)
        {
            FrameLoop.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }
}
