/*
 * Header button that, after the base Buttons handling, asks the Lobby found at Start to show the
 * settings.
 */
using UnityEngine;

public class ParentsHeaderSettingsButton : Buttons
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
		lobby.ShowSettings();
	}
}
