/*
 * Turns a horizontal drag on the set-switch handle into a set change on the shared machine script
 * and drives the handle's GAF animation around it. A touch's first ContinousTouch call records the
 * start point and, guarded by a stored PlayerPrefs flag, logs analytics once. Later calls choose
 * left or right once the drag passes half a unit, and StopTouchCall treats an undecided touch as
 * left. The chosen direction waits for PlayForMachine to pick a directional sequence. When a
 * one-shot ends, Update starts a looping sequence and re-enables the collider.
 */
using GAF.Core;
using UnityEngine;

public class SwitchSetHandleButton : TouchedObjects
{

	/// <summary>
	/// When set, Update waits for the current animation to finish and then deactivates the handle's
	/// object.
	/// </summary>
	private bool isExiting;

	/// <summary>
	/// False between touches. The first ContinousTouch call of a touch sets it, and StopTouchCall
	/// clears it.
	/// </summary>
	private bool isFirstTouchCall;
	/// <summary>
	/// Set once a direction is chosen, so a single drag triggers at most one set change.
	/// </summary>
	private bool isChosenAnim;
	/// <summary>
	/// PlayForMachine reads these direction flags and clears them.
	/// </summary>
	private bool isAnimatingRight;
	private bool isAnimatingLeft;

	private GAFBakedMovieClip switchHandleGAF;

	private Vector3 dragStartingPos;

	private Collider2D changeSetCollider;

	private int firstTimePushedChangeSetInt;
	// Use this for initialization
	void Start () {
		isAnimatingRight = false;
		isAnimatingLeft = false;
		isChosenAnim = false;
		isFirstTouchCall = false;

		isExiting = false;

		dragStartingPos = Vector3.zero;

		switchHandleGAF = gameObject.GetComponent<GAFBakedMovieClip>();
		changeSetCollider = gameObject.GetComponent<Collider2D>();


	}
	
