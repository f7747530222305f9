/*
 * Base button that turns a continuous touch into a single buttonPushed call per touch.
 */
using UnityEngine;

public class Buttons : TouchedObjects {

	protected bool isFirstTouchCall;
	// Use this for initialization
	void Start () {
		isFirstTouchCall = false;
	}
	
	protected override void ContinousTouch(Vector3 newPos) {
		
		// Fires once per touch; StopTouchCall clears the flag for the next one.
		if(!isFirstTouchCall)
		{
			isFirstTouchCall = true;
			buttonPushed();
		}
	}
	
	public override void StopTouchCall()
	{
		isTouch = false;
		isFirstTouchCall = false;
	}
	
	protected virtual void buttonPushed() {
		
	}
	
}
