// Stand-in for the Unity engine's AudioSource: keeps which clip plays, how (volume, loop, mute) and for how long; no sound.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        [EngineState] bool clipPlaying;
        [EngineState] float clipEnd = -1f, oneShotEnd = -1f;
        [EngineState] int clipFrame = -1, oneShotFrame = -1;

        // The clip plays until stopped if it loops, else until its length has passed; a one-shot until
        // its length has passed. Each counts for at least the frame it started (0-long placeholders).
        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                bool main = clipPlaying && clip != null && (loop || Time.time < clipEnd || Time.frameCount == clipFrame);
                return main || Time.time < oneShotEnd || Time.frameCount == oneShotFrame;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            clipPlaying = true;
            clipFrame = Time.frameCount;
            clipEnd = Time.time + clip.length;
        }

        public void Stop() { clipPlaying = false; oneShotEnd = -1f; oneShotFrame = -1; }

        // Plays the clip over whatever plays, leaving clip unchanged.
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot == null) return;
            lastOneShot = oneShot;
            oneShotFrame = Time.frameCount;
            oneShotEnd = System.Math.Max(oneShotEnd, Time.time + oneShot.length);
        }

        // The last clip given to PlayOneShot (not Unity API: lets the host report one-shot sounds).
        public AudioClip lastOneShot { get; private set; }

        void OnEnable() { if (playOnAwake && clip != null && !clipPlaying) Play(); }
    }
}
