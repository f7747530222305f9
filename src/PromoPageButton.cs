/*
 * Touch target for the promo page. When a touch ends, it disables its own box collider and asks
 * Lobby for the banner parental question, so it fires only once until something re-enables the
 * collider.
 */
using UnityEngine;

public class PromoPageButton : TouchedObjects
{

	private Lobby lobby;
	
	BoxCollider2D promoPageCollider;
	
	// Use this for initialization
	void Start ()
	{
		isYesTouch = true;
		lobby = FindObjectOfType<Lobby> ();
		promoPageCollider = gameObject .GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	protected override void ContinousTouch (Vector3 newPos)
	{
		
	}
	
	public override void StopTouchCall ()
	{
		promoPageCollider.enabled = false;
		lobby.ShowBannerParentalQuestion();
	}
}