	// Update is called once per frame
	void Update () {
	
		if (isExiting) {

			// The flag is cleared before deactivating, so the handle is no longer exiting when it
			// is shown again.
			if(!switchHandleGAF.isPlaying()){
				
				isExiting = false;
				gameObject.SetActive(false);

			}
		}

		else{

			if(!switchHandleGAF.isPlaying()){

				// Indices are compared as plain numbers: 0, 3 and 7 lead to looping "set2", and 5,
				// 6 and 8 lead to "set1". Any other index leaves the animation stopped.
				if(((switchHandleGAF.getCurrentSequenceIndex() == 0) || (switchHandleGAF.getCurrentSequenceIndex() == 3) || (switchHandleGAF.getCurrentSequenceIndex() == 7))){

					ActivateChangeSetCollider();
					switchHandleGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Loop);
					switchHandleGAF.setSequence("set2", true);

				}


				else if(((switchHandleGAF.getCurrentSequenceIndex() == 5) || (switchHandleGAF.getCurrentSequenceIndex() == 6) || (switchHandleGAF.getCurrentSequenceIndex() == 8))){

					ActivateChangeSetCollider();
					switchHandleGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Loop);
					switchHandleGAF.setSequence("set1", true);


				}
			}
				
			}
		}


	protected override void ContinousTouch(Vector3 newPos)
	{

		// The first call of a touch only records the start point and returns without checking
		// direction, so a gesture needs at least two calls.
		if(!isFirstTouchCall)
		{
			isFirstTouchCall = true;
			dragStartingPos = newPos;
			isChosenAnim = false;

			// A missing key reads as 0, so the analytics fire on the first push. The value written
			// at the end of this block suppresses them on later pushes.
			firstTimePushedChangeSetInt = PlayerPrefs.GetInt("firstTimePushedChangeSetInt");
			
			if (firstTimePushedChangeSetInt != 1337)
			{
				MyAppsFlyer.trackEvent("Change_Set_Pushed_After_" + GameManager.instance.daysSinceOpenedStr + "_Days", "1");
				MyAppsFlyer.trackEvent("Change_Set_Pushed_After_"+ GameManager.instance.sessionsCounterStr +"_Sessions", "1");
				MyAppsFlyer.trackEvent("Change_Set_Pushed_After_"+GameManager.instance.machineGlobalCombinationsCounterStr+"_Total_Mix_Item_Combinations", "1");
				MyAppsFlyer.trackEvent("Change_Set_Pushed_After_"+GameManager.instance.machineCurrentCombinationsCounterStr+"_Mix_Item_Combinations_In_Current_Session", "1");

				AnalyticsCombined.Instance.LogEventAll("Change_Set_Pushed", new System.Collections.Generic.Dictionary<string, string>(){
					{"Id", SystemInfo.deviceUniqueIdentifier},
					{"Days", GameManager.instance.daysSinceOpenedStr},
					{"Sessions", GameManager.instance.sessionsCounterStr},
					{"Total Mix Combinations", GameManager.instance.machineGlobalCombinationsCounterStr},
					{"Current Session Mix Combinations", GameManager.instance.machineCurrentCombinationsCounterStr},
				});

				PlayerPrefs.SetInt("firstTimePushedChangeSetInt",1337);

			}
			
		}
		else if (!isChosenAnim)
		{
			// Example: starting at x = 2.0, a move to 1.4 gives -0.6 and goes left; 2.6 gives 0.6
			// and goes right; 2.3 gives 0.3 and waits for the next call.
			if (newPos.x-dragStartingPos.x < -0.5)
			{
				LeftGestureActivated();
			}
			else if (newPos.x-dragStartingPos.x > 0.5)
			{
				RightGestureActivated();
			}
		}
		
	}
	
	/// <summary>
	/// A touch released before reaching the threshold, including a plain tap, still changes the set
	/// as a left gesture.
	/// </summary>
	public override void StopTouchCall()
	{
		dragStartingPos = Vector3.zero;
		isFirstTouchCall = false;
		if (!isChosenAnim)
		{
			LeftGestureActivated();
		}
	}

	/// <summary>
	/// Outside the two choosing states no machine call is made, but the direction flag is still set
	/// and waits for the next PlayForMachine.
	/// </summary>
	void LeftGestureActivated()
	{

		isChosenAnim = true;
		isAnimatingLeft = true;

		if (TouchedObjects.machineScript.currMachineStates == Machine.MachineStates.FIRST_CHOOSING) {
			TouchedObjects.machineScript.UserChangeTheSetFirstTime();
		}else if (TouchedObjects.machineScript.currMachineStates == Machine.MachineStates.NORMAL_CHOOSING) {
			TouchedObjects.machineScript.UserChangeTheSetNormalMode();		
		}

	}

	/// <summary>
	/// Differs from LeftGestureActivated only in which direction flag it sets.
	/// </summary>
	void RightGestureActivated()
	{

		isChosenAnim = true;
		isAnimatingRight = true;

		if (TouchedObjects.machineScript.currMachineStates == Machine.MachineStates.FIRST_CHOOSING) {
			TouchedObjects.machineScript.UserChangeTheSetFirstTime();
		}else if (TouchedObjects.machineScript.currMachineStates == Machine.MachineStates.NORMAL_CHOOSING) {
			TouchedObjects.machineScript.UserChangeTheSetNormalMode();		
		}

	}

	public void SetSwitchHandleExiting(bool tempIsExiting)
	{
		isExiting = tempIsExiting;
	}

	/// <summary>
	/// Appends the remembered direction to the sequence name and clears the flag. For example,
	/// after a left gesture, "open" plays "open left", and the next call without a gesture plays
	/// plain "open". The sequence plays once from frame 1, and Update switches to a looping
	/// sequence when it stops.
	/// </summary>
	public void PlayForMachine(string initString)
	{
		if (isAnimatingLeft) {

			switchHandleGAF.setSequence(initString + " left",true);
			isAnimatingLeft = false;

		}else if (isAnimatingRight) {
			switchHandleGAF.setSequence(initString + " right",true);
			isAnimatingRight = false;

		} else
		{
			switchHandleGAF.setSequence(initString,true);
		}

		switchHandleGAF.setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
		switchHandleGAF.gotoAndPlay(1);

	}

	/// <summary>
	/// Update calls this whenever it starts a looping sequence, so DisableChangeSetCollider lasts
	/// only until the current one-shot finishes.
	/// </summary>
	public void ActivateChangeSetCollider()
	{
		changeSetCollider.enabled = true;
	}

	public void DisableChangeSetCollider()
	{
		changeSetCollider.enabled = false;
	}



}
