using UnityEngine;

/// <summary>
/// Close button of the parental pop-up; it hides the pop-up through Lobby.
/// </summary>
public class ParentalPopUpXButton : Buttons
{
	private Lobby lobby;
	
	// Use this for initialization
	void Start ()
	{
		isYesTouch = true;
		lobby = FindObjectOfType<Lobby> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	protected override void buttonPushed ()
	{
		base.buttonPushed ();
		lobby.DisableParentalPopUp ();
	}
}
