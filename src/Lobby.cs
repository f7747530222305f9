/*
 * Drives a Unity lobby screen. Lobby fades a black overlay in and out with iTween and moves the
 * main camera between the lobby, a promo page to its left and a parents area to its right; both
 * side pages sit behind a parental question, and Lobby also relays purchase-restore callbacks.
 * LobbyHolder is kept across scene loads, adapts its children to the screen in Awake, and hides or
 * shows them when the game moves to or from the machine scene. LobbyButton loads the machine scene
 * in the background in Start, but lets it activate only when the play button is pressed.
 * LobbySoundButton toggles music or effects muting behind an animated icon.
 */
using UnityEngine;
using System.Collections.Generic;
using Unibill;
using Assets.Resources.IAP;
using Assets.Scripts;

/// <summary>
/// isBanner and isParentalZone record which entry point opened the parental question.
/// OnParentalSuccess, OnParentalFail and ShowLobby read these flags to decide whether to go to or
/// return from the promo page or the parents area.
/// </summary>
public class Lobby : MonoBehaviour, IPurchaser, IParents {

    SoundManager soundMan;
    public GameObject[] boxArr;
    /// <summary>
    /// Parallel to boxArr: boxGAFArr[i] is the GAFBoxLogic on boxArr[i], built once in Start.
    /// </summary>
    GAFBoxLogic[] boxGAFArr;
    public static List<string> set1ListIn;
    public static List<string> set1ListOut;
    public static List<string> set2ListIn;
    public static List<string> set2ListOut;
    public static List<string> set3ListIn;
    public static List<string> set3ListOut;
    public static List<string> set4ListIn;
    public static List<string> set4ListOut;
    /// <summary>
    /// Set by ChangeBoxSeq. Index i of currListIn names the sequence played on box i, so the list
    /// must hold at least boxArr.Length entries. Being static, the lists are shared by every Lobby
    /// and outlive scene loads.
    /// </summary>
    public static List<string> currListIn;
    public static List<string> currListOut;
    
    public bool threeBoxes;
    public bool isOuting;
    bool isParentalZone;
    bool isBanner;
    bool isAlreadyOuting;
    /// <summary>
    /// Time.time of the most recent ChangeBoxSeq call.
    /// </summary>
    float lastChangeSeqTime;

    public GameObject playButton;
    public GameObject blackBgForPromo;
    public GameObject bannerSeaPuzzleHolder;
    public GameObject parentalZoneArea;
    /// <summary>
    /// Toggled as a group, together with the play button's collider, by SetColliders. This blocks
    /// lobby taps while a parental flow is open.
    /// </summary>
    private List<Collider2D> boxColliderList;
    private bool isDoneHandling;
    public bool isSettingsActive;

    private void Start ()
    {
        // Scale all the objects with TAG = ScaledObject that apply uniform Horizontal Scaling (on the camera orthographic size)
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("ScaledObject"))
            GameManager.FitToScreen(item);

        soundMan = SoundManager.instance;
        // ConvertAll keeps the order of boxArr. Every box is expected to carry a GAFBoxLogic,
        // since ChangeBoxSeq calls through each entry.
        boxGAFArr = System.Array.ConvertAll(boxArr, box => box.GetComponent<GAFBoxLogic>());

        boxColliderList = new List<Collider2D>();
        // GetComponentInChildren<Transform> returns this object's own Transform, so the loop walks
        // only the direct children and keeps those that have a Collider2D.
        foreach (Transform child in gameObject.GetComponentInChildren<Transform>())
        {
            Collider2D tempCollider = child.gameObject.GetComponent<Collider2D>();
            if (tempCollider)
                boxColliderList.Add(tempCollider);
        }
        // The parents-zone collider is not among the direct children, so it is found by name. Find
        // returns null when no active object has that name, and GetComponent would then throw.
        boxColliderList.Add(GameObject.Find("parents_zone_sort_8").GetComponent<Collider2D>());


