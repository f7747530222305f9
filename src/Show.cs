using UnityEngine;
using Assets.Scripts;


/// <summary>
/// Test hook: it opens the gate through the manager and only prints the result.
/// </summary>
public class Show : MonoBehaviour, IParents {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnParentalSuccess ()
	{
		print("GREAT");
	}
	
	public void OnParentalFail ()
	{
		print("FREAT");
	}

	public void onPress(){
			ParentalControlManager.instance.Show(this);
	}
}
