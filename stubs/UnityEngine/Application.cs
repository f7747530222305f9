// Stand-in for the Unity engine's Application: scene loading through Host's registered scenes, platform and paths.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always the macOS editor in this stub; Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.OSXEditor; } }
        public static SystemLanguage systemLanguage { get { return Host.Language; } }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.PersistentDataPath);
                return Host.PersistentDataPath;
            }
        }

        public static void LoadLevel(int index) { LoadLevelAsync(index); }
        public static void LoadLevel(string name) { LoadLevelAsync(name); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            if (index < 0 || index >= Host.scenes.Count || Host.scenes[index].Value == null)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            Host.pendingScene = new AsyncOperation { sceneIndex = index, progress = 0.9f };
            return Host.pendingScene;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            int index = Host.SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return LoadLevelAsync(index);
        }

        /// <summary>
        /// Only writes the URL to the log in this stub; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Host.Log.WriteLine("OpenURL: " + url); }

        internal static void Reset()
        {
            loadedLevel = 0;
            loadedLevelName = "";
            targetFrameRate = -1;
        }
    }
}
