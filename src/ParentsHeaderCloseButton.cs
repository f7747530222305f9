/*
 * Header close button. Once pushed it turns off its own collider so it cannot fire again, then
 * asks Lobby for the sea puzzle promo.
 */
using UnityEngine;

public class ParentsHeaderCloseButton : Buttons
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
		collider.enabled = false;
		lobby.SetSeaPuzzlePromo(true);
	}
}
