/*
 * Lobby banner close button: its first push disables its own collider and calls the lobby's
 * SetSeaPuzzlePromo with true.
 */
using UnityEngine;

public class BannerCloseButton : Buttons {

	Lobby lobby;
	BoxCollider2D xButtonCollider;
	GAF.Core.GAFMovieClip moreAppsGAF;

	
	
	void Start()
	{
		lobby = FindObjectOfType<Lobby>();
		xButtonCollider = GetComponent<BoxCollider2D>();
		isYesTouch = true;
	}
	
	protected override void buttonPushed()
	{
		base.buttonPushed();
		// Disabling the collider stops repeated presses.
		xButtonCollider.enabled = false;
		lobby.SetSeaPuzzlePromo(true);
		
	}
	

}
