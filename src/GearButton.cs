using UnityEngine;
using System.Collections;

/// <summary>
/// Spins the outer gear while the button is held, then winds it down to a slow idle. The inner gear
/// shadows turn the opposite way.
/// </summary>
public class GearButton : TouchedObjects {
	//rotation value for the outter gear.
	private float _gearRotationValue;
	private float _innerGearsRotationValue;
	//bool for gear rotation
	private bool _gearIsRotating;
	//bool for inner gears rotation
	private bool _innerGearsAreRotating;
	//for gear rotation
	private bool gearIsRotatingNegativeDirection;

	//for checking first time the mixing button pushed.
	private bool isFirstTouchCall;

	//outter gear
	public GameObject outterGear;

	//particle system
	public GameObject gearParticleSystem;

	//gear shadow objects
	public GameObject gearShadowSmall;
	public GameObject gearShadowBig;


	//get and set methods for gear rotation and innergear rotation
	public float gearRotationValue {
		get {
			return this._gearRotationValue;
		}
		set {
			_gearRotationValue = value;
		}
	}
	public float innerGearsRotationValue {
		get {
			return this._innerGearsRotationValue;
		}
		set {
			_innerGearsRotationValue = value;
		}
	}
	public bool gearIsRotating {
		get {
			return this._gearIsRotating;
		}
		set {
			_gearIsRotating = value;
		}
	}
	public bool innerGearsAreRotating {
		get {
			return this._innerGearsAreRotating;
		}
		set {
			_innerGearsAreRotating = value;
		}
	}

	// Use this for initialization
	void Start () {
		//rotation for deltax
		_gearRotationValue = 0;
		//rotation for innergears
		_innerGearsRotationValue = 0;
		//Gear rotation flag negative
		gearIsRotatingNegativeDirection = false;
		//GearIsRotateing flag false
		gearIsRotating = false;
		//rotation flag initial. rotate it initallly
		innerGearsAreRotating = true;
		//set the gear's particle system's sorting order.
		gearParticleSystem.GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingOrder = 4;
		//first time the button pushed flag
		isFirstTouchCall = false;

	}
	
	// Update is called once per frame
	void Update () {
		//if it's negative rotation.
		if (gearIsRotatingNegativeDirection) {
			// In this branch the speed is reset to 29.9 every frame, so the ramp at the end of
			// Update has no effect while this flag is set.
			_gearRotationValue = 29.9f;
			//rotated per z axis by delta value.
			outterGear.transform.Rotate (new Vector3 (0, 0, -_gearRotationValue/2.3f));
			if(innerGearsAreRotating) {
				//also rotate the innergear shadows.
				gearShadowSmall.transform.Rotate (new Vector3 (0, 0, _gearRotationValue/2.4f));
				gearShadowBig.transform.Rotate (new Vector3 (0, 0, _gearRotationValue/2.9f));
			}
			else {
				//lerp until 0
				if(_innerGearsRotationValue <= 0) {
					_innerGearsRotationValue = 0;
				}
				else {
					// Runs once per frame, so winding down from 1 to 0 takes 5 frames.
					_innerGearsRotationValue -= 0.2f;
				}
				//also rotate the innergear shadows.
				gearShadowSmall.transform.Rotate (new Vector3 (0, 0, (_innerGearsRotationValue)/2.4f));
				gearShadowBig.transform.Rotate (new Vector3 (0, 0, (_innerGearsRotationValue)/2.9f));
			}
		}
		else {
			//outter gear rotates;
			outterGear.transform.Rotate (new Vector3 (0, 0, (_gearRotationValue)/2.3f));
			if(innerGearsAreRotating) {
				//also rotate the innergear shadows in opposite direction.
				
				gearShadowSmall.transform.Rotate (new Vector3 (0, 0, (-_gearRotationValue)/2.4f));
				gearShadowBig.transform.Rotate (new Vector3 (0, 0, (-_gearRotationValue)/2.9f));
			}
			else {
				//lerp until 0
				if(_innerGearsRotationValue <= 0) {
					_innerGearsRotationValue = 0;
				}
				else {
					_innerGearsRotationValue -= 0.2f;
				}
				
				//also rotate the innergear shadows.
				
				gearShadowSmall.transform.Rotate (new Vector3 (0, 0, (-_innerGearsRotationValue)/2.4f));
				gearShadowBig.transform.Rotate (new Vector3 (0, 0, (-_innerGearsRotationValue)/2.9f));
			}

		}
		//user pushing the button keeps doing this
		if (gearIsRotating) {
			//it reaches certain speed and stops.
			if(_gearRotationValue <= 30) {
				_gearRotationValue = _gearRotationValue + 1;
			}
		} 
		else {
			//it reaches certain speed and stops.
			if(_gearRotationValue <= 2) {
				_gearRotationValue = _gearRotationValue + 0.1f;
			}
			else {
				_gearRotationValue = _gearRotationValue - 0.2f;
			}
		}
	}

	//Button touched.
	protected override void ContinousTouch(Vector3 newPos) {
		//when first time touched, start rotating or do the mixing.
		if (!isFirstTouchCall) {
			// The first touch either starts the spin, or starts the mix if the machine is waiting
			// for one. After a mix the flag stays false, so continued touching can trigger the mix
			// again on the next frame.
			if(TouchedObjects.machineScript.currMachineStates != Machine.MachineStates.WAITING_FOR_MIX) {
				gearIsRotating = true;
				isFirstTouchCall = true;
			}
			else {
				TouchedObjects.machineScript.MixingTheItems();
				isFirstTouchCall = false;
			}
		} 
		//touching continuing
		else {

		}
	}
	
	//when user stops on pushing the button.
	protected override void TouchStopped() {
		gearIsRotating = false;
		if (TouchedObjects.machineScript.currMachineStates != Machine.MachineStates.WAITING_FOR_MIX) {
		}

		// Reset here so the next press counts as a first touch again.
		isFirstTouchCall = false;
	}

	//init values for the machine init including rotation.
	public void InitForMachineInit() {
		_gearIsRotating = false;
		// Starts at idle speed 2 so the gear turns slowly instead of standing still.
		_gearRotationValue = 2;
	}

	//disable particle system after some time.
	IEnumerator DisableParticleSystem(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		gearParticleSystem.SetActive(false);
	}

}
