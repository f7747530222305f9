/*
 * When pressed while the machine waits for a mix, plays a sound, starts mixing and turns on
 * blinking; Update then switches to a looping blink once the play-once sequence finishes.
 */
using UnityEngine;
using GAF.Core;

public class MixButton : Buttons
{
    SoundManager            soundMan;
    GAFBakedMovieClip       mixButtonGAF;
    public bool             isBlinkingEnabled;
    
    // Use this for initialization
    void Start ()
    {
        soundMan = SoundManager.instance;
        mixButtonGAF = gameObject.GetComponent<GAFBakedMovieClip>();
        isBlinkingEnabled = false;
    }
    
    void OnEnable ()
    {
        // Reset on every enable, so a reactivated button does not blink until it is pushed again.
        isBlinkingEnabled = false;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Fires only when the stopped current sequence's name contains "in" as a substring and a
        // push has enabled blinking.
        if (!mixButtonGAF.isPlaying() && mixButtonGAF.sequenceIndexToName(mixButtonGAF.getCurrentSequenceIndex()).Contains("in") && isBlinkingEnabled)
        {
            mixButtonGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Loop);
            mixButtonGAF.setSequence("blink", true);
        }
    }
    
    protected override void buttonPushed ()
    {
        // Pushes in any other machine state are ignored.
        if (TouchedObjects.machineScript.currMachineStates == Machine.MachineStates.WAITING_FOR_MIX)
        {
            soundMan.PlaySoundFromCreatureAudioClipSource(SoundManager.AudioClipsNames.mixButtonSound, 1.0f, false);
            TouchedObjects.machineScript.MixingTheItems();
            isBlinkingEnabled = true;
        }
    }
    
    public void InitForMachineInit(string initString)
    {
        mixButtonGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
        mixButtonGAF.setSequence(initString, true);
    }
    
    public void PlayForMachine(string initString)
    {
        mixButtonGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
        mixButtonGAF.setSequence(initString, true);
    }
}
