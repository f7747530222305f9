/*
 * Localizes the settings header labels on Start and switches its buttons' colliders on or off
 * together. Each language flag picks the same index in musicSprites, soundEffectsSprites and
 * restoreSprites; when isHD is set the restore label keeps its current sprite.
 * EnableSettingsHeader turns every collider on but keeps any button whose name contains "Restore"
 * off under HD, which matches RestorePurchaseButton disabling its collider in that mode.
 */
using UnityEngine;

public class SettingsHeader : MonoBehaviour
{
	public GameObject[] buttonsArr;
	
	private SpriteRenderer musicText;
	private SpriteRenderer soundEffectsText;
	private SpriteRenderer restoreText;
	
	/// <summary>
	/// Index per language in all three arrays: 0 English, 1 German, 2 French, 3 Spanish, 4 Italian,
	/// 5 Russian, 6 Portuguese, 7 Dutch, 8 Hebrew, so each needs nine entries. This order is not
	/// the one RestorePurchaseButton uses.
	/// </summary>
	public Sprite[] musicSprites;
	public Sprite[] soundEffectsSprites;
	public Sprite[] restoreSprites;
	
	// Use this for initialization
	void Start ()
	{		
		musicText = transform.FindChild("SettingsHeader_Music").gameObject.GetComponent<SpriteRenderer>();
		soundEffectsText = transform.FindChild("SettingsHeader_SoundEffects").gameObject.GetComponent<SpriteRenderer>();
		restoreText = transform.FindChild("SettingsHeader_Restore").gameObject.GetComponent<SpriteRenderer>();
		
		// The checks are independent ifs, so a later true flag overwrites an earlier one's
		// sprites.
		if(GameManager.instance.isEnglish){
			musicText.sprite = musicSprites[0];
			soundEffectsText.sprite = soundEffectsSprites[0];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[0];
		}
		if(GameManager.instance.isSpanish){
			musicText.sprite = musicSprites[3];
			soundEffectsText.sprite = soundEffectsSprites[3];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[3];
		}
		if(GameManager.instance.isFrench){
			musicText.sprite = musicSprites[2];
			soundEffectsText.sprite = soundEffectsSprites[2];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[2];
		}

		if(GameManager.instance.isHebrew){
			musicText.sprite = musicSprites[8];
			soundEffectsText.sprite = soundEffectsSprites[8];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[8];
		}

		if(GameManager.instance.isItalian){
			musicText.sprite = musicSprites[4];
			soundEffectsText.sprite = soundEffectsSprites[4];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[4];
		}

		if(GameManager.instance.isPortuguese){
			musicText.sprite = musicSprites[6];
			soundEffectsText.sprite = soundEffectsSprites[6];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[6];
		}

		if(GameManager.instance.isRussian){
			musicText.sprite = musicSprites[5];
			soundEffectsText.sprite = soundEffectsSprites[5];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[5];
		}

		if(GameManager.instance.isDutch){
			musicText.sprite = musicSprites[7];
			soundEffectsText.sprite = soundEffectsSprites[7];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[7];
		}

		if(GameManager.instance.isGerman){
			musicText.sprite = musicSprites[1];
			soundEffectsText.sprite = soundEffectsSprites[1];
			if(!GameManager.instance.isHD)
				restoreText.sprite = restoreSprites[1];
		}
	}
	
	public void EnableSettingsHeader(){
		foreach( GameObject but in buttonsArr ){
			but.GetComponent<Collider2D>().enabled = true;
			// Under HD, a Restore button is turned on and then straight off again in the same
			// pass.
			if(but.name.Contains("Restore")){
				if(GameManager.instance.isHD){
					but.GetComponent<Collider2D>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off every button, Restore included, whatever isHD is.
	/// </summary>
	public void DisableSettingsHeader(){
		foreach( GameObject but in buttonsArr ){
			but.GetComponent<Collider2D>().enabled = false;
		}
	}
}