        // These are From tweens: the button starts 3 units lower and at half size, then moves to
        // where it was placed. With easeOutExpo over 25 seconds, most of the motion happens early
        // and the rest settles slowly.
        iTween.MoveFrom(playButton, iTween.Hash("y", playButton.transform.position.y - 3, "time", 25, "easeType", "easeOutExpo"));
        iTween.ScaleFrom(playButton, iTween.Hash("x", 0.5, "y", 0.5, "time", 25, "easeType", "easeOutExpo"));
        // iTween calls UpdatePlayButtonGAFAlpha every frame with a value rising from 0.3 to 1 over
        // 10 seconds.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1f, "time", 10f,
                                               "easeType", "linear", "onupdate", "UpdatePlayButtonGAFAlpha"));
        // A zero-time fade hides the overlay at once, then deactivates it through
        // DisableBlackBGForPromo.
        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 0, "time", 0, "oncompletetarget", gameObject, 
                                                   "oncomplete", "DisableBlackBGForPromo"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0f,
                                               "onupdate", "UpdateGAFAlpha"));

        isBanner = false;
        isParentalZone = false;
        isSettingsActive = false;
    }

    /// <summary>
    /// Tints the baked clip white with the given alpha and reloads it so the new multiplier shows.
    /// For example, 0.3 gives Color(1, 1, 1, 0.3).
    /// </summary>
    private void UpdatePlayButtonGAFAlpha(float tempAlpha) 
    {
        Color tempColor = new Color(1, 1, 1, tempAlpha);
        GAF.Core.GAFBakedMovieClip tempPlayButtonGAF = playButton.GetComponent<GAF.Core.GAFBakedMovieClip>();
        tempPlayButtonGAF.settings.animationColorMultiplier = tempColor;
        tempPlayButtonGAF.reload();
    }

    private void Update()
    {

    }

    // Change the sequence of the box scripts to correctly animate them
    // tempList - the move in animation
    // tempList2 - still animation
    // tempBool - true is the boxes are in the viewport postion, and vice versa
    public void ChangeBoxSeq(List<string> tempList, List<string> tempList2, bool tempBool)
    {
        // The time and the lists are stored before the boxes are replayed, so later reads of
        // currListIn and currListOut see this call's set.
        lastChangeSeqTime = Time.time;
        isAlreadyOuting = false;
        currListIn = tempList;
        currListOut = tempList2;
        
        for (int i = 0; i < boxArr.Length; i++) {
			// GAFWrapMode.Once plays each box's entry a single time. A list shorter than boxArr
			// throws here.
			boxGAFArr[i].SetCorrectGAFSeqAndCollider(currListIn[i], GAFInternal.Core.GAFWrapMode.Once);
        }

        // The 0 to 1 value is only a 0.25 second timer. When it completes, oncompleteparams hands
        // tempBool to ChangeIsOutingBool, so isOuting changes a quarter second after the boxes
        // start animating.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.25f,
                                               "onupdate", "UpdateForOutingBool", "oncomplete", "ChangeIsOutingBool",
                                               "oncompleteparams", tempBool));
    }

    // Dummy function to fake the functionality of an Update call, can be used because onupdate requires actual functions with one float param
    private void UpdateForOutingBool(float value)
    {
    }

    /// <summary>
    /// Completion target of the ChangeBoxSeq timer. It receives the bool passed through
    /// oncompleteparams.
    /// </summary>
    private void ChangeIsOutingBool(bool tempBool)
    {
        isOuting = tempBool;
    }

    /// <summary>
    /// false opens the promo page: the event is logged, the overlay fades to opaque over 0.3 s, and
    /// ShowPromoPage moves the camera. true fades to opaque and returns through ShowLobby.
    /// </summary>
    public void SetSeaPuzzlePromo(bool isInside)
    {
        if (!isInside)
        {
			MyAppsFlyer.trackEvent("More_Apps_Handle_Pushed", "1");
			MonoSingleton<AnalyticsCombined>.Instance.LogEventAll ("More_Apps_Handle_Pushed", 
				new Dictionary<string, string>() {
					{ "Id", SystemInfo.deviceUniqueIdentifier }
				});

            // The overlay must be activated before fading in, because DisableBlackBGForPromo
            // leaves it inactive.
            blackBgForPromo.SetActive(true);
            iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 1, 
                                                        "oncompletetarget", gameObject, "oncomplete", "ShowPromoPage",
                                                        "time", 0.3f));
            // Turns back on the close button's collider, which ShowBannerParentalQuestion turned
            // off.
            FindObjectOfType<BannerCloseButton>().GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {    
            iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 1, 
                                                        "oncompletetarget", gameObject, "oncomplete", "ShowLobby",
                                                        "time", 0.3f));
        }
      
    }
        
    /// <summary>
    /// Common return path once the overlay is opaque. It clears whichever flag led away, closing
    /// the parents zone if that flag was set, re-enables lobby input, recentres the camera and
    /// fades the overlay out. isBanner is checked first, so if both flags are set, only isBanner is
    /// cleared.
    /// </summary>
    private void ShowLobby()
    {
        if (isBanner)
            isBanner = false;
        else if (isParentalZone)
        {
            isParentalZone = false;
            parentalZoneArea.GetComponent<ParentsZoneCollider>().DisableParentsZone();
        }
        
        SetColliders(true);
        // x and y both return to 0 and z is kept; the side pages change only x.
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);

        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 0, "time", 0.2f));
    }

    /// <summary>
    /// The promo page is 20 units left of the lobby. The camera jumps there while the overlay is
    /// opaque, then the overlay fades out over 0.2 s.
    /// </summary>
    private void ShowPromoPage()
    {
        Camera.main.transform.position = new Vector3(-20, Camera.main.transform.position.y, Camera.main.transform.position.z);
        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 0, "time", 0.2f));
    }

    /// <summary>
    /// Runs after a successful parental answer from the parents icon. It enables the zone, moves
    /// the camera 20 units right and fades the overlay out.
    /// </summary>
    private void ShowParental()
    {
        parentalZoneArea.GetComponent<ParentsZoneCollider>().EnableParentsZone();
        Camera.main.transform.position = new Vector3(20, Camera.main.transform.position.y, Camera.main.transform.position.z);
        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 0, "time", 0.2f));
    }

    /// <summary>
    /// Leaves the parents area: activates the overlay and fades it in, then ShowLobby clears
    /// isParentalZone and disables the zone.
    /// </summary>
    public void CloseParental()
    {
        blackBgForPromo.SetActive(true);
        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 1, "time", 0.3f, 
                                                   "oncompletetarget", gameObject, "oncomplete", "ShowLobby"));
    }

    /// <summary>
    /// isSettingsActive records whether ShowSettings or CloseSettings was called last, so each call
    /// toggles the panel.
    /// </summary>
    public void ShowSettings()
    {
        if (!isSettingsActive)
        {
            isSettingsActive = true;
            parentalZoneArea.GetComponent<ParentsZoneCollider>().ShowSettings();
        }
        else
        {
            isSettingsActive = false;
            parentalZoneArea.GetComponent<ParentsZoneCollider>().CloseSettings();
        }        
    }

    public void NavigateToFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleKidsStudio?fref=ts");
    }

    /// <summary>
    /// iTween completion target that deactivates the overlay once its fade to 0 ends.
    /// </summary>
    private void DisableBlackBGForPromo()
    {
        blackBgForPromo.SetActive(false);
    }

    private void DisableSeaPuzzlePromo()
    {
        isBanner = false;
        blackBgForPromo.SetActive(false);
    }

    /// <summary>
    /// Entry point for the promo banner. Both banner colliders stay off until OnParentalSuccess or
    /// OnParentalFail turns them back on, so the banner cannot be tapped while the question is up.
    /// </summary>
    public void ShowBannerParentalQuestion()
    {
        ShowParentalQuestion();
        isBanner = true;
        FindObjectOfType<BannerSeaPuzzleHolder>().GetComponent<BoxCollider2D>().enabled = false;
        FindObjectOfType<BannerCloseButton>().GetComponent<BoxCollider2D>().enabled = false;
			MyAppsFlyer.trackEvent("Promo_Page_Clicked", "1");			
			MonoSingleton<AnalyticsCombined>.Instance.LogEventAll ("Promo_Page_Clicked", 
				new Dictionary<string, string>() {
					{ "Id", SystemInfo.deviceUniqueIdentifier }
				});	
    }

    /// <summary>
    /// Entry point for the parents icon. Lobby input stays off until a failed answer or ShowLobby
    /// re-enables it.
    /// </summary>
    public void ShowParentsZoneParentalQuestion()
    {
        ShowParentalQuestion();
        isParentalZone = true;
        SetColliders(false);
    }

    /// <summary>
    /// Passes this Lobby as the IParents receiver, so the answer comes back through
    /// OnParentalSuccess or OnParentalFail.
    /// </summary>
    public void ShowParentalQuestion()
    {
        // 50 is the sorting layer; with no canvas given, ParentalControlManager makes its own.
        ParentalControlManager.instance.Show(this, transform.parent.gameObject, null, GameObject.Find("Lobby Camera").GetComponent<Camera>(), 50, GameManager.instance.GetCanvasScaler());
    }

    /// <summary>
    /// Fades the overlay out over 0.2 s and deactivates it at the end, then restores lobby input.
    /// </summary>
    public void DisableParentalPopUp()
    {
        iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 0, "time", 0.2, "oncompletetarget", gameObject, "oncomplete", "DisableBlackBGForPromo"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f,
                                               "onupdate", "UpdateGAFAlpha"));
        SetColliders(true);
    }

    private void DeactivateParentalPopUp()
    {
        isParentalZone = false;
    }

    /// <summary>
    /// Sets the play button and every collider gathered in Start to the same enabled state.
    /// </summary>
    private void SetColliders(bool tempBool)
    {
        playButton.GetComponent<Collider2D>().enabled = tempBool;

        foreach (Collider2D item in boxColliderList)
            item.enabled = tempBool;
    }   

    private void UpdateGAFAlpha(float tempAlpha)
    {
    }

    // Note that if the IAPManager isn't instantiated, it will be empty, so call lobbyholder, when initializing the lobby
    public void RestorePurchase()
    {
        Debug.Log("LOBBY INIT RESTORE");
        // Parents-zone colliders stay off while the restore runs; onTransactionsRestored turns
        // them back on.
        parentalZoneArea.GetComponent<ParentsZoneCollider>().DisableColliders();
        // This Lobby is the IPurchaser, so the store reports back through the on* methods below.
        IAPManager.instance.RestorePurchases(this);
        // isParentaling stays true until one of the purchase callbacks sets it false.
        GameManager.instance.isParentaling = true;
    }



    /// <summary>
    /// A completed purchase event runs MachineRestore before the flag is cleared.
    /// </summary>
    public void onPurchaseComplete(Unibill.PurchaseEvent item)
    {
        GameManager.instance.MachineRestore();

        Debug.Log("LOBBY COMPLETE");
        GameManager.instance.isParentaling=false;
    }

    public void onPurchaseFailed(Unibill.PurchaseFailedEvent item)
    {
        Debug.Log("LOBBY FAILED");
        GameManager.instance.isParentaling = false;
    }

    public void onPurchaseCancelled(PurchasableItem item) 
    {
		Debug.Log("LOBB CANCELLED");
        GameManager.instance.isParentaling = false;
    }

    public void onPurchaseRefunded(PurchasableItem item)
    {
        Debug.Log("LOBBY REFUNDED");
        GameManager.instance.isParentaling = false;
    }

    /// <summary>
    /// Only this callback re-enables the parents-zone colliders. The other outcomes leave them as
    /// RestorePurchase set them.
    /// </summary>
    public void onTransactionsRestored(bool isRestored)
    {
        Debug.Log("LOBBY RESTORED!!!! " + isRestored);
        GameManager.instance.isParentaling = false;
        parentalZoneArea.GetComponent<ParentsZoneCollider>().EnableColliders();
    }

    /// <summary>
    /// For the banner, it opens the store link, logs the success and re-enables the banner
    /// colliders. For the parents zone, it fades in the overlay and ShowParental moves to the zone.
    /// With neither flag set, only the success event is logged.
    /// </summary>
    void IParents.OnParentalSuccess()
    {
        MyAppsFlyer.trackEvent("Parental_Success", "1");
        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll ("Parental_Success", new Dictionary<string, string>() { { "Id", SystemInfo.deviceUniqueIdentifier } });

        if (isBanner)
        {
            Application.OpenURL("http://app.appsflyer.com/idYOUR_APP_ID?pid=YOUR_MEDIA_SOURCE&c=More_Apps");
			MyAppsFlyer.trackEvent("Promo_Page_Success", "1");			
			MonoSingleton<AnalyticsCombined>.Instance.LogEventAll ("Promo_Page_Success", 
				new Dictionary<string, string>() {
					{ "Id", SystemInfo.deviceUniqueIdentifier }
				});	
            // isBanner stays true here, so a later ShowLobby from the promo page clears it first.
            FindObjectOfType<BannerSeaPuzzleHolder>().GetComponent<BoxCollider2D>().enabled = true;
            FindObjectOfType<BannerCloseButton>().GetComponent<BoxCollider2D>().enabled = true;

        }
        else if (isParentalZone)
        {
            blackBgForPromo.SetActive(true);
            iTween.FadeTo(blackBgForPromo, iTween.Hash("alpha", 1, "time", 0.3f, 
                                                       "oncompletetarget", gameObject, "oncomplete", "ShowParental"));
        }
    }

    /// <summary>
    /// A failed answer restores what the entry method disabled and clears its flag. With neither
    /// flag set, it does nothing.
    /// </summary>
    void IParents.OnParentalFail()
    {        
        if (isBanner)
        {
            FindObjectOfType<BannerSeaPuzzleHolder>().GetComponent<BoxCollider2D>().enabled = true;
            FindObjectOfType<BannerCloseButton>().GetComponent<BoxCollider2D>().enabled = true;
            isBanner = false;
        }
        else if (isParentalZone)
        {
            SetColliders(true);
            isParentalZone = false;
        }
    }

}
/// <summary>
/// Button on the lobby overlay. Its push runs only the base Buttons behaviour.
/// </summary>
public class LobbyBlackBGExit : Buttons {

