using UnityEngine;

public class HomeButtonScript : Buttons {

	// Use this for initialization
	void Start () {
		isYesTouch = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void buttonPushed() {
		print ("home butt pushed");
		TouchedObjects.machineScript.UserPushedHomeButton();
	}

	/// <summary>
	/// Reset each time the button is shown again, so a press begun before it was hidden does not
	/// carry over.
	/// </summary>
	void OnEnable() {
		isFirstTouchCall = false;
	}

}
