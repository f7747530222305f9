/*
 * Drives one spawned creature: it loads tuning values keyed by the machine's current animal and
 * instrument names, cycles its GAF animation sequences with matching sounds, turns touch drags
 * into tap or directional gestures, and applies random jump forces to its Rigidbody2D. Update
 * advances through seqNameArr whenever the clip stops. TapGestureActivated uses the same index,
 * and both feed JumpLogic's counters. JumpFromMachine starts the creature's time outside the
 * machine by ignoring collision with the machine's lower body and showing the shadow.
 * ReturnToMachine ends it by setting isReturningToMachine, which stops sequence advancing in
 * Update and suppresses all three random jump methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CreatureBehavior : TouchedObjects {
	Dictionary <string, float> creatureSizeDict;
	bool isFirstTouchCall;
	bool isChosenAnim;
	public bool hasDiffBackground;
	/// <summary>
	/// Latch so the sound for the sequence already playing when the creature appears is played once
	/// from Update, not on every frame.
	/// </summary>
	bool firstAnimeSeqRunning;
	bool isReturningToMachine;
	public bool isLocked;
	float dragStartingTime;
	/// <summary>
	/// JumpLogic counts sequence changes in these two counters against the thresholds set in Start.
	/// </summary>
	int normalJumpCounter;
	int highJumpCounter;
	int highJumpThreshold;
	int normalJumpThreshold;
	int gestureDirection;
	/// <summary>
	/// Index into seqNameArr of the last sequence started; -1 means the next advance plays element
	/// 0.
	/// </summary>
	int currSeqNum;
	public string[] seqNameArr;
	public string returnSeqName;

	Vector3 lastGesturePos;
	Vector3 dragStartingPos;

	float creatureOutSize;
	float creatureInSize;
	float creatureSpinSize;	
	float creatureJumpFromMachineMin;
	float creatureJumpFromMachineMax;
	float creatureJumpNormalMin;
	float creatureJumpNormalMax;
	float creatureJumpDirectionMin;
	float creatureJumpDirectionMax;
	float creatureGravityScale;
	float _yPosLockedInMachine;
	float _xPosLockedInMachine;
	float _creatureLockedScale;

	int tempRandomRange;
	uint tempUint;

	float iphoneScalingRatioOut;
	float iphoneScalingRatioIn;

	Collider2D colliderPhysics;
	Collider2D colliderTouch;
	GAF.Core.GAFBakedMovieClip creatureGAF;

	ShadowScript _shadowScript;

	SoundManager soundMan;

	bool jumpedFromMachine;

	public ShadowScript shadowScript
	{
		get {return _shadowScript;}
	} 

	public float xPosLockedInMachine
	{
		get {return _xPosLockedInMachine;}	
	}

	public float yPosLockedInMachine
	{
		get {return _yPosLockedInMachine;}	
	}

	public float creatureLockedScale
	{
		get {return _creatureLockedScale;}
	}

	void Awake()
	{
		// The three locked-in-machine values are read in Awake so the public getters can be used
		// before Start runs. The parameter key is the active animal item name followed directly by
		// the active instrument item name.
		_yPosLockedInMachine = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).yPosLockedInMachine;
		_xPosLockedInMachine = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).xPosLockedInMachine;
		_creatureLockedScale = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureLockedScale;
	}

	void Start () {
		iphoneScalingRatioOut = GameManager.instance.GetPercentageScalingCreaturesOut();
		iphoneScalingRatioIn = GameManager.instance.GetPercentageScalingCreaturesIn();

		jumpedFromMachine = false;

		// Expects at least two Collider2D components, one of them a trigger. The trigger becomes
		// the touch collider and the other becomes the physics collider; with fewer than two, the
		// index 1 access throws.
		Collider2D[] tempColliders = gameObject.GetComponents<Collider2D>();

		if(tempColliders[0].isTrigger)
		{
			colliderPhysics = tempColliders[1];
			colliderTouch = tempColliders[0];
		}
		else
		{
			colliderPhysics = tempColliders[0];
			colliderTouch = tempColliders[1];
		}
		
		lastGesturePos = Vector3.zero;
		dragStartingPos = Vector3.zero;

		// Only the out and in sizes are multiplied by GameManager's device scaling ratios; spin
		// size, jump forces and gravity are used as stored.
		creatureOutSize = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureOutSize * iphoneScalingRatioOut;
		creatureInSize = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureInSize * iphoneScalingRatioIn;
		creatureSpinSize = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureSpinSize;
		creatureJumpFromMachineMin = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpFromMachineMin;
		creatureJumpFromMachineMax = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpFromMachineMax;
		creatureJumpNormalMin = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpNormalMin;
		creatureJumpNormalMax = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpNormalMax;
		creatureJumpDirectionMin = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpDirectionMin;
		creatureJumpDirectionMax = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureJumpDirectionMax;
		creatureGravityScale = GameParameters.GetGameParameters().GetCreature(machineScript.currAnimalObj.GetActiveItem().name + machineScript.currInstrumentObj.GetActiveItem().name).creatureGravityScale;

		isFirstTouchCall = false;
		isChosenAnim = false;
		firstAnimeSeqRunning = false;
		isReturningToMachine = false;
		isLocked = false;

		dragStartingTime = 0f;
		normalJumpCounter = 0;
		highJumpCounter = 0;
		gestureDirection = 0;
		currSeqNum = -1;

		// With these values, every third JumpLogic call applies a jump, and every second one of
		// those jumps is a high sideways one.
		highJumpThreshold = 2;
		normalJumpThreshold = 3;
		tempRandomRange = 0;
		tempUint = 0;

		creatureGAF = gameObject.GetComponent<GAF.Core.GAFBakedMovieClip>();

		_shadowScript = null;

		soundMan = SoundManager.instance;

		// The shadow is created with its renderer hidden; EnableShadow shows it after
		// JumpFromMachine.
		LoadShadowCreatureGAF();

		soundMan.MuteCreatureSoundForReturningToMachine(false);

		LoadCreatureSoundsFromCreatureBehavior();

		GetComponent<Rigidbody2D>().gravityScale = creatureGravityScale;

	}

	void LoadShadowCreatureGAF()
	{
		// Instantiated copies get a "(Clone)" suffix, so only the text before the first '(' is
		// used to find Resources/Prefabs/Shadow plus that name. If no such prefab exists,
		// Resources.Load gives null and the next line throws.
		GameObject tempObjShadowAssets = Resources.Load("Prefabs/Shadow" + gameObject.name.Split(new char[] {'('})[0]) as GameObject;
		
		tempObjShadowAssets = Instantiate(tempObjShadowAssets, tempObjShadowAssets.transform.position, Quaternion.identity) as GameObject;
		
		tempObjShadowAssets.transform.parent = GameObject.Find("MachineHolder").transform;
		tempObjShadowAssets.GetComponent<MeshRenderer>().enabled = false;
		
		_shadowScript = tempObjShadowAssets.GetComponent<ShadowScript>();
	}

	void LoadCreatureSoundsFromCreatureBehavior()
	{
			soundMan.LoadCreatureSounds(machineScript.currAnimalObj.GetActiveItem().name, machineScript.currInstrumentObj.GetActiveItem().name);
	}
	public void DestroyShadow()
	{
		Destroy(_shadowScript.gameObject);
	}

	void Update () {

		// Plays the sound for whatever sequence is already running, once, and only while the
		// creature is neither returning nor locked.
		if(creatureGAF.isPlaying() == true && firstAnimeSeqRunning == false && isReturningToMachine == false && isLocked == false)
		{
			string tempCreatureSoundName = "creature" + creatureGAF.sequenceIndexToName(creatureGAF.getCurrentSequenceIndex()).ToUpper();
			soundMan.PlaySoundFromCreatureAudioClipSource((SoundManager.AudioClipsNames)Enum.Parse(typeof (SoundManager.AudioClipsNames), tempCreatureSoundName), 1.0f, false);

			firstAnimeSeqRunning = true;
		}

		// When the clip stops, the next name in seqNameArr is played once, JumpLogic runs, and its
		// sound plays. With three names, currSeqNum goes 0, 1, 2 and is reset to -1 after 2, so
		// the next stop plays element 0 again.
		if(creatureGAF.isPlaying() == false && isReturningToMachine == false && isLocked == false)
		{
			currSeqNum++;
			creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
			creatureGAF.setSequence(seqNameArr[currSeqNum], true);

			if(_shadowScript)
			{
				_shadowScript.UpdateGafClip(seqNameArr[currSeqNum], GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None);
			}
			
			JumpLogic();

			// The sound name is "creature" plus the upper-cased sequence name; Enum.Parse throws
			// if AudioClipsNames has no member with that exact name.
			string tempCreatureSoundName = "creature" + seqNameArr[currSeqNum].ToUpper();
			soundMan.PlaySoundFromCreatureAudioClipSource((SoundManager.AudioClipsNames)Enum.Parse(typeof (SoundManager.AudioClipsNames), tempCreatureSoundName), 1.0f, false);

			if(currSeqNum == seqNameArr.Length - 1)
			{
				currSeqNum = -1;
			}
		}

		if(_shadowScript)
		{
			// The shadow is moved to the creature's position every frame.
			_shadowScript.UpdateTheShadow(transform.position, false);
		}
	}
	//////////////////// TOUCH STUFF ////////////////////
	protected override void ContinousTouch(Vector3 newPos)
	{

		// While the machine waits for the jump, any touch on the creature makes the machine jump
		// it; gesture detection runs only in play mode.
		if(machineScript.currMachineStates == Machine.MachineStates.WAITING_FOR_CREATURE_JUMP)
		{
			print("JumpFromTouch");
			machineScript.JumpTheCreature();
			
		}
		else if(machineScript.currMachineStates == Machine.MachineStates.CREATURE_PLAY_MODE)
		{
			// The first call of a touch only records where and when the drag began.
			if(isFirstTouchCall == false) // IF IT"S THE FIRST CALL, TOUCHING THE CREATURE
			{
				isFirstTouchCall = true;
				dragStartingPos = newPos;
				dragStartingTime = Time.time;

				isChosenAnim = false;
			}
			else
			{
				if(isChosenAnim == false)
				{

					// These checks run in this order, and only until one fires, because each
					// gesture sets isChosenAnim. A touch held over 1 second counts as a tap
					// whatever its movement, and horizontal movement beyond 0.5 units wins over
					// vertical. For example, a move of (+0.7, +0.9) within 0.3 s gives Right, not
					// Up.
					if(Time.time - dragStartingTime > 1) // TAP
					{
						TapGestureActivated();
					}
					else if(newPos.x - dragStartingPos.x < -0.5) // LEFT
					{
						LeftGestureActivated();
						
					}
					else if (newPos.x - dragStartingPos.x > 0.5) // RIGTH
					{
						RightGestureActivated();
					}
					else if(newPos.y - dragStartingPos.y > 0.5) // UP
					{
						UpGestureActivated();	
					}
					else if(newPos.y - dragStartingPos.y < -0.5) // DOWN
					{
						DownGestureActivated();
					}
				}	
			}
		}
	}

	protected override void TouchStopped()
	{
		if(machineScript.currMachineStates == Machine.MachineStates.CREATURE_PLAY_MODE)
		{
			// Clearing the start values lets the next touch start a new gesture.
			dragStartingPos = Vector3.zero;
			dragStartingTime = 0f;
			isFirstTouchCall = false;
			
			// A release with no gesture chosen, such as a short touch that moved under 0.5 units,
			// counts as a tap.
			if(isChosenAnim == false)
			{
				TapGestureActivated();
			}
		}
	}

	void TapGestureActivated ()
	{
		isChosenAnim = true;

		// Shares currSeqNum with Update, so a tap skips the creature ahead in the same sequence
		// order.
		currSeqNum++;
		creatureGAF.setSequence(seqNameArr[currSeqNum], true);
		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO RESET THE LOOP
		// The clip is restarted with gotoAndPlay after setSequence, so a tap replays the sequence
		// even if it is mid-play.
		creatureGAF.gotoAndPlay(1);

		if(_shadowScript)
		{
			_shadowScript.UpdateGafClip(seqNameArr[currSeqNum], GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None);
		}
		JumpLogic();

		string tempCreatureSoundName = "creature" + seqNameArr[currSeqNum].ToUpper();
		soundMan.PlaySoundFromCreatureAudioClipSource((SoundManager.AudioClipsNames)Enum.Parse(typeof (SoundManager.AudioClipsNames), tempCreatureSoundName), 1.0f, false);

		// Same wrap as in Update, keeping the shared index within seqNameArr.
		if(currSeqNum == seqNameArr.Length - 1)
		{
			currSeqNum = -1;
		}
	}

	void UpGestureActivated ()
	{
		print(currSeqNum);

		isChosenAnim = true;

		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
		creatureGAF.setSequence("up", true);

		if(_shadowScript)
		{
			_shadowScript.UpdateGafClip("up", GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None);
		}

		soundMan.PlaySoundFromCreatureAudioClipSource(SoundManager.AudioClipsNames.creatureUP, 1.0f, false);
	}

	void LeftGestureActivated()
	{
		print(currSeqNum);

		isChosenAnim = true;

		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
		creatureGAF.setSequence("left", true);

		if(_shadowScript)
		{
			_shadowScript.UpdateGafClip("left", GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None);
		}

		// Left pushes left (-1), except when the creature is already left of
		// CREATURE_LEFT_X_MAX_SCREEN_VALUE, where it is pushed right instead.
		gestureDirection = -1;
		if(transform.position.x < GameParameters.CREATURE_LEFT_X_MAX_SCREEN_VALUE)
		{
			gestureDirection = 1;
		}

		RandomJumpHighWithDirection(gestureDirection);

		soundMan.PlaySoundFromCreatureAudioClipSource(SoundManager.AudioClipsNames.creatureLEFT, 1.0f, false);
	}

	void RightGestureActivated()
	{
		print(currSeqNum);

		isChosenAnim = true;

		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
		creatureGAF.setSequence("right", true);

		if(_shadowScript)
		{
			_shadowScript.UpdateGafClip("right", GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None);
		}

		// Mirror of the left gesture: right (+1), unless the creature is past
		// CREATURE_RIGHT_X_MAX_SCREEN_VALUE.
		gestureDirection = 1;
		if(transform.position.x > GameParameters.CREATURE_RIGHT_X_MAX_SCREEN_VALUE)
		{
			gestureDirection = -1;
		}

		RandomJumpHighWithDirection(gestureDirection);

		soundMan.PlaySoundFromCreatureAudioClipSource(SoundManager.AudioClipsNames.creatureRIGHT, 1.0f, false);
	}

	void DownGestureActivated()
	{
		print(currSeqNum);

		isChosenAnim = true;

		// Down only adds an upward jump and leaves the current animation as it is.
		RandomJumpPlayMode();

		// Unlike the other gestures, the sound goes through PlaySound rather than the creature
		// audio source.
		soundMan.PlaySound(SoundManager.AudioClipsNames.creatureDOWN, 1.0f);
	}

	void RandomJumpReturnToMachine()
	{
	}
	
	void RandomJumpPlayMode()
	{
		// Every random jump method returns early once ReturnToMachine has started.
		if(isReturningToMachine == true)
		{
			return;
		}

		GetComponent<Rigidbody2D>().AddForce(Vector2.up * UnityEngine.Random.Range(creatureJumpNormalMin, creatureJumpNormalMax));
	}

	void RandomJumpHighWithDirection(int direction_)
	{
		if(isReturningToMachine == true)
		{
			return;
		}

		gestureDirection = direction_;

		GetComponent<Rigidbody2D>().AddForce(Vector2.up * UnityEngine.Random.Range(creatureJumpNormalMin, creatureJumpNormalMax));
		// The sideways force is a random magnitude times the sign in direction_, so -1 pushes left
		// and 1 pushes right.
		GetComponent<Rigidbody2D>().AddForce(Vector2.right * UnityEngine.Random.Range(creatureJumpDirectionMin, creatureJumpDirectionMax) * gestureDirection);
	}

	void RandomJumpFromMachine()
	{
		if(isReturningToMachine == true)
		{
			return;
		}

		GetComponent<Rigidbody2D>().AddForce(Vector2.up * UnityEngine.Random.Range(creatureJumpFromMachineMin, creatureJumpFromMachineMax));
	}

	void JumpLogic()
	{
		// Trace: calls 1 and 2 only count. Call 3 resets the normal counter, raises the high
		// counter to 1 and does a plain jump. Call 6 raises the high counter to 2, which gives a
		// high sideways jump and resets it, so the cycle repeats every six calls.
		normalJumpCounter ++;

		if(normalJumpCounter >= normalJumpThreshold)
		{
			normalJumpCounter = 0;

			highJumpCounter ++;

			if(highJumpCounter >= highJumpThreshold)
			{
				if(UnityEngine.Random.Range(0, 2) == 0)
				{
					gestureDirection = -1;
				}
				else
				{
					gestureDirection = 1;
				}

				// A random side is picked first, and past either screen limit it is replaced with
				// the direction pointing back from that limit.
				if(transform.position.x > GameParameters.CREATURE_RIGHT_X_MAX_SCREEN_VALUE)
				{
					gestureDirection = -1;
				}
				else if(transform.position.x < GameParameters.CREATURE_LEFT_X_MAX_SCREEN_VALUE)
				{
					gestureDirection = 1;
				}
					
				RandomJumpHighWithDirection(gestureDirection);

				highJumpCounter = 0;
			}
			else
			{
				RandomJumpPlayMode();
			}
		}
	}
	
	public void JumpFromMachine()
	{
		// Lets the creature pass through the machine's lower body on the way out;
		// DisableShadowAndEnableMachineCollider turns this collision back on during the return.
		Physics2D.IgnoreCollision(colliderPhysics, machineScript.lowerBody.GetComponent<Collider2D>());
		
		RandomJumpFromMachine();
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", creatureOutSize, "y" , creatureOutSize, "time", GameParameters.CREATURE_SCALE_TWEEN_TIME, "easeType", "linear"));

		StartCoroutine(EnableShadow(GameParameters.CREATURE_SHADOW_APPEAR_TIME));

		// The clip is reloaded after the sprite layer value changes, as in
		// ChangeCreatureGAFLayerWhenReturningToMachine.
		creatureGAF.settings.spriteLayerValue = GameParameters.CREATURE_OUT_GAF_LAYER_VALUE;
		creatureGAF.reload();

		jumpedFromMachine = true;
	}

	public void ReturnToMachine(float xPos, float yPos)
	{
		isReturningToMachine = true;

		// Gravity goes to 1 rather than creatureGravityScale, and a fixed upward push is added
		// while the tweens run.
		GetComponent<Rigidbody2D>().gravityScale = 1;
		GetComponent<Rigidbody2D>().AddForce(Vector2.up * 3000);

		// Scale and x tweens share CREATURE_ANIMATE_IN_TIME. When scaling completes, iTween calls
		// ChangeCreatureGAFLayerWhenReturningToMachine. ValueTo passes each interpolated x to
		// UpdateCreatureXPos, leaving y to physics.
		iTween.ScaleTo(gameObject, iTween.Hash("x", creatureInSize, "y" , creatureInSize, "easeType", "linear", "time", GameParameters.CREATURE_ANIMATE_IN_TIME, "oncomplete", "ChangeCreatureGAFLayerWhenReturningToMachine"));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.x, "to", machineScript.backDoor.transform.position.x, "easeType", "linear", "time", GameParameters.CREATURE_ANIMATE_IN_TIME, "onupdate", "UpdateCreatureXPos"));

		// After the delay the shadow is destroyed and collision with the lower body is restored.
		StartCoroutine(DisableShadowAndEnableMachineCollider(GameParameters.CREATURE_SHADOW_DISAPPEAR_TIME));
		
		soundMan.MuteCreatureSoundForReturningToMachine(true);

		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
		creatureGAF.setSequence("normal", true);
	}

	void SetCreatureIsKinematic ()
	{
		GetComponent<Rigidbody2D>().isKinematic = true;
	}

	IEnumerator EnableShadow(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		_shadowScript.gameObject.GetComponent<MeshRenderer>().enabled = true;
	}

	IEnumerator DisableShadowAndEnableMachineCollider(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		Destroy(_shadowScript.gameObject);
		
		Physics2D.IgnoreCollision(colliderPhysics, machineScript.lowerBody.GetComponent<Collider2D>(), false);
	}

	public void SpinTheCreature(float backDoorPosX, float backDoorPosY)
	{
		// Kinematic so gravity and forces no longer move the body. Position is snapped to the back
		// door with z kept, and the scale is set outright rather than tweened.
		GetComponent<Rigidbody2D>().isKinematic = true;

		gameObject.transform.position = new Vector3(backDoorPosX, backDoorPosY, gameObject.transform.position.z);
		gameObject.transform.localScale = new Vector3(creatureSpinSize, creatureSpinSize, 1.0f);

		creatureGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.kGAFWrapMode_None); // THIS IS TO PREVENT THE LOOP THING
		creatureGAF.setSequence("spin", true);

		// The rotation tween is given a name so iTween can refer to it later.
		iTween.RotateBy(gameObject, iTween.Hash("amount", new Vector3(0f, 0f, GameParameters.CREATURE_SPIN_Z_AMOUNT), "time", GameParameters.CREATURE_SPIN_TIME, "easeType", iTween.EaseType.linear, "name", "CreatureSpinAnimation"));
	}

	void ChangeCreatureGAFLayerWhenReturningToMachine()
	{
		creatureGAF.settings.spriteLayerValue = GameParameters.CREATURE_IN_GAF_LAYER_VALUE;
		creatureGAF.reload();
	}

	IEnumerator CreatureAssetsLoading(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		LoadShadowCreatureGAF();

		yield return new WaitForSeconds(waitTime);

		LoadCreatureSoundsFromCreatureBehavior();
	}

	/// <summary>
	/// Private is fine here because iTween calls it by name on each tween update.
	/// </summary>
	private void UpdateCreatureXPos(float tempValue)
	{
		transform.position = new Vector3(tempValue, transform.position.y, transform.position.z);
	}
}
