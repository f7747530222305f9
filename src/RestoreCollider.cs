using UnityEngine;

/// <summary>
/// Lobby button that restores purchases on press.
/// </summary>
public class RestoreCollider : Buttons {


	private Lobby lobby;


	// Use this for initialization
	void Start () {
		isYesTouch = true;
		lobby = FindObjectOfType<Lobby> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	protected override void buttonPushed ()
	{
		base.buttonPushed ();

		lobby.RestorePurchase();

	}
}
