using UnityEngine;

/// <summary>
/// Lobby button that opens the parental question on touch release; dragging does nothing.
/// </summary>
public class ParentalPopUpButton : TouchedObjects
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
	protected override void ContinousTouch (Vector3 newPos)
	{
		
	}
	
	/// <summary>
	/// Fires on release, not on first contact.
	/// </summary>
	public override void StopTouchCall ()
	{
		lobby.ShowParentsZoneParentalQuestion ();
	}
}
