/*
 * Runs the clips tagged "drill" and "zigzag" together while the button is held. On the first
 * ContinousTouch of a hold it sets isPlayingAnimation and plays the start and loop sounds. Update
 * then drives the clips from "start" into "loop". Release plays "end" on both clips and the end
 * sound, then resets the per-hold flag.
 */
using UnityEngine;
using GAF.Core;
using GAFInternal.Core;

public class GAFButton : TouchedObjects
{
    private GAFBakedMovieClip buttonDrill;
    private GAFBakedMovieClip buttonZigZag;
    public bool isPlayingAnimation;
    private bool firstTouchCall;

    // Use this for initialization
    private void Start()
    {
        // Each clip is taken from the first object found with its tag, so both tags must exist
        // when Start runs.
        buttonDrill = GameObject.FindGameObjectsWithTag("drill")[0].GetComponent<GAFBakedMovieClip>();
        buttonDrill.setAnimationWrapMode(GAFWrapMode.Once);
        buttonZigZag = GameObject.FindGameObjectsWithTag("zigzag")[0].GetComponent<GAFBakedMovieClip>();
        buttonZigZag.setAnimationWrapMode(GAFWrapMode.Once);
        isPlayingAnimation = false;
        firstTouchCall = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isPlayingAnimation)
        {
            // This compares raw sequence indices of the drill clip only, and the zigzag clip
            // follows them. Index 3 restarts both clips on "start". If the drill clip has stopped
            // on index 1, both switch to looping "loop" and the flag is cleared, so that switch
            // happens once per hold.
            if (buttonDrill.getCurrentSequenceIndex() == 3)
            {
                buttonDrill.setAnimationWrapMode(GAFWrapMode.Once);
                buttonZigZag.setAnimationWrapMode(GAFWrapMode.Once);
                buttonDrill.setSequence("start", true);
                buttonZigZag.setSequence("start", true);
            }

            if (!buttonDrill.isPlaying() && buttonDrill.getCurrentSequenceIndex() == 1)
            {
                isPlayingAnimation = false;
                buttonDrill.setAnimationWrapMode(GAFWrapMode.Loop);
                buttonZigZag.setAnimationWrapMode(GAFWrapMode.Loop);
                buttonDrill.setSequence("loop", true);
                buttonZigZag.setSequence("loop", true);
            }
        }
    }

    protected override void ContinousTouch(Vector3 newPos)
    {
        // firstTouchCall makes the flag and sounds fire only once per hold, even if ContinousTouch
        // is called again.
        if (!firstTouchCall)
        {
            isPlayingAnimation = true;
            SoundManager.instance.PlayTwoSoundsFollowedByEachOtherFromGeneralAudioSource(SoundManager.AudioClipsNames.zigzagStartSound, SoundManager.AudioClipsNames.zigzagLoopSound, 1);
            firstTouchCall = true;
        }
    }

    protected override void TouchStopped()
    {
        StopZigDrillAnimation();
        SoundManager.instance.PlayLoopedSoundFromGeneralAudioSource(SoundManager.AudioClipsNames.zigzagEndSound, 1, false);
        // Clearing the flag lets the next hold start the animation and sounds again.
        firstTouchCall = false;
    }

    public void StopZigDrillAnimation()
    {
        isPlayingAnimation = false;
        buttonDrill.setAnimationWrapMode(GAFWrapMode.Once);
        buttonDrill.setSequence("end", true);
        buttonZigZag.setAnimationWrapMode(GAFWrapMode.Once);
        buttonZigZag.setSequence("end", true);
    }

    /// <summary>
    /// Sets both clips to the named sequence and stops them on frame 1, so they show a still pose.
    /// </summary>
    public void InitForMachineInit(string initString)
    {
        buttonDrill.setSequence(initString, true);
        buttonDrill.gotoAndStop(1);

        buttonZigZag.setSequence(initString, true);
        buttonZigZag.gotoAndStop(1);
    }
}
