// Stand-in for the Unity engine's AsyncOperation: a scene load that switches at the end of a frame once activation is allowed.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
