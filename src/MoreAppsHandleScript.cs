/*
 * Handle button that plays a one-shot shake every 5 seconds and on each push, returning to the
 * normal sequence when the shake ends; a push also calls SetSeaPuzzlePromo(false) on the parent
 * Lobby.
 */
using UnityEngine;
using GAF.Core;

public class MoreAppsHandleScript : Buttons
{
    float timeSinceLastShake;
    GAFMovieClip movieClip;
    private Lobby lobby;

	// Use this for initialization
	void Start ()
    {
        timeSinceLastShake = Time.time;
        movieClip = GetComponent<GAFMovieClip> ();
		lobby = gameObject.GetComponentInParent<Lobby>();
		isYesTouch = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (movieClip.sequenceIndexToName(movieClip.getCurrentSequenceIndex()) == "shake" && !movieClip.isPlaying())
        {
            PlaySequence("normal", GAFInternal.Core.GAFWrapMode.Once);
        }

        // timeSinceLastShake is set in Start and on each shake, so e.g. a push at t=12 delays the
        // next automatic shake until after t=17.
        if (Time.time - timeSinceLastShake > 5 && timeSinceLastShake != 0)
        {
            PlaySequence("shake", GAFInternal.Core.GAFWrapMode.Once);
            timeSinceLastShake = Time.time;
        }
    }

    void PlaySequence(string sequenceName, GAFInternal.Core.GAFWrapMode wrapMode)
    {
        movieClip.setAnimationWrapMode(wrapMode);
        movieClip.setSequence(sequenceName, true);
    }

    protected override void buttonPushed ()
    {
        base.buttonPushed ();
        PlaySequence("shake", GAFInternal.Core.GAFWrapMode.Once);
        timeSinceLastShake = Time.time;
		lobby.SetSeaPuzzlePromo(false);
    }
}
