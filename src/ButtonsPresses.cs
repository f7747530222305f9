using UnityEngine;

public class ButtonsPresses : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onPressed() {
		// Passes the purchase press straight to the shared IAPManager instance.
		IAPManager.instance.onPressed ();
	}
}
