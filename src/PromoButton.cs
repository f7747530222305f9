/*
 * Promo button whose sprite fades in from fully transparent each time it is enabled. When pushed,
 * it turns off its box collider, asks Lobby for the sea puzzle promo and replays the "more apps"
 * GAF clip from its current frame.
 */
using UnityEngine;

public class PromoButton : Buttons
{
	
	private Lobby lobby;
	
	BoxCollider2D promoButtonCollider;

	private const string moreAppsString = "more_apps_GAF_sort_9";

	private GAF.Core.GAFMovieClip moreAppsGAF;
	
	// Use this for initialization
	void Start ()
	{
		lobby = FindObjectOfType<Lobby> ();
		promoButtonCollider = gameObject .GetComponent<BoxCollider2D>();
		isYesTouch = true;

		moreAppsGAF = GameObject.Find(moreAppsString).GetComponent<GAF.Core.GAFMovieClip>();
	}
	
	void OnEnable(){
		GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		// No time is given, so iTween's default duration applies; UpdateAlpha receives each value
		// and changes only alpha, keeping RGB white.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "UpdateAlpha"));
	}
	
	void UpdateAlpha(float tempAlpha){
		GetComponent<SpriteRenderer>().color = new Color( 1, 1, 1, tempAlpha);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	protected override void buttonPushed ()
	{
		base.buttonPushed ();
		promoButtonCollider.enabled = false;

        lobby.SetSeaPuzzlePromo(true);

		moreAppsGAF.gotoAndPlay(moreAppsGAF.getCurrentFrameNumber());
	}
}
