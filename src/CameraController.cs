using UnityEngine;

/// <summary>
/// Empty hooks; this component currently does nothing at runtime.
/// </summary>
public class CameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