    Lobby lobby;

    private void Start()
    {
        lobby = FindObjectOfType<Lobby>();
        // isYesTouch lets this object take touches even while the machine is in
        // PROCESS_MODE_NO_TOUCH. It is set here before any press.
        isYesTouch = true;
    }

    private void Update()
    {

    }

    protected override void buttonPushed()
    {
        base.buttonPushed();
    }

}
/// <summary>
/// Play button. A press plays a bounce and fades in a black cover; when the bounce ends,
/// LoadMachineScene either activates the preloaded scene or, on later visits, reactivates the
/// machine and hides the lobby.
/// </summary>
public class LobbyButton : Buttons {

    SoundManager soundMan;

    /// <summary>
    /// allowSceneActivation stays false until the first press, so the scene loads in the background
    /// without switching.
    /// </summary>
    public AsyncOperation asyncLoadingGameMachine;
    private MachineHolder machineHolder;
    private LobbyHolder lobbyHolder;
    /// <summary>
    /// False until the preloaded scene has been allowed to activate. It picks the branch that
    /// LoadMachineScene takes.
    /// </summary>
    public bool isMachineActivated;    
    public GameObject blackBg;

    // These variable are used to deactivate the lobby after the machine scene was loaded
    private TouchBehavior touchBehavior;

    // Is called in Awake and not in Start because it may be called by Lobby holder before it's Awake() is called (when we return from gameplay)
    private CircleCollider2D playButtonCollider;

