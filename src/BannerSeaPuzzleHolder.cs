/*
 * Lays out the Sea Puzzle lobby banner. On Start it finds its named children, rescales and moves
 * them for the iPhone 4 and iPhone 5 machine scenes, and picks the text sprite for the current
 * language. When a touch ends, it disables its collider and asks the lobby for the parental
 * question.
 */
using UnityEngine;

public class BannerSeaPuzzleHolder : TouchedObjects {

	SpriteRenderer seaPuzzleText;
	GameObject logo;
	GameObject download;
	GameObject closeButton;
	Collider2D collider;
	Lobby lobby;
	
	public Sprite[] textSpriteArr;

	// Use this for initialization
	void Start () {
		isYesTouch = true;
		collider = GetComponent<Collider2D>();
		lobby = FindObjectOfType<Lobby>();
		
		// FindChild returns null for a missing child name, so a renamed child makes these lines
		// throw.
		seaPuzzleText = transform.FindChild("Banner_SeaPuzzle_Text").gameObject.GetComponent<SpriteRenderer>();
		
		logo = transform.FindChild("Banner_SeaPuzzle_Logo").gameObject;
		download  = transform.FindChild("Banner_SeaPuzzle_Download").gameObject;
		closeButton = transform.FindChild("Banner_SeaPuzzle_Close").gameObject;
		
		
		
		// Other machine scenes keep the layout authored in the scene. The logo moves only on x and
		// keeps its y and z.
		if(GameManager.instance.GetMachineScene() == "Machine_iPhone4")
		{
			download.transform.localScale = new Vector3(1.1f,1.1f,1);
			closeButton.transform.localScale = new Vector3(1.4f,1.4f,1);
			seaPuzzleText.transform.localScale = new Vector3(1.1f,1.1f,1f);
			
			logo.transform.localPosition  = new Vector3(-4.7f, logo.transform.localPosition.y, logo.transform.localPosition.z);
			closeButton.transform.localPosition  = new Vector3(5f, 2.8f, 1f);
			seaPuzzleText.transform.localPosition = new Vector3 (0.18f, 2.18f,1);
			
			
			 
		}else if(GameManager.instance.GetMachineScene() == "Machine_iPhone5")
		{
			download.transform.localScale = new Vector3(1.1f,1.1f,1);
			closeButton.transform.localScale = new Vector3(1.5f,1.5f,1);
			seaPuzzleText.transform.localScale = new Vector3(1.2f,1.2f,1f);
			
			logo.transform.localPosition  = new Vector3(-5.79f, logo.transform.localPosition.y, logo.transform.localPosition.z);
			closeButton.transform.localPosition  = new Vector3(6.15f, 2.8f, 1f);
			seaPuzzleText.transform.localPosition = new Vector3 (-0.45f, 2.15f,1);
		}
		
		// The language checks are separate ifs, so if several flags are set the last match wins.
		// With none set, the authored sprite stays.
		if(GameManager.instance.isEnglish)
		{
			// textSpriteArr needs at least eight sprites, since Dutch reads index 7; Hebrew reuses
			// the English sprite at index 0.
			seaPuzzleText.sprite = textSpriteArr[0];
		}
		
		if(GameManager.instance.isSpanish)
		{
			seaPuzzleText.sprite = textSpriteArr[3];
		}
		
		if(GameManager.instance.isFrench)
		{
			seaPuzzleText.sprite = textSpriteArr[2];
		}
		
		if(GameManager.instance.isHebrew)
		{
			seaPuzzleText.sprite = textSpriteArr[0];
		}
		
		if(GameManager.instance.isItalian)
		{
			seaPuzzleText.sprite = textSpriteArr[4];
		} 
		
		if(GameManager.instance.isPortuguese)
		{
			seaPuzzleText.sprite = textSpriteArr[6];
		}
		
		if(GameManager.instance.isRussian)
		{
			seaPuzzleText.sprite = textSpriteArr[5];
		}
		
		if(GameManager.instance.isDutch)
		{
			seaPuzzleText.sprite = textSpriteArr[7];
		}
		
		if(GameManager.instance.isGerman)
		{
			seaPuzzleText.sprite = textSpriteArr[1];
		} 
		
		
	}
	
	/// <summary>
	/// Left empty so that touching and holding does nothing; only StopTouchCall reacts.
	/// </summary>
	protected override void ContinousTouch(Vector3 newPos) {
		
	}
	
	public override void StopTouchCall()
	{
		collider.enabled = false;
		lobby.ShowBannerParentalQuestion();
	}
	
}
