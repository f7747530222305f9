/*
 * Places the close button according to the current machine scene, enlarging it to 1.5 on the
 * iPhone 5 and iPhone 4 layouts, and loads the Lobby scene when pushed.
 */
using UnityEngine;

public class DeepLinkingCloseButton : Buttons {
	// Use this for initialization
	void Start () {
		if(GameManager.instance.GetMachineScene() == "Machine_iPhone5")
		{
			transform.localPosition = new Vector3(6.2f, 3.25f, 1);
			transform.localScale = new Vector3(1.5f, 1.5f, 1);
		}
		else if(GameManager.instance.GetMachineScene() == "Machine_iPhone4")
		{
			transform.localPosition = new Vector3(5.2f, 3.25f, 1);
			transform.localScale = new Vector3(1.5f, 1.5f, 1);
		}
		else
		{
			// Any other scene keeps the existing scale.
			transform.localPosition = new Vector3 (4.72f, 3.45f, 1);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void buttonPushed()
	{
		base.buttonPushed ();
		Application.LoadLevel("Lobby");
	}
}