    private void Awake()
    {
        playButtonCollider = gameObject.GetComponent<CircleCollider2D>();
    }

	void Start () {

        isYesTouch = true;

        soundMan = SoundManager.instance;

        machineHolder = null;
        lobbyHolder = FindObjectOfType(typeof(LobbyHolder)) as LobbyHolder;
        touchBehavior = FindObjectOfType(typeof(TouchBehavior)) as TouchBehavior;
        
        // Will load the game machine in the BG while lobby is visible
        asyncLoadingGameMachine = Application.LoadLevelAsync(GameManager.instance.GetMachineScene());
        asyncLoadingGameMachine.allowSceneActivation = false;

        // Starts with no machine script recorded.
        TouchedObjects.machineScript = null;
        isMachineActivated = false;
	}

    /// <summary>
    /// Runs each time the lobby is shown again. It resets the Buttons first-touch flag and turns
    /// the collider back on, since buttonPushed switched it off.
    /// </summary>
    private void OnEnable()
    {
        isFirstTouchCall = false;
        playButtonCollider.enabled = true;
    }

    protected override void buttonPushed()
    {
        print("Lobby butt pushed");
        // Turning the collider off blocks repeat presses during the 0.5 s bounce, until OnEnable
        // restores it.
        playButtonCollider.enabled = false;
        // LoadMachineScene runs when the 0.5 s scale to 1.15 ends. The black cover fades in over
        // the same 0.5 s.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.15, "y", 1.15, "easeType", "easeOutElastic", 
                                               "time", 0.5, "oncomplete", "LoadMachineScene"));

        blackBg.SetActive(true);
        iTween.FadeTo(blackBg, iTween.Hash("alpha", 1, "time", 0.5));

        soundMan.PlaySound(SoundManager.AudioClipsNames.lobbyButtonSound, 1);
    }
    
    void LoadMachineScene()
    {             
        // Undoes the 1.15 scale left by the bounce, so the button looks normal when the lobby
        // returns.
        transform.localScale = new Vector3(1, 1, 1);

        // If this is the first time the game is loaded..
        if (!isMachineActivated)
        {
            isMachineActivated = true;
            touchBehavior.DropTheTouchedTransform();
            // Lets the preloaded scene switch in. The lobby objects are not deactivated in this
            // branch.
            asyncLoadingGameMachine.allowSceneActivation = true;
        }
        else if (!machineHolder)
        {
            // From the second visit on, the machine objects already exist. MachineHolder is found
            // once here and reused by the last branch.
            machineHolder = FindObjectOfType(typeof(MachineHolder)) as MachineHolder;
            machineHolder.ActivateTheMachine();
            touchBehavior.DropTheTouchedTransform();
            lobbyHolder.DeactivateTheLobby();
        }            
        else
        {
            machineHolder.ActivateTheMachine();
            touchBehavior.DropTheTouchedTransform();
            lobbyHolder.DeactivateTheLobby();
        }
    }

}
/// <summary>
/// Lobby root. It stays alive across scene loads, adapts child layout in Awake, and switches its
/// recorded children on and off as play moves to and from the machine.
/// </summary>
public class LobbyHolder : MonoBehaviour {

