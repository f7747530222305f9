// Stand-in for the GAF plug-in's movie clips: named sequences of frames played at the clip's frame rate over simulated time.
using System;
using System.Collections.Generic;
using UnityEngine;
using GAFInternal.Core;

namespace GAF.Core
{
    [Serializable]
    public class GAFSequence
    {
        public string name;
        public int frames = 1;
    }

    [Serializable]
    public class GAFClipSettings
    {
        public int spriteLayerValue;
        public Color animationColorMultiplier = new Color(1, 1, 1, 1);
    }

    // Frame numbers are 1-based within the current sequence; sequence indices follow the sequences list.
    public abstract class GAFClip : MonoBehaviour, IGAFMovieClip
    {
        public float fps = 30;
        public List<GAFSequence> sequences = new List<GAFSequence>();
        public GAFWrapMode wrapMode = GAFWrapMode.Loop;
        public bool playOnStart = true;
        public GAFClipSettings settings = new GAFClipSettings();
        // What the clip shows: the settings as the last reload() applied them.
        public int shownSpriteLayerValue;
        public Color shownColorMultiplier = new Color(1, 1, 1, 1);

        // Sent when the clip reaches the end of its sequence and stops (wrap modes other than Loop).
        public event Action<IGAFMovieClip> on_stop_play;

        int sequenceIndex;
        int frame = 1;
        bool playing, commanded;
        float elapsed;

        void Awake() { reload(); }

        void Start()
        {
            if (playOnStart && !commanded) gotoAndPlay(1);
        }

        void Update()
        {
            if (!playing || sequences.Count == 0) return;
            elapsed += Time.deltaTime;
            float step = 1f / fps;
            while (playing && elapsed >= step - 0.0001f)
            {
                elapsed -= step;
                if (frame < sequences[sequenceIndex].frames) frame++;
                else if (wrapMode == GAFWrapMode.Loop) frame = 1;
                else
                {
                    playing = false;
                    if (on_stop_play != null) on_stop_play(this);
                }
            }
        }

        public bool setSequence(string sequenceName, bool playImmediately)
        {
            int i = sequences.FindIndex(s => s.name == sequenceName);
            if (i < 0) return false;
            sequenceIndex = i;
            if (playImmediately) gotoAndPlay(1); else gotoAndStop(1);
            return true;
        }

        public void setAnimationWrapMode(GAFWrapMode mode) { wrapMode = mode; }

        public void gotoAndPlay(int frameNumber) { GoTo(frameNumber); playing = true; }

        public void gotoAndStop(int frameNumber) { GoTo(frameNumber); playing = false; }

        void GoTo(int frameNumber)
        {
            commanded = true;
            elapsed = 0f;
            int last = sequences.Count > 0 ? sequences[sequenceIndex].frames : 1;
            frame = Math.Max(1, Math.Min(frameNumber, last));
        }

        public bool isPlaying() { return playing; }

        public int getCurrentSequenceIndex() { return sequenceIndex; }

        public string sequenceIndexToName(int index) { return index >= 0 && index < sequences.Count ? sequences[index].name : null; }

        public int getCurrentFrameNumber() { return frame; }

        public void reload()
        {
            shownSpriteLayerValue = settings.spriteLayerValue;
            shownColorMultiplier = settings.animationColorMultiplier;
        }
    }

    public class GAFBakedMovieClip : GAFClip { }

    public class GAFMovieClip : GAFClip { }
}
