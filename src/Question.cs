using UnityEngine;

/// <summary>
/// answer is 1-based, from 1 to 10, and selects one of ParentalControlWindow's button names.
/// </summary>
public class Question : MonoBehaviour {

	public int answer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