    GameObject[] childArr;
    SoundManager soundMan;
    Lobby lobby;
    public GameObject blackBg;
    public GameObject pangolinBrandStaticImage;
    GameObject moreAppsButton;

    // Scale all the relevant objects size
    // Changed to Awake since we want the position adjustment to happen right AFTER INSTANTIATION, and prevent a lack of synhronization with the gaf parents with REPOSITIONING
    private void Awake()
    {
        // Only children and grandchildren are visited. Several checks can match one child, and
        // later ones overwrite localScale; for example, a ScaledObject on layer 12 gets the
        // horizontal scale set twice.
        foreach (Transform item in transform)
        {
            // Scale all the HORIZONTALLY scaled objects
            if (item.gameObject.tag == "ScaledObject")
                item.transform.localScale = GameManager.instance.GetItemHorizontalScale();

            // XY scaled items... brand logo 
            if (item.gameObject.tag == "ScaledObjectXY")
                item.transform.localScale = GameManager.instance.GetItemHorizontalAndVerticalScale();

            // Logo in lobby
            if (item.gameObject.tag == "PangolinLogoLobby")
            {
                // The x position and a scale multiplier come from GameManager; y and z stay as
                // authored.
                item.transform.localPosition = new Vector3(GameManager.instance.GetPangolinLogoLobbyXPos(), item.transform.localPosition.y, item.transform.localPosition.z);
                item.transform.localScale *= GameManager.instance.GetPangolinLogoScaling();
            }

            // Parents Icon + more icon
            if (item.gameObject.tag == "ParentsIcon")
            {
                // The stats vector packs position in x and y and a scale multiplier in z. MoreApps
                // below uses the same layout.
                item.transform.localPosition = new Vector3(GameManager.instance.GetParentsIconStats().x, GameManager.instance.GetParentsIconStats().y, item.transform.localPosition.z);
                item.transform.localScale = item.transform.localScale * GameManager.instance.GetParentsIconStats().z;
            }

            if (item.gameObject.tag == "MoreApps")
            {
                item.transform.localPosition = new Vector3(GameManager.instance.GetMoreAppsIconStats().x, GameManager.instance.GetMoreAppsIconStats().y, item.transform.localPosition.z);
                item.transform.localScale = item.transform.localScale * GameManager.instance.GetMoreAppsIconStats().z;
            }

            // Layer 12 children get the horizontal scale set outright, while layer 13 children
            // have their authored scale multiplied.
            if (item.gameObject.layer == 12)
                item.transform.localScale = GameManager.instance.GetItemHorizontalScale();

            if (item.gameObject.layer == 13)
                item.transform.localScale = item.transform.localScale * GameManager.instance.GetParentalZoneScaling();
           
            foreach (Transform childItem in item)
            {
                
                // Scale all the HORIZONTALLY scaled objects
                if (childItem.gameObject.tag == "ScaledObject")
                     childItem.transform.localScale = GameManager.instance.GetItemHorizontalScale();

                     // XY scaled items... brand logo                 
                     if (childItem.gameObject.tag == "ScaledObjectXY")
                         childItem.transform.localScale = GameManager.instance.GetItemHorizontalAndVerticalScale();

                    // A special fix for the mix box objects
                    if (GameManager.instance.GetMachineScene() == "Machine_iPhone5")
                    {
                        // For this one machine scene name, two box objects get fixed positions and
                        // a 2.2 scale on top of the generic rules.
                        if (childItem.gameObject.tag == "BoxGAF1")
                        {
                            childItem.transform.localPosition = new Vector3(-8.5f, 12.8f, childItem.transform.localPosition.z);
                            childItem.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                        }

                        if (childItem.gameObject.tag == "BoxGAF7")
                        {
                            childItem.transform.localPosition = new Vector3(-16.2f, 11.6f, childItem.transform.localPosition.z);
                            childItem.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                        }
                    }
            }
        }
    }

