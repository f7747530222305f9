// Stand-in host of the Unity engine: the frame loop, scene registry and the host-set state (input, screen, language, paths).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        public static SystemLanguage Language = SystemLanguage.English;
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static TextWriter Log = Console.Out;

        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static AsyncOperation pendingScene;
        internal static bool building, sceneLoaded;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            while (scenes.Count <= buildIndex) scenes.Add(new KeyValuePair<string, Action>(null, null));
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null) go.DestroyNow();
            GameObject.all.Clear();
            scenes.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            pendingScene = null;
            building = sceneLoaded = false;
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Physics2D.ResetState();
        }

        public static void SetMouse(Vector3 screenPosition, bool held) { Input.Set(screenPosition, held); }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            while (Broadcast("Start", true)) { }   // objects made in a Start start in the same frame
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.inFixedStep = true;
                Time.fixedTime += Time.fixedDeltaTime;
                Broadcast("FixedUpdate", false);
                Time.inFixedStep = false;
            }
            Broadcast("Update", false);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready && c.owner != null && c.owner.gameObject.activeInHierarchy) c.Resume();
            Broadcast("LateUpdate", false);
            EndOfFrame();
        }

        // Sends a frame message to every enabled, awake component of the active objects, in creation order;
        // true when some component started.
        static bool Broadcast(string message, bool isStart)
        {
            bool any = false;
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed || !c.awoken || !c.isEnabled || !go.activeInHierarchy) continue;
                    if (isStart)
                    {
                        if (c.started) continue;
                        c.started = any = true;
                    }
                    else if (!c.started) continue;
                    c.SendEngineMessage(message);
                }
            return any;
        }

        static void EndOfFrame()
        {
            foreach (var pair in pendingDestroys.ToArray())
                if (pair.Value <= Time.time)
                {
                    pendingDestroys.Remove(pair);
                    if (pair.Key) pair.Key.DestroyNow();
                }
            if (pendingScene != null && pendingScene.allowSceneActivation) SwitchScene();
        }

        static void SwitchScene()
        {
            AsyncOperation op = pendingScene;
            pendingScene = null;
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
            pendingDestroys.RemoveAll(p => !p.Key);
            Application.loadedLevel = op.sceneIndex;
            Application.loadedLevelName = scenes[op.sceneIndex].Key;
            building = true;
            try { scenes[op.sceneIndex].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.awoken && !c.destroyed && go.activeInHierarchy) c.Activate();
            op.progress = 1f;
            op.isDone = true;
            bool first = !sceneLoaded;
            sceneLoaded = true;
            if (first) return;   // as in a Unity player, the first scene gets no OnLevelWasLoaded
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c.awoken && !c.destroyed && go.activeInHierarchy) c.SendEngineMessage("OnLevelWasLoaded", op.sceneIndex, true);
        }
    }
}
