/*
 * Shows the full-version promo page and banner in Hebrew or English and starts an in-app purchase
 * when tapped. While the purchase is pending, the collider is disabled and
 * GameManager.isParentaling is set. Every IPurchaser callback clears the flag, and all but
 * completion re-enable the collider. A completed purchase logs analytics events built from
 * GameManager's usage counters and then loads the Lobby scene.
 */
using UnityEngine;
using Assets.Resources.IAP;
using System.Collections.Generic;

public class DeepLinkingPromoPage : Buttons, IPurchaser {

	public Sprite[] fullVerPromoPages;
	private SpriteRenderer currFullVerPromoSprite;
	private Collider2D fullVerPromoPageCollider;

	public GAF.Core.GAFMovieClip bannerClip;
	private GameObject engAd;
	private GameObject hebAd;

	// Use this for initialization
	void Start () {
		currFullVerPromoSprite = gameObject.GetComponent<SpriteRenderer>();
		fullVerPromoPageCollider = gameObject.GetComponent<Collider2D>();

		// Needs children named Eng_Ad and Heb_Ad. Both are hidden, then only the one for the
		// current language is shown, and its clip replaces any bannerClip set in the Inspector.
		engAd = transform.FindChild("Eng_Ad").gameObject;
		hebAd = transform.FindChild("Heb_Ad").gameObject;

		engAd.SetActive(false);
		hebAd.SetActive(false);

		// fullVerPromoPages must hold at least two sprites: index 1 is used for Hebrew and index 0
		// otherwise.
		if(GameManager.instance.isHebrew)
		{
			currFullVerPromoSprite.sprite = fullVerPromoPages[1];
			hebAd.SetActive(true);
			bannerClip = hebAd.GetComponent<GAF.Core.GAFMovieClip>();
		}
		else
		{
			currFullVerPromoSprite.sprite = fullVerPromoPages[0];
			engAd.SetActive(true);
			bannerClip = engAd.GetComponent<GAF.Core.GAFMovieClip>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void buttonPushed()
	{	
		base.buttonPushed();

		// Disabling the collider before calling Purchase stops further taps from starting a second
		// purchase while this one is pending.
		DisableCollider();
		IAPManager.instance.Purchase(this, GameManager.instance.IAPEventName);
		GameManager.instance.isParentaling = true;
	}

	public void DisableCollider()
	{
		fullVerPromoPageCollider.enabled = false;
	}

	public void EnableCollider()
	{
		fullVerPromoPageCollider.enabled = true;
	}

	public void onPurchaseComplete(Unibill.PurchaseEvent item)
	{
		Debug.Log("PURCHASE COMPLETEEEEEEE");
		MyAppsFlyer.trackEvent("Full_Version_Purchased_From_DeepLink", "1");
		MyAppsFlyer.trackEvent("Full_Version_Purchased_From_DeepLink_After_" + GameManager.instance.daysSinceOpenedStr + "_Days", "1");
		MyAppsFlyer.trackEvent("Full_Version_Purchased_From_DeepLink_After_" + GameManager.instance.sessionsCounterStr + "_Sessions", "1");
		MyAppsFlyer.trackEvent("Full_Version_Purchased_From_DeepLink_After_" + GameManager.instance.machineGlobalCombinationsCounterStr + "_Total_Mix_Item_Combinations", "1");
		MyAppsFlyer.trackEvent("Full_Version_Purchased_From_DeepLink_After_" + GameManager.instance.machineCurrentCombinationsCounterStr + "_Mix_Item_Combinations_In_Current_Session", "1");


		// A non-null item pair list selects the internet-combination events with LoadOptionNumber.
		// Otherwise the locked-item set comes from the lotteryValue PlayerPrefs entry, which
		// GetInt reads as 0 when the key is absent.
		if(GameManager.instance.LoadItemPairList() != null)
		{
			MyAppsFlyer.trackEvent("Purhcased_From_Locked_Items_Internet_Combination_" + GameManager.instance.LoadOptionNumber(), "1");

			MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Full_Version_Purchased_From_DeepLink", new Dictionary<string, string>()
			{
				{"Id", SystemInfo.deviceUniqueIdentifier},
				{"Days", GameManager.instance.daysSinceOpenedStr},
				{"Sessions", GameManager.instance.sessionsCounterStr},
				{"Locked Item Set Internet Combination", GameManager.instance.LoadOptionNumber()},
				{"Total Mix Combinations", GameManager.instance.machineGlobalCombinationsCounterStr},
				{"Current Session Mix Combinations", GameManager.instance.machineCurrentCombinationsCounterStr},
			});
		}
		else
		{
			MyAppsFlyer.trackEvent("Purhcased_From_Locked_Items_Combination_" + PlayerPrefs.GetInt("lotteryValue").ToString(), "1");

			MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Full_Version_Purchased_From_DeepLink", new Dictionary<string, string>()
			{
				{"Id", SystemInfo.deviceUniqueIdentifier},
				{"Days", GameManager.instance.daysSinceOpenedStr},
				{"Sessions", GameManager.instance.sessionsCounterStr},
				{"Locked Item Set Combination", PlayerPrefs.GetInt("lotteryValue").ToString()},
				{"Total Mix Combinations", GameManager.instance.machineGlobalCombinationsCounterStr},			
				{"Current Session Mix Combinations", GameManager.instance.machineCurrentCombinationsCounterStr},


			});
		}


		// The collider stays disabled here because the scene is replaced by the Lobby.
		GameManager.instance.isParentaling = false;
		Application.LoadLevel("Lobby");
	}
	public void onPurchaseFailed(Unibill.PurchaseFailedEvent item)
	{
		Debug.Log("RESTORE FAILED!");
		// Failure, cancellation, refund and restore all undo buttonPushed in the same way, so the
		// page can be tapped again.
		EnableCollider();
		GameManager.instance.isParentaling = false;
	}
	public void onPurchaseCancelled(PurchasableItem item)
	{
		Debug.Log("RESTORE CANCELLED");
		EnableCollider();
		GameManager.instance.isParentaling = false;
	}
	public void onPurchaseRefunded(PurchasableItem item)
	{
		Debug.Log("REFUNDEDDD");
		EnableCollider();
		GameManager.instance.isParentaling = false;
	}
	
	public void onTransactionsRestored(bool isRestored)
	{
		Debug.Log("RESTORED!!!! " + isRestored);
		EnableCollider();
		GameManager.instance.isParentaling = false;
	}
}