    void Start ()
    {       
        // FindChild searches direct children only.
        lobby = transform.FindChild("Lobby").GetComponent<Lobby>();        
        // Kept across scene loads, so the same lobby objects are hidden and shown again instead of
        // reloaded.
        DontDestroyOnLoad(gameObject);

        soundMan = SoundManager.instance;

        // connect the more apps button and destroy it if necessary
        moreAppsButton = transform.FindChild("more_apps_GAF_sort_9").gameObject;
        // Destroy takes effect at the end of the frame, so the button is still counted among the
        // children below; the null checks in Activate and DeactivateTheLobby cover the destroyed
        // entry.
        if (!GameManager.instance.moreApps)
            Destroy(moreAppsButton);

        // Initialize the child array
        // The array is sized from the child count at Start. Children added later are never toggled
        // by Activate or DeactivateTheLobby.
        childArr = new GameObject[transform.childCount];

        int tempInt = 0;
        foreach (Transform item in transform)
        {
            childArr[tempInt] = item.gameObject;
            tempInt++;           
        }

        
        // Music starts looped at full volume.
        soundMan.PlaySoundFromMusicAudioClipSource(SoundManager.AudioClipsNames.mixIntroMusic, 1, true);

        // Destroy the brand gameObject... it was static, but now we use that for the linking optoins
        if (GameManager.instance.isDeepLinking)
            DestroyPangoBrand();
        else
            iTween.FadeTo(pangolinBrandStaticImage, iTween.Hash("alpha", 0, "time", 0.5f, 
                                                             "oncompletetarget", gameObject, "oncomplete", "DestroyPangoBrand"));

        // After a 0.5 s delay the cover fades out, from 0.5 s to 1.0 s, and is then deactivated.
        iTween.FadeTo(blackBg, iTween.Hash("alpha", 0, "delay", 0.5f, "time", 0.5f, 
                                           "oncompletetarget", gameObject, "oncomplete", "DisableBlackBG"));                         
    }   

