/*
 * Brand splash scene: Start plays the brand sound after 0.15 seconds, prepares GameManager for
 * this scene and caches the clip, and Update loads the Lobby scene synchronously once the clip
 * shows frame 162.
 */
using UnityEngine;
using GAF.Core;

public class PangolinBrandScreenScript : MonoBehaviour
{
    AsyncOperation                  asyncLoadingLobby;
    GAFBakedMovieClip               currClipPlaying;
    GameManager                     game;
    SoundManager                    soundMan;
    private SpriteRenderer          blackPixelSprite;
    string                          lobbySceneName;

    // Use this for initialization
    void Start ()
    {       
        soundMan = SoundManager.instance;
        soundMan.PlaySoundDelayed(SoundManager.AudioClipsNames.pangolinBrand, 0.15f, 1);
        
        game = GameManager.instance;
        game.initForBrandScreenScene();

        currClipPlaying = gameObject.GetComponent<GAFBakedMovieClip>();

        lobbySceneName = "Lobby";
    }

	// Update is called once per frame
	void Update ()
	{
        // Polled every frame, so the scene switch waits for the clip itself rather than a timer.
        if (currClipPlaying.getCurrentFrameNumber() == 162)
            LoadLevel();
    }
    
    void LoadLevel()
    {
        Application.LoadLevel(lobbySceneName);
    }
    
    void UpdateFade(float value)
    {
        blackPixelSprite.color = new Color(1.0f, 1.0f, 1.0f, value);
    }

}
