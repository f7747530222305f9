/*
 * Chooses the restore-purchase label sprite for the active language on Start. When
 * GameManager.instance.isHD is set, it disables the button's collider and shows restoreMask over
 * it; otherwise the collider is on and the mask hidden.
 */
using UnityEngine;

public class RestorePurchaseButton : MonoBehaviour
{
	
	Collider2D collider;
	
	SpriteRenderer textHolder;

	GameObject restoreMask;

	/// <summary>
	/// Index per language: 0 Dutch, 1 Russian, 2 English, 3 Spanish, 4 French, 5 Hebrew, 6 Italian,
	/// 7 Portuguese, 8 German, so at least nine sprites are needed.
	/// </summary>
	public Sprite[] settingSprites;
	
	// Use this for initialization
	void Start ()
	{
		collider = gameObject .GetComponentInChildren<Collider2D>();
		textHolder = gameObject .GetComponent<SpriteRenderer>();

		restoreMask = transform.FindChild("restoreMask").gameObject;
		
		// The flags are checked one after another, so if several are true the last match wins,
		// with German checked last.
		if(GameManager.instance.isEnglish)
			textHolder.sprite = settingSprites[2];
		
		if(GameManager.instance.isSpanish)
			textHolder.sprite = settingSprites[3];
		
		if(GameManager.instance.isFrench)
			textHolder.sprite = settingSprites[4];

		if(GameManager.instance.isHebrew)
			textHolder.sprite = settingSprites[5];

		if(GameManager.instance.isItalian)
			textHolder.sprite = settingSprites[6];

		if(GameManager.instance.isPortuguese)
			textHolder.sprite = settingSprites[7];

		if(GameManager.instance.isRussian)
			textHolder.sprite = settingSprites[1];

		if(GameManager.instance.isDutch)
			textHolder.sprite = settingSprites[0];

		if(GameManager.instance.isGerman)
			textHolder.sprite = settingSprites[8];
			
		if(GameManager.instance.isHD){
			collider.enabled = false;
			restoreMask.SetActive(true);
		}else{
			collider.enabled = true;
			restoreMask.SetActive(false);
			
			if( GameManager.instance.isHebrew ){
				// Moves the collider's object to (0.86, 0.58) for Hebrew, taking z from this
				// object's own local z.
				collider.transform.localPosition = new Vector3(0.86f, 0.58f, transform.localPosition.z);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