    /// <summary>
    /// Build indices 2, 3 and 4 hide the lobby on load; any other index leaves it as it is.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (level == 2 || level == 3 || level == 4)
            DeactivateTheLobby();
    }

    // Turn on the lobby
    public void ActivateTheLobby()
    {
        // LobbyNoInit children are skipped, so they stay inactive when the lobby returns. Entries
        // destroyed since Start compare equal to null and are skipped too.
        foreach (GameObject item in childArr)
        {
            if (item != null)
            {

                if (item.tag == "LobbyNoInit")
                    continue;
              
                item.SetActive(true);
            }
        }
        soundMan.PlaySoundFromMusicAudioClipSource(SoundManager.AudioClipsNames.mixIntroMusic, 1.0f, true);

        // The cover is activated, fades from its current alpha to 0 over 0.5 s, and is then
        // deactivated.
        blackBg.SetActive(true);
        iTween.FadeTo(blackBg, iTween.Hash("alpha", 0, "time", 0.5, 
                                           "oncompletetarget", gameObject, "oncomplete", "DisableBlackBG"));
    }

    // Turn off the lobby
    public void DeactivateTheLobby()
    {
        // Deactivates every recorded child, including LobbyNoInit ones.
        foreach (GameObject Item in childArr)
        {
            if (Item != null)
                Item.SetActive(false);
        }
    }

    private void DisableBlackBG()
    {
        blackBg.SetActive(false);
    }

    private void DestroyPangoBrand()
    {
        Destroy(pangolinBrandStaticImage);
    }
}
/// <summary>
/// isMusic picks the channel this button mutes. isSoundOn tracks the current state and starts as
/// on.
/// </summary>
public class LobbySoundButton : Buttons {

