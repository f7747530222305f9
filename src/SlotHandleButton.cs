/*
 * Animates the machine's slot handle and, when pressed, returns the creature and plays the handle
 * sound. The machine calls InitForMachineInit or PlayForMachine to choose a one-shot sequence and
 * enable or disable the collider. Update parks finished "out" sequences on a stopped "empty"
 * frame. While PlayForMachine has switched it on, Update also replays the "play" shake about every
 * five seconds.
 */
using GAF.Core;
using UnityEngine;

public class SlotHandleButton : Buttons
{
	private GAFBakedMovieClip HandleGAF;
	private float timeSinceLastShake;
	/// <summary>
	/// Only PlayForMachine sets this. InitForMachineInit clears it, which ends the repeating shake.
	/// </summary>
	private bool resetTimerForMachine;
	private Collider2D slotHandleCollider;


	private void Start ()
	{
		HandleGAF = gameObject.GetComponent<GAFBakedMovieClip>();
		timeSinceLastShake = Time.time;
		resetTimerForMachine = false;

		slotHandleCollider = GetComponent<Collider2D>();
	}


	private void Update ()
	{
		if (!HandleGAF.isPlaying())
		{
			// This check runs once a one-shot has ended. A sequence whose name contains "out" is
			// switched to "empty" and held on frame 1.
			if ((HandleGAF.sequenceIndexToName(HandleGAF.getCurrentSequenceIndex()).Contains("out")))
			{
				HandleGAF.setSequence("empty",true);
				HandleGAF.gotoAndStop(1);
			}
		}


		// Example: after PlayForMachine at t = 10, the first shake starts once t passes 15 and the
		// animation has stopped. Each shake resets the timer, so the next one waits at least
		// another five seconds.
		if (Time.time - timeSinceLastShake > 5)
		{
			if ((resetTimerForMachine) && (!HandleGAF.isPlaying()))
			{
				HandleGAF.setSequence("play",true);
				HandleGAF.gotoAndPlay(1);
				timeSinceLastShake = Time.time;
			}

			
		}
	}

	protected override void buttonPushed()
	{
		base.buttonPushed ();

		TouchedObjects.machineScript.ReturnTheCreature();


		SoundManager.instance.PlaySound(SoundManager.AudioClipsNames.machineHandle);



	}

	/// <summary>
	/// Unlike PlayForMachine, this neither resets the timer nor starts playback, and it stops the
	/// idle shake.
	/// </summary>
	public void InitForMachineInit(string initString, bool setCollider)
	{
		HandleGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
		HandleGAF.setSequence(initString,true);
		resetTimerForMachine = false;

		slotHandleCollider.enabled = setCollider;

	}


	public void PlayForMachine(string initString, bool tempBool, bool setCollider)
	{
		resetTimerForMachine = tempBool;
		timeSinceLastShake = Time.time;

		HandleGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
		HandleGAF.setSequence(initString,true);

		slotHandleCollider.enabled = setCollider;

	}
		

}
