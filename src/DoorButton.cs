/*
 * Plays a short door-rattle on the machine's left and right doors. Each variant opens the doors
 * slightly with a local-x tween, a coroutine waits out the opening time, then the doors bounce
 * back to their starting local x while the close sound plays. The plain sequence disables this
 * button's collider while both current machine objects evaluate to false, and
 * ChangeDoorIsTouchable restores it when the right door's closing tween completes.
 */
using UnityEngine;
using System.Collections;

public class DoorButton : Buttons {

	SoundManager soundMan;
	BoxCollider2D collider;

	// Use this for initialization
	void Start () {
		soundMan = SoundManager.instance;
		collider = gameObject.GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void buttonPushed()
	{	
		base.buttonPushed();

		// IF THE DOOR IS ON UNLOCKED INSTRUMENTS AND UNLOCKED ANIMALS CHANGE THE COLLIDER TO NONE
		if(machineScript.currInstrumentObj == false && machineScript.currAnimalObj == false)
		{
			DoorStuckAnimationSequence();
		}
	}

	public void DoorStuckAnimationSequence()
	{
		if(machineScript.currInstrumentObj == false && machineScript.currAnimalObj == false)
		{
			collider.enabled = false;
		}
		
		iTween.MoveTo(machineScript.leftDoor, iTween.Hash("x", -2.2, "time", 0.3, "easeType", "linear", "islocal", true));
		iTween.MoveTo(machineScript.rightDoor, iTween.Hash("x", 0.1, "time", 0.3, "easeType", "linear", "islocal", true));
		StartCoroutine(CloseTheDoorsFromButtonCoroutine(0.3f));

		soundMan.PlaySound(SoundManager.AudioClipsNames.openTheDoorsSound, 1.0f);
	}

	public void DoorStuckAnimationForLockedCreature()
	{
		// This variant opens the doors wider, over 0.4 s instead of 0.3 s, and never touches the
		// collider.
		iTween.MoveTo(machineScript.leftDoor, iTween.Hash("x", -2.9, "time", 0.4, "easeType", "linear", "islocal", true));
		iTween.MoveTo(machineScript.rightDoor, iTween.Hash("x", 0.8, "time", 0.4, "easeType", "linear", "islocal", true));
		StartCoroutine(CloseTheDoorsFromButtonCoroutine(0.4f));

		soundMan.PlaySound(SoundManager.AudioClipsNames.openTheDoorsSound, 1.0f);
	}

	IEnumerator CloseTheDoorsFromButtonCoroutine(float waitTime)
	{
		// Waits as long as the opening tween, so the doors start closing once they are fully open.
		yield return new WaitForSeconds(waitTime);

		iTween.MoveTo(machineScript.leftDoor, iTween.Hash("x", machineScript.leftDoorStartingLocalPos.x, "time", 0.4, "easeType", "easeOutBounce", "islocal", true));
		// Only the right door's tween calls back, and it calls this object's method by name.
		iTween.MoveTo(machineScript.rightDoor, iTween.Hash("x", machineScript.rightDoorStartingLocalPos.x, "time", 0.4, "easeType", "easeOutBounce", "islocal", true, "oncompletetarget", gameObject, "oncomplete", "ChangeDoorIsTouchable"));

		soundMan.PlaySound(SoundManager.AudioClipsNames.closeTheDoorsSound, 1.0f);
	}

	void ChangeDoorIsTouchable()
	{
		if(machineScript.currInstrumentObj == false && machineScript.currAnimalObj == false)
		{
			collider.enabled = true;
		}	
	}
}
