/*
 * Header button that, after the base Buttons handling, asks the Lobby found at Start to navigate
 * to Facebook.
 */
using UnityEngine;

public class ParentsHeaderFacebookButton : Buttons
{
	private Lobby lobby;
	private Collider2D collider;
	
	// Use this for initialization
	void Start ()
	{
		lobby = FindObjectOfType<Lobby> ();
		collider = GetComponent<Collider2D>();
		isYesTouch = true;
	}
	
	protected override void buttonPushed ()
	{
		base.buttonPushed ();
		lobby.NavigateToFacebook();
	}
}