    SoundManager soundMan;
    bool isSoundOn;
    public bool isMusic;
    GAF.Core.GAFBakedMovieClip soundGAF;
    
	// Use this for initialization
	void Start () {

        soundGAF = GetComponent<GAF.Core.GAFBakedMovieClip>();
        isSoundOn = true;
        isYesTouch = true;
        soundMan = SoundManager.instance;
	}

    protected override void buttonPushed()
    {
        base.buttonPushed();

        // The transition sequence plays from its first frame. When it stops, the handler switches
        // the clip to its resting sequence.
        if (isSoundOn)
        {
            soundGAF.setSequence("go to off", true);
            soundGAF.gotoAndPlay(1);
            soundGAF.on_stop_play += CallbackOff;
        }
        else
        {
            soundGAF.setSequence("go to on", true);
            soundGAF.gotoAndPlay(1);
            soundGAF.on_stop_play += CallbackOn;
        }

        // isSoundOn is read before the flip below. The first press passes true and mutes; the
        // second passes false and unmutes.
        if (isMusic)
            soundMan.MuteMusicSound(isSoundOn);
        else
            soundMan.MuteEffectsSound(isSoundOn);

        isSoundOn = !isSoundOn;
    }

    /// <summary>
    /// Receives the clip that stopped and switches it to the resting "on" sequence; CallbackOff
    /// does the same for "off".
    /// </summary>
    private void CallbackOn(GAFInternal.Core.IGAFMovieClip _Clip)
    {
        _Clip.setSequence("on", true);
    }

    private void CallbackOff(GAFInternal.Core.IGAFMovieClip _Clip)
    {
        _Clip.setSequence("off", true);
    }

}
