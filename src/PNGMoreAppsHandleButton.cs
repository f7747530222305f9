/*
 * More-apps button that finds the Lobby anywhere in the scene at Start and, after the base push
 * handling, calls SetSeaPuzzlePromo(false) on it.
 */
using UnityEngine;
using GAF.Core;

public class PNGMoreAppsHandleButton : Buttons 
{
    private Lobby		lobby;
    private GAFBakedMovieClip moreAppsGAF;
    
	// Use this for initialization
	void Start () 
    {
        // Set to true here, as in MoreAppsHandleScript.
        isYesTouch = true;
        lobby = FindObjectOfType(typeof(Lobby)) as Lobby;

        moreAppsGAF = GetComponent<GAFBakedMovieClip>();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

	protected override void buttonPushed ()
    {
        base.buttonPushed ();
		lobby.SetSeaPuzzlePromo(false);
    }	
	
	void MoreAppsPushedAnimation ()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", -3, "time", 0.3));
		iTween.RotateTo(gameObject, iTween.Hash("z", 0, "delay", 0.3, "time", 0.3));
        
	}
}
