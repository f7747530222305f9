/*
 * Runs the item-mixing machine scene as a state machine. The player inserts one item from each
 * column and presses mix; the machine builds the creature prefab for that item pair, lets it jump
 * out, and later takes it back. Each phase is a MachineProcesses timeline built in Start, and its
 * final step usually copies _nextMachineState into _currMachineState. While a timeline runs, the
 * state is PROCESS_MODE_NO_TOUCH, and the public input methods ignore touches outside the state
 * they expect. Items locked behind a purchase or a share keep the creature inside until that flow
 * succeeds; a saved InAppStates or FacebookStates value then restores the earlier state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using Assets.Resources.IAP;
using Assets.Scripts;
using UnityThreading;
using GAF.Core;
using GAFInternal.Core;
using Unibill;

// In game states machine.
public class Machine : MonoBehaviour, IPurchaser, IParents {

	/// <summary>
	/// _currMachineState and _nextMachineState hold these values. Every public input method
	/// compares _currMachineState with one of them before it acts, so a state missing from a
	/// handler's check makes that handler do nothing.
	/// </summary>
	public enum MachineStates
	{
		FIRST_CHOOSING = 0,
        NORMAL_CHOOSING = 1,
        WAITING_FOR_MIX = 2,
		WAITING_FOR_CREATURE_JUMP = 3,
		CREATURE_PLAY_MODE = 4,
		CHANGE_SET_FIRST_TIME_MODE = 5,
        CHANGE_SET_NORMAL_MODE = 6,
		PROCESS_MODE_NO_TOUCH = 7,
		PROCESS_MODE_YES_TOUCH = 8,
        INAPP_PROCESS = 9,
        INAPP_CREATURE_LOCKED = 10,
        FACEBOOK_PROCESS = 11,
        FACEBOOK_CREATURE_LOCKED = 12,
	}

    /// <summary>
    /// Records which state the machine was in when the full-version button was pushed. The purchase
    /// callbacks, the parental failure and closing the promo page use it to put _currMachineState
    /// back after the PROCESS_MODE_NO_TOUCH pause.
    /// </summary>
    private enum InAppStates
    {
        NORMAL_CHOOSING_INAPP = 0,
        FIRST_CHOOSING_INAPP = 1,
        CREATURE_LOCKED_INAPP = 2,
        WAITING_FOR_MIX_INAPP = 3
    }

    /// <summary>
    /// Plays the same role for the share flow: it is saved when the share button is pushed and read
    /// by the parental failure and by the login and share callbacks.
    /// </summary>
    private enum FacebookStates
    {
        NORMAL_CHOOSING_FACEBOOK = 0,
        FIRST_CHOOSING_FACEBOOK = 1,
        CREATURE_LOCKED_FACEBOOK = 2,
        WAITING_FOR_MIX_FACEBOOK = 3
    }
	
    //Strings
    private string currCreaturePrefabName;
    /// <summary>
    /// String copies of the counters are what GameManager receives; the int fields hold the values
    /// that CalcMixCombinations increments.
    /// </summary>
    private string globalCombinationsCounterStr;
    private string currCombinationsCounterStr;

    //Bools
    public bool isStop;
    /// <summary>
    /// Set by ChangeTheBackground when the alternative terrain fades from 1 to 0.
    /// SetCurrActiveTerrain reads it at the end of the fade to decide whether to deactivate the
    /// terrain holder.
    /// </summary>
    private bool isTerrainExiting;
    /// <summary>
    /// Set true by EnterRightCollFirstTime and false by EnterLeftCollFirstTime, so it records which
    /// column entered last during the first choosing.
    /// </summary>
    protected bool isRightColumnForTutorial;
    /// <summary>
    /// Mirrors the enabled flag of the door collider. SetDoorCollider flips it rather than setting
    /// a fixed value, so it must start true; Start and ActivatingTheMachine both reset it to true.
    /// </summary>
    bool doorColliderBool;
    /// <summary>
    /// Chooses which flow continues after the parental question. The share button sets it true, the
    /// full-version button sets it false, and ActivatingTheMachine clears it.
    /// </summary>
    private bool isFacebookAd;
    /// <summary>
    /// Becomes true the first time EnterChangeSetProc switches sets on its own after 10 mixes.
    /// After that, the automatic switch needs the mix counter at 5 instead of 10.
    /// </summary>
    private bool isFirstTimeChangeSetMagically;
    /// <summary>
    /// When true, the set handle always offers the other set and EnterChangeSetProc never switches
    /// sets on its own. It is set by the HD build, by a found purchase, or by a completed purchase.
    /// </summary>
    private bool fullVersionUnlocked;

    //Floats
    private float timerForCreatureLeavingTheMachine;
    /// <summary>
    /// Seconds the creature waits inside before Update makes it jump. LoadCreatureGAF copies the
    /// value from jumpDict for the current creature.
    /// </summary>
    private float thresholdTimeForIndividualCreatureToLeaveTheMachine;
    /// <summary>
    /// Time.time of the last stuck-door animation. Update compares against it to replay the
    /// animation every 3 seconds while a creature is locked.
    /// </summary>
    private float doorStuckAnimeTimer;

    //Ints
    private int isFacebookShared;
    /// <summary>
    /// Holds the persisted total after CalcMixCombinations re-reads and increments it; the value
    /// itself lives in PlayerPrefs under "combinationsCounter".
    /// </summary>
    private int globalCombinationsCounter;
    /// <summary>
    /// Counts the mixes in this session only. Start and ActivatingTheMachine reset it to 0; it is
    /// never saved.
    /// </summary>
    private int currCombinationsCounter;
    private int lotteryValue;
    /// <summary>
    /// Mixes since the last manual set change or reset. EnterSwitchSetHandle and EnterChangeSetProc
    /// compare it with exactly 10 or 5, so a value that has passed those numbers no longer triggers
    /// a switch until it is reset.
    /// </summary>
    private int changeSetCombinationCounterChecker;

    //GameObjects
    public GameObject changeSetsHandle;	
	/// <summary>
	/// backDoor's world position is the reference point for item insertion, creature spawning,
	/// spinning and returning.
	/// </summary>
	public GameObject backDoor;
	public GameObject zigzag;
	public GameObject drill;
	public GameObject leftDoor;
	public GameObject rightDoor;
    public GameObject mixButton;
    public GameObject lowerBody;
	public GameObject slotHandle;
	public GameObject gear;
	public GameObject fullVersionAd;
	public GameObject fullVersionAdXButton;
	public GameObject facebookAd;
	public GameObject facebookAdXButton;
	public GameObject theLock;
	/// <summary>
	/// Holds a BoxCollider2D toggled through SetDoorCollider and a DoorButton used for the
	/// stuck-door animation.
	/// </summary>
	public GameObject doorCollider;
	public GameObject blackBg;
	public GameObject homeButton;
	public GameObject creatureiTweenPath;
    public GameObject altTerrainHolder;
    public GameObject normalTerrain;
    private GameObject currAlternativeActiveTerrain;
    /// <summary>
    /// A single shared target for every banner fade. SetTempGameObj stores the clip when a fade
    /// starts and UpdateGAFAlpha writes to it, so only the most recently started banner fade
    /// receives the updates.
    /// </summary>
    private GAFBakedMovieClip currTempBanner;
    /// <summary>
    /// Created by UserPushedFullVersionButton and destroyed after CloseFullVersionPromoPage fades
    /// it out. The purchase callbacks reach its colliders through this field.
    /// </summary>
    private GameObject currFullVerPromoPage;
    
    //Vector3 for iTween calculations.
    private Vector3 machineStartingPos;
    /// <summary>
    /// Saved local positions of the doors. CloseTheDoors tweens back to these local x values, and
    /// ActivatingTheMachine snaps the doors straight to them.
    /// </summary>
    private Vector3 _leftDoorStartingLocalPos;
    private Vector3 _rightDoorStartingLocalPos;
    private Vector3 homeButtonStartingLocalPos;
    /// <summary>
    /// The mix button's authored scale. It is restored after the button shrinks to zero, so the
    /// next ScaleFrom grows it back to full size.
    /// </summary>
    private Vector3 mixButtonScale;
    private Vector3 normalTerrainStartingPos;
    private Vector3 normalTerrainStartingScale;

    // Scripts
    private ItemSets itemSetsScript;

    // Processes for states machine.
    private MachineProcesses enteringFirstColProcess;
    /// <summary>
    /// Each timeline pairs actions with delays in seconds. Start builds them once, and
    /// RunTheProcesses plays one whenever a state change calls for it.
    /// </summary>
    private MachineProcesses enteringFirstChoosingAnimal;
    private MachineProcesses enteringFirstChoosingInstrument;
    private MachineProcesses mixingProcess;
    private MachineProcesses jumpTheCreatureProcess;
    private MachineProcesses returnTheCreatureProcess;
    private MachineProcesses normalChoosing;
    private MachineProcesses changeSetNormal;
    private MachineProcesses changeSetFirstTimeProcess;
    private MachineProcesses lockedItemMixingProcess;
    private MachineProcesses lockedItemBreakingProcess;
    private MachineProcesses inAppCreatureOutProcess;
    private MachineProcesses facebookItemMixingProcess;
    private MachineProcesses facebookItemBreakingProcess;
    private MachineProcesses facebookCreatureOutProcess;
    /// <summary>
    /// A sub-timeline shared by the first, the normal and the single-item insertions. It moves
    /// currObj into the machine and locks the colliders that must not be touched meanwhile.
    /// </summary>
    private MachineProcesses ItemEntersTheMachine;
    private MachineProcesses LeftItemEntersTheMachineNormalMode;
    private MachineProcesses RightItemEntersTheMachineNormalMode;
    private MachineProcesses LockedItemChosenSubProcess;
    private MachineProcesses FacebookItemChosenSubProcess;
    private MachineProcesses IAPProcess;
    private MachineProcesses FacebookProcess;

    // Data structure, holding connections between item pairs and specified creatures.
    private Dictionary<string, string> sheepDict;
	/// <summary>
	/// Each animal dictionary maps an instrument item name to the Resources path of the creature
	/// prefab for that pair.
	/// </summary>
	private Dictionary<string, string> snailDict;
	private Dictionary<string, string> rabbitDict;
	private Dictionary<string, string> elephantDict;
    private Dictionary<string, string> beeDict;
    private Dictionary<string, string> butterflyDict;
    private Dictionary<string, string> octopusDict;
    private Dictionary<string, string> whaleDict;
	/// <summary>
	/// A two-level lookup: animal item name first, instrument item name second. LoadCreatureGAF
	/// indexes it with the active items' GameObject names.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> animalDict;
    /// <summary>
    /// Keyed by the prefab file name without its folder, which is how LoadCreatureGAF derives the
    /// key from the path.
    /// </summary>
    private Dictionary<string, float> jumpDict;
    /// <summary>
    /// Only creatures that show an alternative terrain appear here. LoadDiffBackground reads it
    /// only when the creature reports hasDiffBackground.
    /// </summary>
    private Dictionary<string, string> terrainDict;
    private List<string> lockedItemList;
    /// <summary>
    /// Each pair is an item name and the parsed isFacebook attribute for that locked item.
    /// InitLottery fills it and passes it to ItemSets.SetLockedItems.
    /// </summary>
    private List<KeyValuePair<string, bool>> lockedItemsPairList;

    // Private fields.
    private int _currSetIndex;
    /// <summary>
    /// The state the input handlers check. It is written directly when a process starts or a flow
    /// is restored, and by ChangeToNextState at the end of a timeline.
    /// </summary>
    private MachineStates _currMachineState;
    /// <summary>
    /// Staged before a timeline starts and applied by that timeline's ChangeToNextState step.
    /// EnterHomeButton and SetDoorCollider also read it while the timeline is running.
    /// </summary>
    private MachineStates _nextMachineState;
    /// <summary>
    /// Both saved-state fields default to their 0 value, NORMAL_CHOOSING_INAPP or
    /// NORMAL_CHOOSING_FACEBOOK, until a button first sets them.
    /// </summary>
    private InAppStates _inAppState;
    private FacebookStates _facebookState;

    // Public fields.
    public MachineObjects currAnimalObj;
    /// <summary>
    /// The animal comes from the right column and the instrument from the left one; the column
    /// methods use true for right and false for left. Each stays null until its item is inserted
    /// and is cleared after the creature returns.
    /// </summary>
    public MachineObjects currInstrumentObj;
    /// <summary>
    /// The item most recently passed to InsertItemToMachine, even when the state rejects it.
    /// EnterTheCurrObjToTheMachine and SetColumnItemsCollider act on it.
    /// </summary>
    private MachineObjects currObj;
    /// <summary>
    /// Remembers which chosen item carries a share lock or a purchase lock. Both fields are cleared
    /// when the items return to place or the machine resets.
    /// </summary>
    private MachineObjects currFacebookItem;
    private MachineObjects currLockedItem;
    /// <summary>
    /// The instantiated creature for the current pair. It is created inactive by LoadCreatureGAF
    /// and destroyed by DestroyTheCreature or by ActivatingTheMachine.
    /// </summary>
    private GameObject currCreature;
    private GameObject currCreatureShadow;

    // Scene references.
    private SoundManager soundMan;
    private Camera machineCamera;
    private LobbyHolder lobbyHolder;
    private MachineHolder machineHolder;
    private TouchBehavior touchBehavior;

    // Initing the parental check.
    void IParents.OnParentalSuccess()
    {
        // Reached through the IParents interface, because ShowParentalQuestion passes this object
        // to ParentalControlManager.Show. It logs the success and then continues either the
        // purchase or the share, depending on isFacebookAd.
        MyAppsFlyer.trackEvent("Parental_Success", "1");
        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Parental_Success", new Dictionary<string, string>
        {
            { "Id", SystemInfo.deviceUniqueIdentifier }
        });
        // The parental check is shared by the purchase and share flows: the purchase flow starts
        // the purchase, and the share flow logs in and shares below.
        if (!isFacebookAd)
        {
            Debug.Log("TRYING PURCHASE");
            IAPManager.instance.Purchase(this, GameManager.instance.IAPEventName);
            // The promo page and its close button stop taking touches while the store handles the
            // purchase. The failure, cancel and restore callbacks switch them back on.
            currFullVerPromoPage.GetComponent<FullVerPromoPage>().DisableCollider();
            currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<FullVerPromoPageCloseButton>().DisableOwnCollider();
        }
        // The flag stays set until a purchase or share callback clears it, and the home button
        // stays disabled for the same period.
        GameManager.instance.isParentaling = true;
        SetHomeButton(false);
        // FacebookLogin receives the login result and only acts on failure; FacebookConfirmation
        // receives the share result and unlocks on success.
        if (isFacebookAd)
            FacebookShare.LogInAndShare(FacebookLogin, FacebookConfirmation);
    }

    /// <summary>
    /// A failed answer puts back the state saved when the flow began, because both buttons had set
    /// PROCESS_MODE_NO_TOUCH. For example, WAITING_FOR_MIX_INAPP returns the machine to
    /// WAITING_FOR_MIX, so the mix button works again. The home button is not re-enabled here.
    /// </summary>
    void IParents.OnParentalFail()
    {
        if (isFacebookAd)
        {
            if (_facebookState == FacebookStates.CREATURE_LOCKED_FACEBOOK)
            {
                _currMachineState = MachineStates.FACEBOOK_CREATURE_LOCKED;
            }
            else if (_facebookState == FacebookStates.WAITING_FOR_MIX_FACEBOOK)
            {
                _currMachineState = MachineStates.WAITING_FOR_MIX;
            }
            else if (_facebookState == FacebookStates.FIRST_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.FIRST_CHOOSING;
            }
            else if (_facebookState == FacebookStates.NORMAL_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.NORMAL_CHOOSING;
            }
        }
        else
        {
            if (_inAppState == InAppStates.CREATURE_LOCKED_INAPP)
            {
                _currMachineState = MachineStates.INAPP_CREATURE_LOCKED;
            }
            else if (_inAppState == InAppStates.WAITING_FOR_MIX_INAPP)
            {
                _currMachineState = MachineStates.WAITING_FOR_MIX;
            }
            else if (_inAppState == InAppStates.FIRST_CHOOSING_INAPP)
            {
                _currMachineState = MachineStates.FIRST_CHOOSING;
            }
            else if (_inAppState == InAppStates.NORMAL_CHOOSING_INAPP)
            {
                _currMachineState = MachineStates.NORMAL_CHOOSING;
            }
        }
    }

    /// <summary>
    /// Read-only views of the state, set index and door start positions for other scripts; only
    /// this class writes them.
    /// </summary>
    public MachineStates currMachineStates
    {
        get { return this._currMachineState; }
    }

    public MachineStates nextMachineState
    {
        get { return this._nextMachineState; }
    }

    public int currSetIndex
    {
        get { return this._currSetIndex; }
    }

    public Vector3 leftDoorStartingLocalPos
    {
        get { return this._leftDoorStartingLocalPos; }
    }

    public Vector3 rightDoorStartingLocalPos
    {
        get { return this._rightDoorStartingLocalPos; }
    }

    // On awake.
    void Awake()
    {
        // Set as true, because in the first process it will enter the right column to set to normal depth
        this.isRightColumnForTutorial = true;
        // This Mono runtime variable makes its serializer use reflection instead of generated
        // code. Awake sets it so that it is in place before Start or any other script's Start
        // runs.
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }

    // Use this for initialization
    void Start ()
    {
        // The machine survives scene loads, so a new session is prepared by ActivatingTheMachine
        // rather than by running Start again.
        DontDestroyOnLoad(this.gameObject);
        TouchedObjects.SetMachineScript(this);
        // Touches are refused for the whole setup; the entering timeline at the end of Start is
        // what first reaches FIRST_CHOOSING.
        this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
        this.itemSetsScript = this.gameObject.GetComponent<ItemSets>();
        this._currSetIndex = 0;
        this.currAnimalObj = null;
        this.currInstrumentObj = null;
        this.currObj = null;
        this.currCreature = null;
        this.currCreatureShadow = null;

        // Initting the GameManager for the Machine screen
        GameManager.instance.initForTheMachineScene();

        this.soundMan = SoundManager.instance;
        this.lobbyHolder = FindObjectOfType(typeof(LobbyHolder)) as LobbyHolder;
        this.machineHolder = FindObjectOfType(typeof(MachineHolder)) as MachineHolder;
        this.touchBehavior = FindObjectOfType(typeof(TouchBehavior)) as TouchBehavior;

        this.isStop = false;
        this.isTerrainExiting = false;
        // The slot handle and mix button begin at their idle sequences; InitAnimationSequences
        // repeats the same calls when the machine is reactivated.
        this.slotHandle.GetComponent<SlotHandleButton>().InitForMachineInit("empty", false);
        this.mixButton.GetComponent<MixButton>().InitForMachineInit("in");
        // The scale must be captured before any tween shrinks the button, because
        // DisableTheMixButton and InitAnimationSequences restore this value.
        this.mixButtonScale = this.mixButton.transform.localScale;
        doorColliderBool = true;
        InitHomeButton();
        // A placeholder only; LoadCreatureGAF overwrites it with the real prefab name before
        // anything reads it.
        currCreaturePrefabName = "Hello";
        
        // After the opening animation, set the current collider on and off
        this.itemSetsScript.EnableLeftColumnItemColliders(this._currSetIndex);
        this.itemSetsScript.EnableRightColumnItemColliders(this._currSetIndex);

        // For the magical combination review
        isFirstTimeChangeSetMagically = false;
        fullVersionUnlocked = false;

        changeSetCombinationCounterChecker = 0;

        //Mix counter.
        globalCombinationsCounterStr = PlayerPrefs.GetInt("combinationsCounter").ToString();
        // The global total was read from PlayerPrefs just above, where a missing key reads as 0.
        // The session count always starts at 0.
        currCombinationsCounterStr = "0";
        currCombinationsCounter = 0;
        GameManager.instance.SetMixGlobalCombinationsCounterValue(globalCombinationsCounterStr);
        GameManager.instance.SetMixCurrentCombinationsCounterValue(currCombinationsCounterStr);

        // The camera is looked up by name and placed at the zoomed-out size and height.
        // ZoomInTheCamera then animates it into the play view as the intro.
        machineCamera = GameObject.Find("Machine Camera").GetComponent<Camera>();
        machineCamera.orthographicSize = 4.656f;
        this.machineCamera.transform.position = new Vector3(this.machineCamera.transform.position.x, GameParameters.ZOOM_OUT_Y_VALUE, this.machineCamera.transform.position.z);
        this.ZoomInTheCamera();

        this.changeSetsHandle.SetActive(false);
        this.fullVersionAd.SetActive(false);
        this.fullVersionAdXButton.SetActive(false);
        this.facebookAd.SetActive(false);
        this.facebookAdXButton.SetActive(false);
        this.altTerrainHolder.SetActive(false);
        this.mixButton.SetActive(false);

        // For the case of every version besides the full version
        if (GameManager.instance.numOfSets == 1)
            this.changeSetsHandle = null;

        // Starting positions for init to start a new game
        if (this.normalTerrain != null)
            normalTerrainStartingPos = this.normalTerrain.transform.position;
		// These start positions let StopShakshekTaMehona undo the shake offset and let
		// ActivatingTheMachine return everything to its first layout.
		this.machineStartingPos = this.gameObject.transform.position;
		this._leftDoorStartingLocalPos = this.leftDoor.transform.localPosition;
		this._rightDoorStartingLocalPos = this.rightDoor.transform.localPosition;
        this.homeButtonStartingLocalPos = this.homeButton.transform.localPosition;
        if (this.normalTerrain != null)
            normalTerrainStartingScale = this.normalTerrain.transform.localScale;

        // A timer value of 0 means "not started" to Update, so the jump check stays idle until a
        // timeline sets the timer.
        timerForCreatureLeavingTheMachine = 0;
        thresholdTimeForIndividualCreatureToLeaveTheMachine = 0;
        doorStuckAnimeTimer = 0;

        // Dictionary section..............................................
        this.snailDict = new Dictionary<string, string>();
		// Each animal's creature prefabs are named in its own dictionary. Only the four
		// instruments listed under an animal can be mixed with it, so the two inserted items must
		// come from matching groups for the lookup to succeed.
		this.sheepDict = new Dictionary<string, string>();
		this.rabbitDict = new Dictionary<string, string>();
		this.elephantDict = new Dictionary<string, string>();
        this.beeDict = new Dictionary<string, string>();
        this.butterflyDict = new Dictionary<string, string>();
        this.octopusDict = new Dictionary<string, string>();
        this.whaleDict = new Dictionary<string, string>();

        // Values are seconds measured from StartCreatureTimerForLeavingTheMachine. In the normal
        // mix the timer starts at 4.5 s and the state only becomes WAITING_FOR_CREATURE_JUMP at
        // 6.1 s. DragSheepGuitar with 4 therefore jumps at about 8.5 s, while 0 or any value up to
        // 1.6 makes the creature jump on the first frame after 6.1 s.
        this.jumpDict = new Dictionary<string, float>();

		// Lookup example: animal "Sheep" with instrument "Guitar" gives "Prefabs/DragSheepGuitar".
		// A missing key at either level throws KeyNotFoundException inside LoadCreatureGAF.
		this.animalDict = new Dictionary<string, Dictionary<string, string>>();
        // A creature flagged with a different background must have its prefab name here, because
        // LoadDiffBackground indexes this dictionary without checking.
        this.terrainDict = new Dictionary<string, string>();

        //SHEEP
        this.sheepDict.Add("Guitar", "Prefabs/DragSheepGuitar");
        this.sheepDict.Add("Bulb", "Prefabs/DragSheepBulb");
        this.sheepDict.Add("Watermelon", "Prefabs/DragSheepWatermelon");
        this.sheepDict.Add("Umbrella", "Prefabs/DragSheepUmbrella");


        //SNAIL
        this.snailDict.Add("Bulb", "Prefabs/DragSnailBulb");
		this.snailDict.Add("Guitar", "Prefabs/DragSnailGuitar");
		this.snailDict.Add("Watermelon", "Prefabs/DragSnailWatermelon");
		this.snailDict.Add("Umbrella", "Prefabs/DragSnailUmbrella");

        //RABBIT
        this.rabbitDict.Add("Bulb", "Prefabs/DragRabbitBulb");
		this.rabbitDict.Add("Watermelon", "Prefabs/DragRabbitWatermelon");
		this.rabbitDict.Add("Guitar", "Prefabs/DragRabbitGuitar");
		this.rabbitDict.Add("Umbrella", "Prefabs/DragRabbitUmbrella");

        //ELEPHANT
        this.elephantDict.Add("Watermelon", "Prefabs/DragElephantWatermelon");
		this.elephantDict.Add("Guitar", "Prefabs/DragElephantGuitar");
		this.elephantDict.Add("Bulb", "Prefabs/DragElephantBulb");
		this.elephantDict.Add("Umbrella", "Prefabs/DragElephantUmbrella");

        //BEE
        this.beeDict.Add("Accordion", "Prefabs/DragBeeAccordion");
        this.beeDict.Add("Rocket", "Prefabs/DragBeeRocket");
        this.beeDict.Add("Icecream", "Prefabs/DragBeeIcecream");
        this.beeDict.Add("Rainbow", "Prefabs/DragBeeRainbow");

        //BUTTERFLY
        this.butterflyDict.Add("Accordion", "Prefabs/DragButterflyAccordion");
        this.butterflyDict.Add("Rocket", "Prefabs/DragButterflyRocket");
        this.butterflyDict.Add("Icecream", "Prefabs/DragButterflyIcecream");
        this.butterflyDict.Add("Rainbow", "Prefabs/DragButterflyRainbow");

        //OCTOPUS
        this.octopusDict.Add("Accordion", "Prefabs/DragOctopusAccordion");
        this.octopusDict.Add("Rocket", "Prefabs/DragOctopusRocket");
        this.octopusDict.Add("Icecream", "Prefabs/DragOctopusIcecream");
        this.octopusDict.Add("Rainbow", "Prefabs/DragOctopusRainbow");

        //WHALE
        this.whaleDict.Add("Accordion", "Prefabs/DragWhaleAccordion");
        this.whaleDict.Add("Rocket", "Prefabs/DragWhaleRocket");
        this.whaleDict.Add("Icecream", "Prefabs/DragWhaleIcecream");
        this.whaleDict.Add("Rainbow", "Prefabs/DragWhaleRainbow");

        //ANIMAL DICT
        this.animalDict.Add("Sheep", sheepDict);
		this.animalDict.Add("Snail", snailDict);
		this.animalDict.Add("Rabbit", rabbitDict);
		this.animalDict.Add("Elephant", elephantDict);
        this.animalDict.Add("Bee", beeDict);
        this.animalDict.Add("Butterfly", butterflyDict);
        this.animalDict.Add("Octopus", octopusDict);
        this.animalDict.Add("Whale", whaleDict);

        //JUMP DICTIONARY//JUMP TIMES
        this.jumpDict.Add("DragSheepBulb", 2);
        this.jumpDict.Add("DragSheepWatermelon", 3.5f);
        this.jumpDict.Add("DragSheepGuitar", 4);
        this.jumpDict.Add("DragSheepUmbrella", 0.25f);
        this.jumpDict.Add("DragRabbitBulb", 4);
        this.jumpDict.Add("DragRabbitWatermelon", 0);
        this.jumpDict.Add("DragRabbitGuitar", 2.8f);
        this.jumpDict.Add("DragRabbitUmbrella", 3.3f);
        this.jumpDict.Add("DragSnailBulb", 4.8f);
        this.jumpDict.Add("DragSnailWatermelon", 7);
        this.jumpDict.Add("DragSnailGuitar", 3);
        this.jumpDict.Add("DragSnailUmbrella", 2);
        this.jumpDict.Add("DragElephantBulb", 3.8f);
        this.jumpDict.Add("DragElephantWatermelon", 5);
        this.jumpDict.Add("DragElephantGuitar", 0);
        this.jumpDict.Add("DragElephantUmbrella", 3.8f);
        this.jumpDict.Add("DragBeeAccordion", 0);
        this.jumpDict.Add("DragBeeRocket", 2);
        this.jumpDict.Add("DragBeeIcecream", 2);
        this.jumpDict.Add("DragBeeRainbow", 2f);
        this.jumpDict.Add("DragButterflyAccordion", 2);
        this.jumpDict.Add("DragButterflyRocket", 2);
        this.jumpDict.Add("DragButterflyIcecream", 2);
        this.jumpDict.Add("DragButterflyRainbow", 2);
        this.jumpDict.Add("DragOctopusAccordion", 1);
        this.jumpDict.Add("DragOctopusRocket", 0);
        this.jumpDict.Add("DragOctopusIcecream", 2);
        this.jumpDict.Add("DragOctopusRainbow", 5);
        this.jumpDict.Add("DragWhaleAccordion", 5);
        this.jumpDict.Add("DragWhaleRocket", 0);
        this.jumpDict.Add("DragWhaleIcecream", 0);
        this.jumpDict.Add("DragWhaleRainbow", 2);

        //Terrain Dictionary//Bool Terrains
        this.terrainDict.Add("DragSheepBulb", "TerrainNight");
        this.terrainDict.Add("DragWhaleIcecream", "TerrainIcecream");
        this.terrainDict.Add("DragRabbitWatermelon", "TerrainBlue");
        this.terrainDict.Add("DragElephantUmbrella", "TerrainIcecream");
        this.terrainDict.Add("DragSnailGuitar", "TerrainNight");
        this.terrainDict.Add("DragSnailBulb", "TerrainNight");
        this.terrainDict.Add("DragButterflyRocket", "TerrainSpace");
        this.terrainDict.Add("DragOctopusRocket", "TerrainSpace");
        this.terrainDict.Add("DragWhaleRocket", "TerrainSpace");



        // The enter process - the first animations
        this.enteringFirstColProcess = new MachineProcesses();
        // Delays are offsets from the moment RunTheProcesses is called, not from the previous
        // step. The right column enters at 1.8 s, and the handle and the state change both fire at
        // 3 s.
        this.enteringFirstColProcess.AddAFunc(1.8f, this.EnterRightCollFirstTime);
        this.enteringFirstColProcess.AddAFunc(3f, this.EnterSwitchSetHandle);
        this.enteringFirstColProcess.AddAFunc(3f, this.ChangeToNextState);

        // Entering the first animal
        this.enteringFirstChoosingAnimal = new MachineProcesses();
        // A 0 delay runs synchronously inside RunTheProcesses, so the item starts entering before
        // the left column is scheduled.
        this.enteringFirstChoosingAnimal.AddAFunc(0f, this.RunTheSubProcEnterMachine);
        this.enteringFirstChoosingAnimal.AddAFunc(0.75f, this.EnterLeftCollFirstTime);
        this.enteringFirstChoosingAnimal.AddAFunc(1.85f, this.ChangeToNextState);

        // Entering the first instrument
        this.enteringFirstChoosingInstrument = new MachineProcesses();
        this.enteringFirstChoosingInstrument.AddAFunc(0f, this.RunTheSubProcEnterMachine);
        this.enteringFirstChoosingInstrument.AddAFunc(1.75f, this.EnterHomeButton);
        this.enteringFirstChoosingInstrument.AddAFunc(1.75f, this.ActivateTheMixButtonAccordingly);
        this.enteringFirstChoosingInstrument.AddAFunc(1.85f, this.ChangeToNextState);

        // Mixing the creature process
        this.mixingProcess = new MachineProcesses();
        // The mix timeline runs as follows. It shakes and loads the creature at 0 s, prepares the
        // terrain at 2 s, stops the shake, hides the items and shows the creature at 3 s, opens
        // the doors and starts the jump timer at 4.5 s, and applies WAITING_FOR_CREATURE_JUMP at
        // 6.1 s.
        this.mixingProcess.AddAFunc(0f, this.ShakshekTaMehona);
        this.mixingProcess.AddAFunc(0f, this.ShakshekTaItems);
        this.mixingProcess.AddAFunc(0f, this.MixButtonMixingMode);
        // The creature must be loaded before the 2 s and 3 s steps, since LoadDiffBackground,
        // ActivateCreatureGAF and ChangeTheBackground all read currCreature.
        this.mixingProcess.AddAFunc(0f, this.LoadCreatureGAF);

        this.mixingProcess.AddAFunc(2f, this.LoadDiffBackground);
        this.mixingProcess.AddAFunc(3f, this.ZoomOutTheCamera);
        this.mixingProcess.AddAFunc(3f, this.StopShakshekTaMehona);
        this.mixingProcess.AddAFunc(3f, this.StopShakshekTaItems);
        this.mixingProcess.AddAFunc(3f, this.DisappearTheItems);
        // The creature was instantiated inactive, so it only appears when the items disappear in
        // this same 3 s group.
        this.mixingProcess.AddAFunc(3f, this.ActivateCreatureGAF);
        this.mixingProcess.AddAFunc(3f, this.ChangeTheBackground);
        this.mixingProcess.AddAFunc(3.1f, this.DisableTheMixButtonAnimation);
        // The timer starts 1.6 s before the state allows jumping, so short thresholds in jumpDict
        // are absorbed by this gap.
        this.mixingProcess.AddAFunc(4.5f, this.StartCreatureTimerForLeavingTheMachine);
        this.mixingProcess.AddAFunc(4.5f, this.OpenTheDoors);
        this.mixingProcess.AddAFunc(4.5f, this.StopInnerGearsRotation);
        this.mixingProcess.AddAFunc(6.1f, this.ChangeToNextState);
		
		// Making creature jump process
 		this.jumpTheCreatureProcess = new MachineProcesses();
		// The creature leaves while the music drops to half volume. The slot handle appears at 2
		// s, and CREATURE_PLAY_MODE follows at 2.1 s, which lets ReturnTheCreature be accepted.
		this.jumpTheCreatureProcess.AddAFunc(0f, this.AnimateTheCreatureOut);
		this.jumpTheCreatureProcess.AddAFunc(0f, this.SetMachineMusicVolumeLow);
		this.jumpTheCreatureProcess.AddAFunc(2f, this.ExposeSlotHandle);
		this.jumpTheCreatureProcess.AddAFunc(2.1f, this.ChangeToNextState);

		// Return creature process
		this.returnTheCreatureProcess = new MachineProcesses();
		// Bringing the creature back starts with the slot handle, the home button leaving and the
		// music returning to full volume. The creature is pulled in and the camera zooms at 0.5 s.
		this.returnTheCreatureProcess.AddAFunc(0f, this.PlaySlotHandle);
        this.returnTheCreatureProcess.AddAFunc(0f, this.ExitHomeButton);
        this.returnTheCreatureProcess.AddAFunc(0f, this.SetMachineMusicVolumeHigh);
        this.returnTheCreatureProcess.AddAFunc(0.5f, this.AnimateTheCreatureIn);
        this.returnTheCreatureProcess.AddAFunc(0.5f, this.ZoomInTheCamera);
        this.returnTheCreatureProcess.AddAFunc(0.5f, this.ChangeTheBackground);
        this.returnTheCreatureProcess.AddAFunc(1f, this.EnterColNormalMode);
        this.returnTheCreatureProcess.AddAFunc(1.5f, this.CloseTheDoors);
        this.returnTheCreatureProcess.AddAFunc(1.5f, this.DisappearTheSlotHandle);
        this.returnTheCreatureProcess.AddAFunc(1.5f, this.StartInnerGearsRotation);
        // The spin lasts 2 s, from 2.3 s to 4.3 s, before the creature is destroyed and the items
        // are sent back.
        this.returnTheCreatureProcess.AddAFunc(2.3f, this.SpinTheCreature);
        this.returnTheCreatureProcess.AddAFunc(2.3f, this.ShakshekTaMehona);
        this.returnTheCreatureProcess.AddAFunc(2.3f, this.ShakshekTaSets);
        this.returnTheCreatureProcess.AddAFunc(4.3f, this.StopShakshekTaMehona);
        this.returnTheCreatureProcess.AddAFunc(4.3f, this.StopShakshekTaSets);
        this.returnTheCreatureProcess.AddAFunc(4.3f, this.DestroyTheCreature);
        this.returnTheCreatureProcess.AddAFunc(4.3f, this.ReturnItemsToPlace);
        this.returnTheCreatureProcess.AddAFunc(5.3f, this.EnterSwitchSetHandle);
        // ReturnItemsToPlace tweens the items for 1 s from 4.3 s, so resetting their layers and
        // clearing the current pair waits until 5.3 s.
        this.returnTheCreatureProcess.AddAFunc(5.3f, this.SetItemsLayerAfterReturningToPlace);
        this.returnTheCreatureProcess.AddAFunc(5.3f, this.SetDoorCollider);
        // This timeline ends in EnterChangeSetProc instead of ChangeToNextState, so it can swap
        // sets first. Either path still finishes with ChangeToNextState and NORMAL_CHOOSING.
        this.returnTheCreatureProcess.AddAFunc(5.4f, this.EnterChangeSetProc);

        // Normal choosing
        this.normalChoosing = new MachineProcesses();
        // The second item of a normal choosing enters, then the mix and home buttons appear at
        // 1.75 s, and WAITING_FOR_MIX is applied at 1.85 s.
        this.normalChoosing.AddAFunc(0f, this.RunTheSubProcEnterMachine);
        this.normalChoosing.AddAFunc(1.75f, this.ActivateTheMixButtonAccordingly);
        this.normalChoosing.AddAFunc(1.75f, this.EnterHomeButton);
        this.normalChoosing.AddAFunc(1.85f, this.ChangeToNextState);

        // Change set first time
        this.changeSetFirstTimeProcess = new MachineProcesses();
        // Only the right column is swapped here, and the machine returns to FIRST_CHOOSING after
        // 1.1 s.
        this.changeSetFirstTimeProcess.AddAFunc(0f, this.ChangeRightSet);
        this.changeSetFirstTimeProcess.AddAFunc(1.1f, this.ChangeToNextState);

        // Change set normal mode
        this.changeSetNormal = new MachineProcesses();
        // ChangeLeftSet must follow ChangeRightSet, because it works out the previous left set
        // from the index that ChangeRightSet has just toggled.
        this.changeSetNormal.AddAFunc(0f, this.ChangeRightSet);
        this.changeSetNormal.AddAFunc(0f, this.ChangeLeftSet);
        this.changeSetNormal.AddAFunc(1f, this.InitWiggleAnimation);
        this.changeSetNormal.AddAFunc(1.1f, this.ChangeToNextState);

        // Locked item mixing process
        this.lockedItemMixingProcess = new MachineProcesses();
        // A mix with a purchase-locked item keeps the creature inside. The banners become
        // untouchable, the camera zooms in on the creature, and the doors play their stuck
        // animation instead of opening.
        this.lockedItemMixingProcess.AddAFunc(0f, this.SetBannersUntouchable);
        this.lockedItemMixingProcess.AddAFunc(0f, this.ShakshekTaMehona);
        this.lockedItemMixingProcess.AddAFunc(0f, this.ShakshekTaItems);
        this.lockedItemMixingProcess.AddAFunc(0f, this.MixButtonMixingMode);
        this.lockedItemMixingProcess.AddAFunc(0f, this.LoadCreatureGAF);

        // At 1 s the creature is moved to its locked position and made kinematic; LoadCreatureGAF
        // was dispatched at 0 s.
        this.lockedItemMixingProcess.AddAFunc(1f, this.ChangeCreatureLayerAndPosForInAppProcess);
        this.lockedItemMixingProcess.AddAFunc(2f, this.LoadDiffBackground);
        this.lockedItemMixingProcess.AddAFunc(3f, this.StopShakshekTaMehona);
        this.lockedItemMixingProcess.AddAFunc(3f, this.StopShakshekTaItems);
        this.lockedItemMixingProcess.AddAFunc(3f, this.MixButtonNormalMode);
        this.lockedItemMixingProcess.AddAFunc(3f, this.DisappearTheItems);
        this.lockedItemMixingProcess.AddAFunc(3f, this.ActivateCreatureGAF);
        this.lockedItemMixingProcess.AddAFunc(3f, this.ZoomInTheCameraForInApp);
        // The stuck-door animation first plays here; after the state becomes INAPP_CREATURE_LOCKED
        // at 4.1 s, Update replays it every 3 seconds.
        this.lockedItemMixingProcess.AddAFunc(3f, this.DoorsStuckAnimation);
        // The creature is marked locked at 3.5 s together with the close button of the banner, so
        // both appear once the zoom is under way.
        this.lockedItemMixingProcess.AddAFunc(3.5f, this.SetIsCreatureLocked);
        this.lockedItemMixingProcess.AddAFunc(3.5f, this.PopFullVersionXButton);
        this.lockedItemMixingProcess.AddAFunc(4f, this.DisableTheMixButtonAnimation);
        this.lockedItemMixingProcess.AddAFunc(4f, this.StopInnerGearsRotation);
        this.lockedItemMixingProcess.AddAFunc(4.1f, this.ChangeToNextState);

        // Locked item breaking process
        this.lockedItemBreakingProcess = new MachineProcesses();
        // Closing the banner destroys the locked creature without letting it out. It spins from
        // 2.3 s, is destroyed with the items returned at 5.3 s, and ReturnTheCreatureFromFullVerAd
        // applies NORMAL_CHOOSING at 6.4 s.
        this.lockedItemBreakingProcess.AddAFunc(0f, this.DisappearFullVersionAd);
        this.lockedItemBreakingProcess.AddAFunc(0f, this.ExitHomeButton);
        this.lockedItemBreakingProcess.AddAFunc(0.5f, this.ZoomInTheCamera);
        this.lockedItemBreakingProcess.AddAFunc(2.3f, this.StartInnerGearsRotation);
        this.lockedItemBreakingProcess.AddAFunc(2.3f, this.SpinTheCreature);
        this.lockedItemBreakingProcess.AddAFunc(2.3f, this.ShakshekTaMehona);
        this.lockedItemBreakingProcess.AddAFunc(5.3f, this.StopShakshekTaMehona);
        // No door or slot-handle steps appear here, because the doors never opened during a locked
        // mix.
        this.lockedItemBreakingProcess.AddAFunc(5.3f, this.DestroyTheCreature);
        this.lockedItemBreakingProcess.AddAFunc(5.3f, this.ReturnItemsToPlace);
        this.lockedItemBreakingProcess.AddAFunc(5.3f, this.EnterColNormalMode);
        this.lockedItemBreakingProcess.AddAFunc(6.3f, this.EnterSwitchSetHandle);
        this.lockedItemBreakingProcess.AddAFunc(6.3f, this.SetItemsLayerAfterReturningToPlace);
        this.lockedItemBreakingProcess.AddAFunc(6.3f, this.SetDoorCollider);
        this.lockedItemBreakingProcess.AddAFunc(6.4f, this.ChangeToNextState);

        // InApp creature out process
        this.inAppCreatureOutProcess = new MachineProcesses();
        // After a purchase or share the creature is released. Physics is turned back on, the jump
        // timer starts at 0 s with the doors opening, and WAITING_FOR_CREATURE_JUMP is applied at
        // 2.5 s. The threshold from jumpDict still counts from 0 s.
        this.inAppCreatureOutProcess.AddAFunc(0f, this.ChangeCreatureLayerAndKinematicForInAppSuccessAndGAFSequence);
        this.inAppCreatureOutProcess.AddAFunc(0f, this.StartCreatureTimerForLeavingTheMachine);
        this.inAppCreatureOutProcess.AddAFunc(0f, this.ZoomOutTheCamera);
        this.inAppCreatureOutProcess.AddAFunc(0f, this.OpenTheDoors);
        this.inAppCreatureOutProcess.AddAFunc(0f, this.ChangeTheBackground);
        this.inAppCreatureOutProcess.AddAFunc(2.5f, this.ChangeToNextState);

        // Facebook item mixing process
       this.facebookItemMixingProcess = new MachineProcesses();
        // This is the same timeline as the locked mix, except that the share banner's close button
        // pops at 3.5 s.
        this.facebookItemMixingProcess.AddAFunc(0f, this.SetBannersUntouchable);
        this.facebookItemMixingProcess.AddAFunc(0f, this.ShakshekTaMehona);
        this.facebookItemMixingProcess.AddAFunc(0f, this.ShakshekTaItems);
        this.facebookItemMixingProcess.AddAFunc(0f, this.MixButtonMixingMode);
        this.facebookItemMixingProcess.AddAFunc(0f, this.LoadCreatureGAF);

        this.facebookItemMixingProcess.AddAFunc(1f, this.ChangeCreatureLayerAndPosForInAppProcess);
        this.facebookItemMixingProcess.AddAFunc(2f, this.LoadDiffBackground);
        this.facebookItemMixingProcess.AddAFunc(3f, this.StopShakshekTaMehona);
        this.facebookItemMixingProcess.AddAFunc(3f, this.StopShakshekTaItems);
        this.facebookItemMixingProcess.AddAFunc(3f, this.MixButtonNormalMode);
        this.facebookItemMixingProcess.AddAFunc(3f, this.DisappearTheItems);
        this.facebookItemMixingProcess.AddAFunc(3f, this.ActivateCreatureGAF);
        this.facebookItemMixingProcess.AddAFunc(3f, this.ZoomInTheCameraForInApp);
        this.facebookItemMixingProcess.AddAFunc(3f, this.DoorsStuckAnimation);
        this.facebookItemMixingProcess.AddAFunc(3.5f, this.SetIsCreatureLocked);
        this.facebookItemMixingProcess.AddAFunc(3.5f, this.PopFacebookXButton);
        this.facebookItemMixingProcess.AddAFunc(4f, this.DisableTheMixButtonAnimation);
        this.facebookItemMixingProcess.AddAFunc(4f, this.StopInnerGearsRotation);
        this.facebookItemMixingProcess.AddAFunc(4.1f, this.ChangeToNextState);

        // Facebook item breaking process
        this.facebookItemBreakingProcess = new MachineProcesses();
        this.facebookItemBreakingProcess.AddAFunc(0f, this.DisappearFacebookAd);
        this.facebookItemBreakingProcess.AddAFunc(0f, this.ExitHomeButton);
        this.facebookItemBreakingProcess.AddAFunc(0.5f, this.ZoomInTheCamera);
        this.facebookItemBreakingProcess.AddAFunc(2.3f, this.StartInnerGearsRotation);
        this.facebookItemBreakingProcess.AddAFunc(2.3f, this.SpinTheCreature);
        this.facebookItemBreakingProcess.AddAFunc(2.3f, this.ShakshekTaMehona);
        this.facebookItemBreakingProcess.AddAFunc(5.3f, this.StopShakshekTaMehona);
        this.facebookItemBreakingProcess.AddAFunc(5.3f, this.DestroyTheCreature);
        this.facebookItemBreakingProcess.AddAFunc(5.3f, this.ReturnItemsToPlace);
        this.facebookItemBreakingProcess.AddAFunc(5.3f, this.EnterColNormalMode);
        this.facebookItemBreakingProcess.AddAFunc(6.3f, this.EnterSwitchSetHandle);
        this.facebookItemBreakingProcess.AddAFunc(6.3f, this.SetItemsLayerAfterReturningToPlace);
        this.facebookItemBreakingProcess.AddAFunc(6.3f, this.SetDoorCollider);
        this.facebookItemBreakingProcess.AddAFunc(6.4f, this.ChangeToNextState);

        // Facebook creature out process
        this.facebookCreatureOutProcess = new MachineProcesses();
        this.facebookCreatureOutProcess.AddAFunc(0f, this.ChangeCreatureLayerAndKinematicForInAppSuccessAndGAFSequence);
        this.facebookCreatureOutProcess.AddAFunc(0f, this.StartCreatureTimerForLeavingTheMachine);
        this.facebookCreatureOutProcess.AddAFunc(0f, this.ZoomOutTheCamera);
        this.facebookCreatureOutProcess.AddAFunc(0f, this.OpenTheDoors);
        this.facebookCreatureOutProcess.AddAFunc(0f, this.ChangeTheBackground);
        this.facebookCreatureOutProcess.AddAFunc(2.5f, this.ChangeToNextState);

        // Item enters the machine
        this.ItemEntersTheMachine = new MachineProcesses();
        // All four steps run at once when an item is chosen. The item moves into the machine, and
        // the door, set handle and same-column colliders are switched for the new state.
        this.ItemEntersTheMachine.AddAFunc(0f, this.EnterTheCurrObjToTheMachine);
        this.ItemEntersTheMachine.AddAFunc(0f, this.SetDoorCollider);
        this.ItemEntersTheMachine.AddAFunc(0f, this.SetChangeSetCollider);
        this.ItemEntersTheMachine.AddAFunc(0f, this.SetColumnItemsCollider);

        // Left item entry
        this.LeftItemEntersTheMachineNormalMode = new MachineProcesses();
        // An instrument from the left column plays the insertion sound, moves to the front layer,
        // and sees its column and the set handle leave. Its elastic tween is stopped at 1.2 s.
        this.LeftItemEntersTheMachineNormalMode.AddAFunc(0.1f, this.PlayItemInsertionSound);
        this.LeftItemEntersTheMachineNormalMode.AddAFunc(0.25f, this.ChangeInstrumentObjSortingLayer);
        this.LeftItemEntersTheMachineNormalMode.AddAFunc(0.75f, this.ExitLeftCollFirstTime);
        this.LeftItemEntersTheMachineNormalMode.AddAFunc(1f, this.ExitSwitchSetHandleAccordingly);
        this.LeftItemEntersTheMachineNormalMode.AddAFunc(1.2f, this.StopInstrumentObjTweening);

        // Right item entry
        this.RightItemEntersTheMachineNormalMode = new MachineProcesses();
        this.RightItemEntersTheMachineNormalMode.AddAFunc(0.1f, this.PlayItemInsertionSound);
        this.RightItemEntersTheMachineNormalMode.AddAFunc(0.25f, this.ChangeAnimalObjSortingLayer);
        this.RightItemEntersTheMachineNormalMode.AddAFunc(0.75f, this.ExitRightCollFirstTime);
        this.RightItemEntersTheMachineNormalMode.AddAFunc(1f, this.ExitSwitchSetHandleAccordingly);
        this.RightItemEntersTheMachineNormalMode.AddAFunc(1.2f, this.StopAnimalObjTweening);

        // Locked item choosing sub process
        this.LockedItemChosenSubProcess = new MachineProcesses();
        // Choosing a locked item makes its lock blink, pops the full-version banner at 0.5 s, and
        // returns the lock to its normal loop at 1 s.
        this.LockedItemChosenSubProcess.AddAFunc(0f, this.LockedGAFBlinkFaster);
        this.LockedItemChosenSubProcess.AddAFunc(0.5f, this.PopFullVersionAd);
        this.LockedItemChosenSubProcess.AddAFunc(1f, this.LockedGAFBlinkNormal);

        // Facebook item choosing sub process
        this.FacebookItemChosenSubProcess = new MachineProcesses();
        this.FacebookItemChosenSubProcess.AddAFunc(0f, this.FacebookGAFBlinkFaster);
        this.FacebookItemChosenSubProcess.AddAFunc(0.5f, this.PopFacebookAd);
        this.FacebookItemChosenSubProcess.AddAFunc(1f, this.FacebookGAFBlinkNormal);

        // IAP process
        this.IAPProcess = new MachineProcesses();
        // Both the purchase and the share start with the same parental question; isFacebookAd
        // decides what follows a correct answer.
        this.IAPProcess.AddAFunc(0f, this.ShowParentalQuestion);

        // Facebook process
        this.FacebookProcess = new MachineProcesses();
        this.FacebookProcess.AddAFunc(0f, this.ShowParentalQuestion);

        if (GameManager.instance.isHD)  // IMPORTANT: HD Version only!
        {
            // In the HD build both kinds of lock are removed up front and the set handle behaves
            // as fully unlocked.
            itemSetsScript.DisableTheLockForInApp();
            itemSetsScript.DisableFacebookLock();
            fullVersionUnlocked = true;
        }
        else
        {
            // Other builds choose the locked items first and then open any locks already paid for
            // or shared, so the order matters: CheckForPurchases and CheckForFacebookShare act on
            // the locks InitLottery set.
            InitLottery();
            Debug.Log("CHECKING FOR PURCHASESSSSSTART");
            CheckForPurchases();    //IMPORTANT: NORMAL VERSION ONLY!
            CheckForFacebookShare();     //IMPORTANT: NORMAL VERSION ONLY!
        }

        // Call the entering of the right column first time, setting to normal depth
        this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
        this._nextMachineState = MachineStates.FIRST_CHOOSING;
        // The first timeline brings in the right column and the handle, then applies
        // FIRST_CHOOSING at 3 s.
        this.RunTheProcesses(this.enteringFirstColProcess);
    }

	/// <summary>
	/// Runs two timed checks each frame: the creature's automatic jump and the repeated stuck-door
	/// animation while a creature is locked.
	/// </summary>
	void Update ()
    {
		// Calculation for the timer of which it determines when the creature can jump from the machine.
		if(this._currMachineState == MachineStates.WAITING_FOR_CREATURE_JUMP)
		{
			// The timer must be nonzero so the check ignores a timer that has not started.
			// StartJumpFromMachineSeq resets it to 0, so the jump fires only once per creature.
			if(Time.time - timerForCreatureLeavingTheMachine > thresholdTimeForIndividualCreatureToLeaveTheMachine && timerForCreatureLeavingTheMachine != 0)
				this.StartJumpFromMachineSeq();
		}

        // DoorsStuckAnimation resets doorStuckAnimeTimer, so this condition becomes true again 3
        // seconds after each play.
        if(this._currMachineState == MachineStates.INAPP_CREATURE_LOCKED || this._currMachineState == MachineStates.FACEBOOK_CREATURE_LOCKED)
        {
            if (Time.time - doorStuckAnimeTimer > 3f)
                DoorsStuckAnimation();
        }
	}

	/// <summary>
	/// Walks a timeline until GetNextFunc returns a key of -1. A 0-delay action runs immediately,
	/// and any other action becomes a coroutine that waits its delay from this call. Steps at 1.8,
	/// 3 and 3 therefore fire 1.8 s and 3 s after the call. isStop only stops new steps from being
	/// scheduled; coroutines already started keep waiting until StopAllCoroutines cancels them.
	/// </summary>
	private void RunTheProcesses(MachineProcesses proc)
    {
        for (KeyValuePair<float, Action> funcPair = proc.GetNextFunc();
            funcPair.Key != -1 && !this.isStop; funcPair = proc.GetNextFunc())
        {
            if (funcPair.Key != 0)
                this.StartCoroutine(this.TimeDelayFunction(funcPair.Key, funcPair.Value));
            else
                funcPair.Value();
        }
    }

    /// <summary>
    /// The coroutine runs on this MonoBehaviour, so ReturnToLobby's StopAllCoroutines cancels every
    /// delayed step still waiting.
    /// </summary>
    private IEnumerator TimeDelayFunction(float waitTime, Action func)
    {
        yield return new WaitForSeconds(waitTime);
        func();
    }

    /// <summary>
    /// Brings the current set's right column in during the opening timeline.
    /// </summary>
    private void EnterRightCollFirstTime()
    {
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, true, 1);
        this.isRightColumnForTutorial = true;
    }

    /// <summary>
    /// The home button only fades in when both items are inside, which is when the next state is
    /// WAITING_FOR_MIX. iTween calls HomeButtonAlpha on each update and SetHomeButton(true) at the
    /// end by name through SendMessage, so renaming either method silently stops the fade or the
    /// enable.
    /// </summary>
    private void EnterHomeButton()
    {
        //Activate the ability to use the home button
        if (this._nextMachineState == MachineStates.WAITING_FOR_MIX)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "HomeButtonAlpha",
                                                                            "oncomplete", "SetHomeButton", "oncompleteparams", true));
        }
    }

    /// <summary>
    /// The button is disabled before its fade from 1 to 0 begins, so it cannot be pressed while
    /// disappearing.
    /// </summary>
    private void ExitHomeButton()
    {
        SetHomeButton(false);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "HomeButtonAlpha"));
    }

    /// <summary>
    /// Picks the handle's entry animation from the set index and the mix counter. When unlocked,
    /// set 0 plays "enter set 2" and set 1 plays "enter set 1". When locked, the 10th mix on set 0
    /// before any automatic switch, or the 5th after one, plays "enter set 1", matching the switch
    /// that EnterChangeSetProc performs 0.1 s later.
    /// </summary>
    private void EnterSwitchSetHandle()
    {
        if (this.changeSetsHandle == null)
            return;
        this.changeSetsHandle.SetActive(true);

        SwitchSetHandleButton switchSetScript = this.changeSetsHandle.GetComponent<SwitchSetHandleButton>();
        switchSetScript.SetSwitchHandleExiting(false);

        // Distinguishing the sets for full vs simple versions
        if (fullVersionUnlocked)
        {
            if (this._currSetIndex == 0)
                switchSetScript.PlayForMachine("enter set 2");
            else if (this._currSetIndex == 1)
                switchSetScript.PlayForMachine("enter set 1");
        }
        else
        {
            // Distinguishing the two optoins of change set during magical check
            if (this.changeSetCombinationCounterChecker == 10 && !this.isFirstTimeChangeSetMagically && this._currSetIndex == 0)
            {
                switchSetScript.PlayForMachine("enter set 1");
            }
            else if (this.changeSetCombinationCounterChecker == 5 && this.isFirstTimeChangeSetMagically && this._currSetIndex == 0)
            {
                switchSetScript.PlayForMachine("enter set 1");
            }
            else if (this._currSetIndex == 0)
            {
                switchSetScript.PlayForMachine("enter set 2");
            }
            else if (this._currSetIndex == 1)
            {
                switchSetScript.PlayForMachine("enter set 1");
            }
        }
    }

    /// <summary>
    /// The final step of most timelines. It reopens input by moving to the staged state and prints
    /// the new state to the console.
    /// </summary>
    private void ChangeToNextState()
    {
        this._currMachineState = this._nextMachineState;
        print(_currMachineState);
    }

    /// <summary>
    /// Runs as the last step of the return timeline and uses the same counter tests as
    /// EnterSwitchSetHandle. After the automatic switch at 10 mixes, the counter keeps growing past
    /// 5. The second branch therefore only matches once a manual set change resets the counter and
    /// five mixes follow on set 0.
    /// </summary>
    private void EnterChangeSetProc()
    {
        // With one set (no handle) there is no set to change to.
        if (fullVersionUnlocked || this.changeSetsHandle == null)
        {
            this.ChangeToNextState();
            return;
        }

        if (this.changeSetCombinationCounterChecker == 10 && !this.isFirstTimeChangeSetMagically && this._currSetIndex == 0)
        {
            this.RunTheProcesses(this.changeSetNormal);
            this.isFirstTimeChangeSetMagically = true;
        }
        else if (this.changeSetCombinationCounterChecker == 5 && this.isFirstTimeChangeSetMagically && this._currSetIndex == 0)
        {
            this.RunTheProcesses(this.changeSetNormal);
        }
        else
        {
            this.ChangeToNextState();
        }
    }

    /// <summary>
    /// Brings in the left column of the current set after the first animal, and records that the
    /// left column entered last.
    /// </summary>
    private void EnterLeftCollFirstTime()
    {
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, false, 1);
        this.isRightColumnForTutorial = false;
    }

    /// <summary>
    /// Both exit methods remove one column of the current set after its item has been inserted.
    /// </summary>
    private void ExitRightCollFirstTime()
    {
        this.itemSetsScript.ExitColumnSets(this._currSetIndex, true, 1);
    }

    private void ExitLeftCollFirstTime()
    {
        this.itemSetsScript.ExitColumnSets(this._currSetIndex, false, 1);
    }

    /// <summary>
    /// Both columns of the current set come back together after a creature has been destroyed.
    /// </summary>
    private void EnterColNormalMode()
    {
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, true, 1);
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, false, 1);
    }

    /// <summary>
    /// The exit animation is named after the other set, in the same way as the entry animations in
    /// EnterSwitchSetHandle.
    /// </summary>
    private void ExitSwitchSetHandleAccordingly()
    {
        if (this.changeSetsHandle == null)
            return;
        SwitchSetHandleButton switchSetScript = this.changeSetsHandle.GetComponent<SwitchSetHandleButton>();
        switchSetScript.SetSwitchHandleExiting(true);
        if (this._currSetIndex == 0)
            switchSetScript.PlayForMachine("out set 2");
        else if (this._currSetIndex == 1)
            switchSetScript.PlayForMachine("out set 1");
    }

    /// <summary>
    /// Does nothing when the machine has only one set, since Start sets the handle to null in that
    /// case.
    /// </summary>
    private void DeactivatedSwitchSetHandle()
    {
        if (this.changeSetsHandle == null)
            return;
        this.changeSetsHandle.SetActive(false);
    }

	/// <summary>
	/// Moves the chosen item to backDoor plus its offset from GameParameters, keyed by the item's
	/// GameObject name, with an elastic tween. It also starts that column's insertion sub-timeline.
	/// A locked item pops the full-version banner. A share-locked item pops the share banner only
	/// when the item in the other column is not purchase-locked, so the purchase banner takes
	/// precedence.
	/// </summary>
	private void EnterTheCurrObjToTheMachine()
    {
        if (this.currObj.isAnimal)
        {
            this.RunTheProcesses(this.RightItemEntersTheMachineNormalMode);
            iTween.MoveTo(this.currObj.GetActiveItem(), iTween.Hash("x", this.backDoor.transform.position.x + GameParameters.GetGameParameters().GetItem(currObj.GetActiveItem().name).xPosInMachine,
                "y", this.backDoor.transform.position.y + GameParameters.GetGameParameters().GetItem(currObj.GetActiveItem().name).yPosInMachine, "time", GameParameters.TIME_FOR_INSERT_THE_ITEM_TO_THE_MACHINE, "easeType", "easeOutElastic"));
        }
        if (!this.currObj.isAnimal)
        {
            this.RunTheProcesses(this.LeftItemEntersTheMachineNormalMode);
            iTween.MoveTo(this.currObj.GetActiveItem(), iTween.Hash("x", this.backDoor.transform.position.x + GameParameters.GetGameParameters().GetItem(currObj.GetActiveItem().name).xPosInMachine,
                "y", this.backDoor.transform.position.y + GameParameters.GetGameParameters().GetItem(currObj.GetActiveItem().name).yPosInMachine, "time", GameParameters.TIME_FOR_INSERT_THE_ITEM_TO_THE_MACHINE, "easeType", "easeOutElastic"));
        }

        // currLockedItem is set after the sub-timeline starts, since the timeline only reads
        // currAnimalObj and currInstrumentObj.
        if (currObj.isLock)
        {
            RunTheProcesses(LockedItemChosenSubProcess);
            currLockedItem = currObj;
        }
        if (currObj.isFacebook)
        {
            if (currObj.isAnimal)
            {
                // With no instrument yet, or an unlocked one, the share banner is shown and the
                // item's collider is disabled so it cannot be chosen again.
                if (currInstrumentObj == null || currInstrumentObj.isLock == false)
                {
                    RunTheProcesses(FacebookItemChosenSubProcess);
                    itemSetsScript.DisableActiveItemCollider();
                    currFacebookItem = currObj;
                }
            }
            else if (!currObj.isAnimal)
            {
                if (currAnimalObj == null || currAnimalObj.isLock == false)
                {
                    RunTheProcesses(FacebookItemChosenSubProcess);
                    itemSetsScript.DisableActiveItemCollider();
                    currFacebookItem = currObj;
                }
            }
        }
    }

    /// <summary>
    /// Called 0.1 s into each column's insertion timeline, while the elastic tween is still
    /// running.
    /// </summary>
    private void PlayItemInsertionSound()
    {
        soundMan.PlaySound(SoundManager.AudioClipsNames.activeItemInsertionToMachineSound, 1);
    }

	/// <summary>
	/// Raising the sprite layer value to 11 draws the inserted item at the front layer. reload
	/// follows every settings change in this class so the clip picks up the new value.
	/// </summary>
	private void ChangeAnimalObjSortingLayer()
	{
		GAFBakedMovieClip temp = currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
		temp.settings.spriteLayerValue = 11;
		temp.reload();
	}
	
	/// <summary>
	/// The instrument version of the same layer change, run from the left insertion timeline at
	/// 0.25 s.
	/// </summary>
	private void ChangeInstrumentObjSortingLayer()
	{
		GAFBakedMovieClip temp = currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
		temp.settings.spriteLayerValue = 11;
		temp.reload();
	}

	/// <summary>
	/// Stopping the tween at 1.2 s ends the elastic movement where it stands, so later shake tweens
	/// start from that position.
	/// </summary>
	private void StopAnimalObjTweening()
    {
		iTween.Stop(currAnimalObj.GetActiveItem());
	}
	
	private void StopInstrumentObjTweening()
    {
		iTween.Stop(currInstrumentObj.GetActiveItem());
	}

	/// <summary>
	/// Lets a timeline start the insertion sub-timeline as one of its steps.
	/// </summary>
	private void RunTheSubProcEnterMachine()
    {
		this.RunTheProcesses(this.ItemEntersTheMachine);
	}

	/// <summary>
	/// Shakes the machine with a ping-pong tween of 0.18 to the left every 0.01 s, and the terrain
	/// with 0.5 to the right every 0.03 s after widening its scale. Both tweens share the name
	/// "ShakeAnime", so one StopByName ends them together.
	/// </summary>
	private void ShakshekTaMehona()
    {
		iTween.MoveTo(this.gameObject, iTween.Hash("x", this.transform.position.x - .18, "time", .01,
			"loopType", "pingPong", "easeType", "linear", "name", "ShakeAnime"));
        if (this.normalTerrain != null)
        {
            this.normalTerrain.transform.localScale = new Vector3(GameManager.instance.GetNormalTerrainShakeScale(), 1, 1);
            iTween.MoveTo(this.normalTerrain, iTween.Hash("x", this.normalTerrain.transform.position.x + .5f, "time", .03,
                "loopType", "pingPong", "easeType", "linear", "name", "ShakeAnime"));
        }
        this.zigzag.GetComponent<GAFButton>().isPlayingAnimation = true;
		this.gear.GetComponent<GearButton>().gearIsRotating = true;
	}
	
	/// <summary>
	/// Both items shake under the separate name "ShakeAnimeItems" and switch to their blur
	/// sequence, so the items can be stopped apart from the machine.
	/// </summary>
	private void ShakshekTaItems()
    {
		iTween.MoveTo(currAnimalObj.GetActiveItem(), iTween.Hash("x", currAnimalObj.GetActiveItem().transform.position.x - .5, "time", .01,
			"loopType", "pingPong", "easeType", "linear", "name", "ShakeAnimeItems"));
			
		iTween.MoveTo(currInstrumentObj.GetActiveItem(), iTween.Hash("x", currInstrumentObj.GetActiveItem().transform.position.x - .5, "time", .01,
			"loopType", "pingPong", "easeType", "linear", "name", "ShakeAnimeItems"));
		
		currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("blur", true);
		currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("blur", true);
        soundMan.PlaySound(SoundManager.AudioClipsNames.mixingTheItemsSound, 1);
    }

	/// <summary>
	/// The sets shake only in the two phone scenes; the name check must match the scene names
	/// exactly.
	/// </summary>
	private void ShakshekTaSets()
    {
        if (Application.loadedLevelName == "Machine_iPhone4" || Application.loadedLevelName == "Machine_iPhone5")
            this.itemSetsScript.ShakeAnimationCurrSet(this._currSetIndex);
	}

    /// <summary>
    /// "light" is the mixing look of the button. MixButtonNormalMode restores "normal" in the
    /// locked timelines, where the button does not leave at once.
    /// </summary>
    private void MixButtonMixingMode()
    {
        MixButton mixScript = this.mixButton.GetComponent<MixButton>();
        mixScript.PlayForMachine("light");
    }

    private void MixButtonNormalMode()
    {
        MixButton mixScript = this.mixButton.GetComponent<MixButton>();
        mixScript.PlayForMachine("normal");
    }

    /// <summary>
    /// Starts a UnityThreadHelper thread whose action hands the real work to the dispatcher, which
    /// runs it on the main thread. The creature is therefore set some frames after this returns.
    /// The prefab path comes from animalDict. The jump delay comes from jumpDict under the file
    /// name: "Prefabs/DragSheepGuitar" split on '/' gives "DragSheepGuitar", which gives 4 s.
    /// </summary>
    private void LoadCreatureGAF()
    {
        Action action = () =>
        {
            // Activating the dispatcher's functionality
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                float yCreaturePos;
                // Different Y positions per screen
                if (Application.loadedLevelName == "Machine_iPhone4" || Application.loadedLevelName == "Machine_iPhone5")
                {
                    yCreaturePos = -1.3f;
                }
                else
                {
                    yCreaturePos = 0.5f;
                }

                // Resources.Load returns the prefab asset, which is then replaced by its instance
                // at backDoor, raised by the scene-dependent offset.
                this.currCreature = Resources.Load(this.animalDict[this.currAnimalObj.GetActiveItem().name]
               [this.currInstrumentObj.GetActiveItem().name]) as GameObject;
                this.currCreature = Instantiate(this.currCreature, new Vector3(this.backDoor.transform.position.x,
                    this.backDoor.transform.position.y + yCreaturePos, this.currCreature.transform.position.z),
                    Quaternion.identity) as GameObject;
                // The creature is parented to the machine, so it moves with the machine's shake
                // until the shake stops at 3 s.
                this.currCreature.transform.parent = this.transform;

                // Size the creature according to its combination.
                float sizeTemp = GameParameters.GetGameParameters().GetCreature(currAnimalObj.GetActiveItem().name+currInstrumentObj.GetActiveItem().name).creatureInSize*GameManager.instance.GetPercentageScalingCreaturesIn();
                this.currCreature.transform.localScale = new Vector3(sizeTemp, sizeTemp, currCreature.transform.localScale.z);

                // The creature stays inactive until ActivateCreatureGAF shows it at 3 s, when the
                // items disappear.
                this.currCreature.SetActive(false);

                // The index after splitting on '/' assumes one folder level in the path, which
                // every entry in the animal dictionaries has.
                currCreaturePrefabName = this.animalDict[this.currAnimalObj.GetActiveItem().name]
                [this.currInstrumentObj.GetActiveItem().name].Split('/')[1];
                thresholdTimeForIndividualCreatureToLeaveTheMachine = this.jumpDict[currCreaturePrefabName];

                // A locked or share-locked creature loops its "normal" sequence while it waits
                // inside. The release timeline switches it to play once.
                if (currAnimalObj.isLock || currInstrumentObj.isLock)
                {
                    currCreature.GetComponent<GAFBakedMovieClip>().setAnimationWrapMode(GAFWrapMode.Loop);
                    currCreature.GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
                }
                else if (currAnimalObj.isFacebook || currInstrumentObj.isFacebook)
                {
                    currCreature.GetComponent<GAFBakedMovieClip>().setAnimationWrapMode(GAFWrapMode.Loop);
                    currCreature.GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
                }

            });
            if (ThreadBase.CurrentThread.ShouldStop) return;


        };
        // The action itself only dispatches and returns, so the thread ends quickly; the scene
        // work happens on the main thread.
        UnityThreadHelper.CreateThread(action);
    }

    /// <summary>
    /// Turns on the alternative terrain at alpha 0 with the creature's terrain sprite.
    /// ChangeTheBackground can then fade it in at 3 s.
    /// </summary>
    private void LoadDiffBackground()
    {
        Action action = () =>
        {
            // Activating the dispatcher's functionality
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                // This runs at 2s and relies on LoadCreatureGAF, at 0s, having already set
                // currCreature and currCreaturePrefabName. A creature flagged hasDiffBackground
                // must have its prefab name in terrainDict.
                if (this.currCreature.GetComponent<CreatureBehavior>().hasDiffBackground)
                {
                    this.altTerrainHolder.SetActive(true);
                    this.altTerrainHolder.GetComponent<AltTerrainHolder>().ChangeTerrainSprite(terrainDict[currCreaturePrefabName]);
                    this.altTerrainHolder.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                }
            });
            if (ThreadBase.CurrentThread.ShouldStop) return;


        };
        UnityThreadHelper.CreateThread(action);
    }

    /// <summary>
    /// Shows the creature created inactive by LoadCreatureGAF.
    /// </summary>
    private void ActivateCreatureGAF()
    {
        currCreature.SetActive(true);
    }

    /// <summary>
    /// Either kind of lock marks the creature as locked.
    /// ChangeCreatureLayerAndKinematicForInAppSuccessAndGAFSequence clears the flag on release.
    /// </summary>
    private void SetIsCreatureLocked()
    {
        if (currAnimalObj.isLock || currInstrumentObj.isLock)
            currCreature.GetComponent<CreatureBehavior>().isLocked = true;
        else if (currAnimalObj.isFacebook || currInstrumentObj.isFacebook)
            currCreature.GetComponent<CreatureBehavior>().isLocked = true;
    }

    /// <summary>
    /// The items are only deactivated, not destroyed; ReturnItemsToPlace activates them again.
    /// </summary>
    private void DisappearTheItems()
    {
        currAnimalObj.GetActiveItem().SetActive(false);
        currInstrumentObj.GetActiveItem().SetActive(false);
    }

	/// <summary>
	/// The size tween calls ZoomOutIn by name on each update to set Camera.main's size to 4.656. At
	/// the same time the machine camera moves to the zoomed-out height over the same time.
	/// </summary>
	private void ZoomOutTheCamera()
    {
        //Zoom out camera
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 4.656f,
                                                                            "time", GameParameters.ZOOM_OUT_TIME, "onupdate", "ZoomOutIn", "easeType", "easeOutSine"));
        
        //Move Y of camera to start position
        iTween.MoveTo(this.machineCamera.gameObject, iTween.Hash("y", GameParameters.ZOOM_OUT_Y_VALUE, "time", GameParameters.ZOOM_OUT_TIME,  "easeType", "easeOutSine"));
	}
		
	/// <summary>
	/// The doors open to world x positions, while CloseTheDoors returns them to saved local x
	/// positions.
	/// </summary>
	private void OpenTheDoors()
    {
        iTween.MoveTo(this.leftDoor, iTween.Hash("x", GameParameters.LEFT_DOOR_OPENING_X_POS, "time", GameParameters.TIME_TO_OPEN_DOORS, "easeType", "linear"));
        iTween.MoveTo(this.rightDoor, iTween.Hash("x", GameParameters.RIGHT_DOOR_OPENING_X_POS, "time", GameParameters.TIME_TO_OPEN_DOORS, "easeType", "linear"));
        soundMan.PlaySound(SoundManager.AudioClipsNames.openTheDoorsSound, 1);
	}
		
	/// <summary>
	/// A stopped ping-pong tween leaves objects mid-swing, so the machine and the terrain are
	/// snapped back to their saved positions and scale.
	/// </summary>
	private void StopShakshekTaMehona()
    {
        // Stopping the machine shake animation
		iTween.StopByName("ShakeAnime");
		this.zigzag.GetComponent<GAFButton>().StopZigDrillAnimation();
		this.gear.GetComponent<GearButton>().gearIsRotating = false;
		this.gameObject.transform.position = machineStartingPos;
        if (this.normalTerrain != null)
        {
            this.normalTerrain.transform.position = this.normalTerrainStartingPos;
            this.normalTerrain.transform.localScale = this.normalTerrainStartingScale;
        }
    }

    /// <summary>
    /// Copies the outer gear's rotation value into the inner gears as they stop, so they keep the
    /// same rotation value.
    /// </summary>
    private void StopInnerGearsRotation()
    {
        gear.GetComponent<GearButton>().innerGearsAreRotating = false;
        gear.GetComponent<GearButton>().innerGearsRotationValue = gear.GetComponent<GearButton>().gearRotationValue;
    }

    /// <summary>
    /// Lets the inner gears rotate again before the creature is spun back in, and when the machine
    /// is reactivated.
    /// </summary>
    private void StartInnerGearsRotation()
    {
        gear.GetComponent<GearButton>().innerGearsAreRotating = true;
    }

	/// <summary>
	/// After the shake stops, the items leave their blur sequence and loop "normal" again, just
	/// before they are hidden at the same 3 s.
	/// </summary>
	private void StopShakshekTaItems()
    {
        // Stopping the items shake animation
		iTween.StopByName("ShakeAnimeItems");
		currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
		currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
    }
	
	/// <summary>
	/// Mirrors ShakshekTaSets with the same scene-name check, so the sets only stop in the scenes
	/// where they started.
	/// </summary>
	private void StopShakshekTaSets()
    {
        // Stopping the sets shake animation
        if(Application.loadedLevelName == "Machine_iPhone4" || Application.loadedLevelName == "Machine_iPhone5")
            this.itemSetsScript.StopAnimationCurrSet(this._currSetIndex);
	}

	/// <summary>
	/// Stamps the current time. Update then waits for the jumpDict threshold after this moment
	/// while the state is WAITING_FOR_CREATURE_JUMP.
	/// </summary>
	private void StartCreatureTimerForLeavingTheMachine()
    {
		this.timerForCreatureLeavingTheMachine = Time.time;
	}

	/// <summary>
	/// The creature's own behaviour performs the jump out of the machine.
	/// </summary>
	private void AnimateTheCreatureOut()
    {
		this.currCreature.GetComponent<CreatureBehavior>().JumpFromMachine();
	}

	/// <summary>
	/// The slot handle enters 2 s after the jump, ready for the player to pull it to call the
	/// creature back.
	/// </summary>
	private void ExposeSlotHandle()
    {
        SlotHandleButton slotScript = this.slotHandle.GetComponent<SlotHandleButton>();
        slotScript.PlayForMachine("go in", true, true);
	}

	/// <summary>
	/// The "play" sequence runs when ReturnTheCreature starts the return timeline.
	/// </summary>
	private void PlaySlotHandle()
    {
        SlotHandleButton slotScript = this.slotHandle.GetComponent<SlotHandleButton>();
        slotScript.PlayForMachine("play", true, true);
	}

	/// <summary>
	/// The creature is pulled back to the back door's current world position.
	/// </summary>
	private void AnimateTheCreatureIn()
    {
		this.currCreature.GetComponent<CreatureBehavior>().ReturnToMachine(backDoor.transform.position.x, backDoor.transform.position.y);
	}

	/// <summary>
	/// The door tweens use "islocal" so they target the saved local positions, whatever the
	/// machine's position at the time.
	/// </summary>
	private void CloseTheDoors()
    {
        iTween.MoveTo(this.leftDoor, iTween.Hash("x", this._leftDoorStartingLocalPos.x, "time", GameParameters.TIME_TO_CLOSE_DOORS, "easeType", "linear", "islocal", true));
		iTween.MoveTo(this.rightDoor, iTween.Hash("x", this._rightDoorStartingLocalPos.x, "time", GameParameters.TIME_TO_CLOSE_DOORS, "easeType", "linear", "islocal", true));
        soundMan.PlaySound(SoundManager.AudioClipsNames.closeTheDoorsSound, 1);
    }

	/// <summary>
	/// Stops the spin tween by name, removes the shadow when the creature has a shadow script, and
	/// destroys the creature. It then asks Unity to unload Resources assets that are no longer
	/// referenced.
	/// </summary>
	private void DestroyTheCreature()
    {
		iTween.StopByName("CreatureSpinAnimation");
        if(currCreature.GetComponent<CreatureBehavior>().shadowScript)
            this.currCreature.GetComponent<CreatureBehavior>().DestroyShadow();
		Destroy(this.currCreature);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The slot handle leaves at 1.5 s of the return timeline, when the doors close.
	/// </summary>
	private void DisappearTheSlotHandle()
    {
        SlotHandleButton slotScript = this.slotHandle.GetComponent<SlotHandleButton>();
        slotScript.PlayForMachine("go out", false, false);
	}
		
	/// <summary>
	/// The reverse of ZoomOutTheCamera. It tweens the size from the current value to
	/// INIT_CAMERA_SIZE through ZoomOutIn and moves the camera to ZOOM_IN_Y_VALUE.
	/// </summary>
	private void ZoomInTheCamera()
    {
        //Zoom back out to normal
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", GameParameters.INIT_CAMERA_SIZE,
                                                                            "time", GameParameters.ZOOM_IN_TIME, "onupdate", "ZoomOutIn", "easeType", "easeOutSine"));

        //Move Y of camera back to normal
        iTween.MoveTo(this.machineCamera.gameObject, iTween.Hash("y", GameParameters.ZOOM_IN_Y_VALUE, "time", GameParameters.ZOOM_IN_TIME, "easeType", "easeOutSine"));
	}

	/// <summary>
	/// The creature spins at the back door while the breaking sound plays; the spin tween is the
	/// one DestroyTheCreature later stops by name.
	/// </summary>
	private void SpinTheCreature()
    {
        this.currCreature.GetComponent<CreatureBehavior>().SpinTheCreature(backDoor.transform.position.x, backDoor.transform.position.y);
        soundMan.PlaySound(SoundManager.AudioClipsNames.breakingTheItemsSound, 1);
    }
		
	/// <summary>
	/// Brings back the items hidden at the mix and resets their wiggle rotation and scale. It drops
	/// them to sprite layer 5 while they tween for 1 s to their saved local start positions.
	/// </summary>
	private void ReturnItemsToPlace()
    {
		currAnimalObj.GetActiveItem().SetActive(true);
		currInstrumentObj.GetActiveItem().SetActive(true);

        // Wiggle init for breaking animation
        currAnimalObj.GetActiveItem().GetComponent<MachineActiveItem>().SetWiggleStartingRotationValue();
        currInstrumentObj.GetActiveItem().GetComponent<MachineActiveItem>().SetWiggleStartingRotationValue();

        // Init item scales after wiggling
        currAnimalObj.GetActiveItem().GetComponent<MachineActiveItem>().SetStartingScale();
        currInstrumentObj.GetActiveItem().GetComponent<MachineActiveItem>().SetStartingScale();

        // Sorting layers for returning to place
        GAFBakedMovieClip currAnimalAnim = currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
        GAFBakedMovieClip currInstrumentAnim = currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
        currAnimalAnim.settings.spriteLayerValue = 5;
        currAnimalAnim.reload();
        currInstrumentAnim.settings.spriteLayerValue = 5;
        currInstrumentAnim.reload();

        iTween.MoveTo(currAnimalObj.GetActiveItem(), iTween.Hash("x", currAnimalObj.activeItemStartingLocalPos.x,
            "y", currAnimalObj.activeItemStartingLocalPos.y, "islocal", true, "easeType", "easeOutSine", "time", 1));
        iTween.MoveTo(currInstrumentObj.GetActiveItem(), iTween.Hash("x", currInstrumentObj.activeItemStartingLocalPos.x,
            "y", currInstrumentObj.activeItemStartingLocalPos.y, "islocal", true, "easeType", "easeOutSine", "time", 1));

        soundMan.PlaySound(SoundManager.AudioClipsNames.objectsBack, 1);
    }
    
    /// <summary>
    /// Grabs the clips before the pair references are cleared. It raises the items back to layer
    /// 11, clears the current items and lock markers, and re-enables both columns. The next
    /// InsertItemToMachine therefore starts from an empty pair.
    /// </summary>
    private void SetItemsLayerAfterReturningToPlace()
    {
        GAFBakedMovieClip currAnimalAnim = currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
        GAFBakedMovieClip currInstrumentAnim = currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>();
        currAnimalObj.InitActiveObj();
        currInstrumentObj.InitActiveObj();
        currAnimalAnim.settings.spriteLayerValue = 11;
        currAnimalAnim.reload();
        currInstrumentAnim.settings.spriteLayerValue = 11;
        currInstrumentAnim.reload();
        currAnimalObj = null;
        currInstrumentObj = null;
        currLockedItem = null;
        currFacebookItem = null;
        itemSetsScript.PublicInitActiveItemForNormalChoosing(_currSetIndex);
        itemSetsScript.EnableLeftColumnItemColliders(_currSetIndex);
        itemSetsScript.EnableRightColumnItemColliders(_currSetIndex);
    }
    
    /// <summary>
    /// The mix button appears only when both items are present; Unity's bool conversion treats a
    /// null or destroyed item as false.
    /// </summary>
    private void ActivateTheMixButtonAccordingly()
    {
        if(currAnimalObj && currInstrumentObj)
        {
            this.mixButton.SetActive(true);
            MixButton mixScript = this.mixButton.GetComponent<MixButton>();
            mixScript.PlayForMachine("in");
            mixScript.isBlinkingEnabled = true;
            iTween.ScaleFrom(this.mixButton, iTween.Hash("x", 0, "y", 0, "time", 1, "easeType", "easeOutElastic"));
        }
    }

    /// <summary>
    /// Shrinks the button to zero over 1 s. iTween then calls DisableTheMixButton, which restores
    /// the saved scale before deactivating, so the next ScaleFrom pops it to full size.
    /// </summary>
    private void DisableTheMixButtonAnimation()
    {
        MixButton mixScript = this.mixButton.GetComponent<MixButton>();
        mixScript.PlayForMachine("out");
        iTween.ScaleTo(this.mixButton, iTween.Hash("x", 0, "y", 0, "time", 1, 
                            "easeType", "easeOutExpo", "oncompletetarget", this.gameObject, "oncomplete", "DisableTheMixButton"));
    }

	/// <summary>
	/// Toggles between sets 0 and 1 and keeps the old index, so the old right column can leave
	/// while the new one enters. For example, from index 0 it becomes 1, plays "change to set 1",
	/// exits set 0's right column and enters set 1's.
	/// </summary>
	private void ChangeRightSet()
    {
        int tempindex = this._currSetIndex;
        SwitchSetHandleButton switchSetScript = this.changeSetsHandle.GetComponent<SwitchSetHandleButton>();

        // Toggle the set index
        if(this._currSetIndex == 0)
        {
            this._currSetIndex = 1;
            switchSetScript.PlayForMachine("change to set 1");
        }
        else if(this._currSetIndex == 1)
        {
            this._currSetIndex = 0;
            switchSetScript.PlayForMachine("change to set 2");
        }
        
        // Close the previous set and open the current one
        this.itemSetsScript.ExitColumnSets(tempindex, true, 1);
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, true, 1);
    }

    /// <summary>
    /// Derives the old left set from the index ChangeRightSet has already toggled: a current index
    /// of 0 means the old one was 1, and any other value means 0.
    /// </summary>
    private void ChangeLeftSet()
    {
        // Close the previous set and open the current one
		int tempindexLeft = 0;
		if(this._currSetIndex == 0)
			tempindexLeft = 1;

        this.itemSetsScript.ExitColumnSets(tempindexLeft, false, 1);
        this.itemSetsScript.EnterColumnSets(this._currSetIndex, false, 1);
    }
    
	/// <summary>
	/// Fades the alternative terrain in one direction from its current alpha: 0 goes to 1 when the
	/// mix completes, and 1 goes to 0 when the creature returns. An alpha caught mid-fade, such as
	/// 0.4, matches neither test, so it fades to 0 with isTerrainExiting unchanged.
	/// </summary>
	private void ChangeTheBackground()
    {
        if (this.currCreature.GetComponent<CreatureBehavior>().hasDiffBackground)
        {
            float tmpCurrAlpha = this.altTerrainHolder.GetComponent<SpriteRenderer>().color.a;
            float tempAlpha = 0;
            if (tmpCurrAlpha == 1)
            {
                tempAlpha = 0f;
                this.isTerrainExiting = true;
            }
            else if (tmpCurrAlpha == 0)
            {
                tempAlpha = 1f;
                this.isTerrainExiting = false;
            }
            iTween.ValueTo(this.gameObject, iTween.Hash("from", tmpCurrAlpha, "to", tempAlpha, "onupdate", "FromDayToNight",
                                                                        "oncomplete", "SetCurrActiveTerrain"));
        }
	}

    /// <summary>
    /// Plays the lock overlay's "blink" sequence once on whichever chosen items are
    /// purchase-locked.
    /// </summary>
    private void LockedGAFBlinkFaster()
    {
        if (currAnimalObj != null && currAnimalObj.isLock)
        {
            GAFBakedMovieClip gaf = currAnimalObj.GetComponent<MachineObjects>().GetLockObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Once);
            gaf.setSequence("blink", true);
        }
        if (currInstrumentObj != null && currInstrumentObj.isLock)
        {
            GAFBakedMovieClip gaf = currInstrumentObj.GetComponent<MachineObjects>().GetLockObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Once);
            gaf.setSequence("blink", true);
        }
    }

    /// <summary>
    /// Returns each lock to its looping "normal" sequence and jumps to theLock's current frame, so
    /// the item's lock stays in step with theLock's animation.
    /// </summary>
    private void LockedGAFBlinkNormal()
    {
        if (currAnimalObj != null && currAnimalObj.isLock)
        {
            GAFBakedMovieClip gaf = currAnimalObj.GetComponent<MachineObjects>().GetLockObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Loop);
            gaf.setSequence("normal", true);
            gaf.gotoAndPlay(theLock.GetComponent<GAFBakedMovieClip>().getCurrentFrameNumber());
        }
        if (currInstrumentObj != null && currInstrumentObj.isLock)
        {
            GAFBakedMovieClip gaf = currInstrumentObj.GetComponent<MachineObjects>().GetLockObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Loop);
            gaf.setSequence("normal", true);
            gaf.gotoAndPlay(theLock.GetComponent<GAFBakedMovieClip>().getCurrentFrameNumber());
        }
    }

    /// <summary>
    /// The share-lock version of the blink, applied to the items' share overlays.
    /// </summary>
    private void FacebookGAFBlinkFaster()
    {
        if (currAnimalObj != null && currAnimalObj.isFacebook)
        {
            GAFBakedMovieClip gaf = currAnimalObj.GetComponent<MachineObjects>().GetFacebookObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Once);
            gaf.setSequence("blink", true);
        }
        if (currInstrumentObj != null && currInstrumentObj.isFacebook)
        {
            GAFBakedMovieClip gaf = currInstrumentObj.GetComponent<MachineObjects>().GetFacebookObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Once);
            gaf.setSequence("blink", true);
        }
    }

    /// <summary>
    /// The share overlays are also resynced to theLock's current frame, the same reference used for
    /// purchase locks.
    /// </summary>
    private void FacebookGAFBlinkNormal()
    {
        if (currAnimalObj != null && currAnimalObj.isFacebook)
        {
            GAFBakedMovieClip gaf = currAnimalObj.GetComponent<MachineObjects>().GetFacebookObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Loop);
            gaf.setSequence("normal", true);
            gaf.gotoAndPlay(theLock.GetComponent<GAFBakedMovieClip>().getCurrentFrameNumber());
        }
        if (currInstrumentObj != null && currInstrumentObj.isFacebook)
        {
            GAFBakedMovieClip gaf = currInstrumentObj.GetComponent<MachineObjects>().GetFacebookObject().GetComponent<GAFBakedMovieClip>();
            gaf.setAnimationWrapMode(GAFWrapMode.Loop);
            gaf.setSequence("normal", true);
            gaf.gotoAndPlay(theLock.GetComponent<GAFBakedMovieClip>().getCurrentFrameNumber());
        }
    }

	/// <summary>
	/// The banner's alpha multiplier is set to 0 and reloaded before it becomes visible, so it does
	/// not flash at full alpha. The 0.3 s fade stores the banner clip through SetTempGameObj on
	/// start and drives it with UpdateGAFAlpha.
	/// </summary>
	private void PopFullVersionAd()
    {
        // Making sure the fullVersionBanner pops only once
        if (!this.fullVersionAd.activeSelf)
        {
            this.fullVersionAd.SetActive(true);
            this.fullVersionAd.GetComponent<FullVersionButton>().bannerClip.settings.animationColorMultiplier = new Color(1, 1, 1, 0f);
            this.fullVersionAd.GetComponent<FullVersionButton>().bannerClip.reload();

            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onstart", "SetTempGameObj", "onstartparams", 
                fullVersionAd.GetComponent<FullVersionButton>().bannerClip,"onupdate", "UpdateGAFAlpha"));
        }
	}

    /// <summary>
    /// Fades the banner from 1 to 0 over 1 s and then calls DisableFullVersionAd. The close button
    /// fades out at the same time; nothing happens if the banner is already inactive.
    /// </summary>
    private void DisappearFullVersionAd()
    {
        if (this.fullVersionAd.activeSelf)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onstart", "SetTempGameObj",
                "onstartparams", fullVersionAd.GetComponent<FullVersionButton>().bannerClip, "onupdate", "UpdateGAFAlpha",
                "oncomplete", "DisableFullVersionAd"));
            iTween.FadeTo(this.fullVersionAdXButton, iTween.Hash("alpha", 0));
        }
	}

	/// <summary>
	/// The close button shows at full alpha and grows from zero scale. The activeSelf check keeps a
	/// repeat call from replaying the pop.
	/// </summary>
	private void PopFullVersionXButton()
    {
        if (!this.fullVersionAdXButton.activeSelf)
        {
            this.fullVersionAdXButton.SetActive(true);
            iTween.FadeTo(this.fullVersionAdXButton, iTween.Hash("alpha", 1, "time", 0f));
            iTween.ScaleFrom(this.fullVersionAdXButton, iTween.Hash("x", 0f, "y", 0f, "time", 1, "easeType", "easeOutElastic"));
        }
	}

    /// <summary>
    /// Shows the share banner with the same zero-alpha start and 0.3 s fade as the full-version
    /// banner.
    /// </summary>
    private void PopFacebookAd()
    {
        // Making sure the facebookAd pops only once
        if (!this.facebookAd.activeSelf)
        {
            this.facebookAd.SetActive(true);
            facebookAd.GetComponent<FacebookButton>().bannerClip.settings.animationColorMultiplier = new Color(1, 1, 1, 0f);
            facebookAd.GetComponent<FacebookButton>().bannerClip.reload();
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onstart", "SetTempGameObj",
                "onstartparams", facebookAd.GetComponent<FacebookButton>().bannerClip, "onupdate", "UpdateGAFAlpha"));
        }
    }

    /// <summary>
    /// Re-enables the item collider that EnterTheCurrObjToTheMachine disabled for the share-locked
    /// item, then fades the banner and its close button out.
    /// </summary>
    private void DisappearFacebookAd()
    {
        if (this.facebookAd.activeSelf)
        {
            this.itemSetsScript.EnableActiveItemCollider();
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onstart", "SetTempGameObj",
                "onstartparams", facebookAd.GetComponent<FacebookButton>().bannerClip, "onupdate", "UpdateGAFAlpha",
                "oncomplete", "DisableFacebookAd"));
            iTween.FadeTo(this.facebookAdXButton, iTween.Hash("alpha", 0));
        }
    }

    /// <summary>
    /// The share banner's close button pops the same way as the full-version one.
    /// </summary>
    private void PopFacebookXButton()
    {
        if (!this.facebookAdXButton.activeSelf)
        {
            this.facebookAdXButton.SetActive(true);
            iTween.FadeTo(this.facebookAdXButton, iTween.Hash("alpha", 1, "time", 0f));
            iTween.ScaleFrom(this.facebookAdXButton, iTween.Hash("x", 0f, "y", 0f, "time", 1, "easeType", "easeOutElastic"));
        }
    }

    /// <summary>
    /// Flips the door collider on every call except when the next state is WAITING_FOR_MIX. For
    /// example: the first item, with the next state FIRST_CHOOSING, turns it from on to off; the
    /// second item, with the next state WAITING_FOR_MIX, leaves it off; the return timeline at 5.3
    /// s, with the next state NORMAL_CHOOSING, turns it back on.
    /// </summary>
    private void SetDoorCollider()
    {
        if (this._nextMachineState != MachineStates.WAITING_FOR_MIX)
        {
            doorColliderBool = !doorColliderBool;
            doorCollider.GetComponent<BoxCollider2D>().enabled = doorColliderBool;
        }
    }

    /// <summary>
    /// Zooms to the locked-creature framing over 2 s. On completion ChangeBannerLayer moves the
    /// banners from layer 14 back to 8, so they stay untouchable until the zoom ends.
    /// </summary>
    private void ZoomInTheCameraForInApp()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", GameParameters.IN_APP_CAMERA_SIZE,
                                                                            "time", 2, "onupdate", "ZoomOutIn", "easeType", "linear", "oncomplete", "ChangeBannerLayer"));
        iTween.MoveTo(this.machineCamera.gameObject, iTween.Hash("y", GameParameters.IN_APP_CAMERA_Y_VALUE, "time", 2, "easeType", "easeInSine", "islocal", true));
    }

    /// <summary>
    /// Moves visible banners to layer 14 at the start of a locked mix; ChangeBannerLayer puts them
    /// back after the zoom.
    /// </summary>
    private void SetBannersUntouchable()
    {
        if (fullVersionAd.activeSelf)
            fullVersionAd.layer = 14;
        if (facebookAd.activeSelf)
            facebookAd.layer = 14;
    }

    /// <summary>
    /// Public so other scripts can trigger it; resetting the timestamp restarts Update's 3-second
    /// repeat.
    /// </summary>
    public void DoorsStuckAnimation()
    {
        doorCollider.GetComponent<DoorButton>().DoorStuckAnimationForLockedCreature();
        doorStuckAnimeTimer = Time.time;
    }

    /// <summary>
    /// Passes this object as the IParents receiver, so the answer returns through OnParentalSuccess
    /// or OnParentalFail.
    /// </summary>
    private void ShowParentalQuestion()
    {
        ParentalControlManager.instance.Show(this, gameObject, null, GameObject.Find("Machine Camera").GetComponent<Camera>(), 50, GameManager.instance.GetCanvasScaler());
    }

    /// <summary>
    /// Places the creature at the locked scale and position from its CreatureBehavior, with z taken
    /// from the back door. It makes the body kinematic so physics does not move it while it waits.
    /// </summary>
    private void ChangeCreatureLayerAndPosForInAppProcess()
    {
        this.currCreature.layer = 0;

        currCreature.transform.localScale = new Vector3(currCreature.GetComponent<CreatureBehavior>().creatureLockedScale,
                                                        currCreature.GetComponent<CreatureBehavior>().creatureLockedScale, currCreature.transform.localScale.z);

        currCreature.transform.localPosition = new Vector3(currCreature.GetComponent<CreatureBehavior>().xPosLockedInMachine,
                        currCreature.GetComponent<CreatureBehavior>().yPosLockedInMachine, backDoor.transform.position.z);

        currCreature.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Releases a locked creature: its animation plays once, it moves to layer 8, physics moves it
    /// again, and its locked flag is cleared before the doors open.
    /// </summary>
    private void ChangeCreatureLayerAndKinematicForInAppSuccessAndGAFSequence()
    {
        currCreature.GetComponent<GAFBakedMovieClip>().setAnimationWrapMode(GAFWrapMode.Once);
        this.currCreature.layer = 8;
        this.currCreature.GetComponent<Rigidbody2D>().isKinematic = false;
        this.currCreature.GetComponent<CreatureBehavior>().isLocked = false;
    }

    /// <summary>
    /// Half music volume while the creature plays outside; SetMachineMusicVolumeHigh restores full
    /// volume when it is called back.
    /// </summary>
    private void SetMachineMusicVolumeLow()
    {
        soundMan.SetMusicVolume(.5f);
    }

    private void SetMachineMusicVolumeHigh()
    {
        soundMan.SetMusicVolume(1);
    }

    /// <summary>
    /// Runs at 1 s of a set change, after the columns have been swapped, so the active items of the
    /// new set are the ones prepared.
    /// </summary>
    private void InitWiggleAnimation()
    {
        this.itemSetsScript.PublicInitActiveItemForNormalChoosing(this._currSetIndex);
    }

    /// <summary>
    /// Once an item enters, the handle's collider is turned off if the handle is showing.
    /// </summary>
    private void SetChangeSetCollider()
    {
        if (this.changeSetsHandle == null)
            return;
        if (this.changeSetsHandle.activeSelf)
        {
            this.changeSetsHandle.GetComponent<SwitchSetHandleButton>().DisableChangeSetCollider();
        }
    }

    /// <summary>
    /// Disables the other items of the column the chosen item came from; the item itself is passed
    /// so ItemSets can tell it apart.
    /// </summary>
    private void SetColumnItemsCollider()
    {
        if (this.currObj.isAnimal)
        {
            this.itemSetsScript.DisableRightColumnItemColliders(this._currSetIndex, this.currObj);
        }
        else if (!this.currObj.isAnimal)
        {
            this.itemSetsScript.DisableLeftColumnItemColliders(this._currSetIndex, this.currObj);
        }
    }

	/// <summary>
	/// The entry point for an item touch. In FIRST_CHOOSING an animal keeps that state and brings
	/// in the left column, while an instrument completes the pair and leads to WAITING_FOR_MIX. In
	/// NORMAL_CHOOSING the first item just enters, and the second runs normalChoosing. currObj is
	/// overwritten even when the state matches neither branch.
	/// </summary>
	public void InsertItemToMachine(MachineObjects tempObj)
    {
        print(_currMachineState);
        currObj = tempObj;
        // Call the entering of the right column first time, setting to normal depth
        if (this._currMachineState == MachineStates.FIRST_CHOOSING)
        {
            if (tempObj.isAnimal)
            {
                this.currAnimalObj = tempObj;
                this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
                this._nextMachineState = MachineStates.FIRST_CHOOSING;
                this.RunTheProcesses(this.enteringFirstChoosingAnimal);
            }
            else
            {
                this.currInstrumentObj = tempObj;
                this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
                this._nextMachineState = MachineStates.WAITING_FOR_MIX;
                RunTheProcesses(this.enteringFirstChoosingInstrument);
            }
        }
        else if (this._currMachineState == MachineStates.NORMAL_CHOOSING)
        {
            if (tempObj.isAnimal)
            {
                currAnimalObj = tempObj;
                // Unity's bool conversion on the other column's item decides whether this
                // insertion completes the pair.
                if (currInstrumentObj)
                {
                    this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
                    this._nextMachineState = MachineStates.WAITING_FOR_MIX;
                    this.RunTheProcesses(normalChoosing);
                }
                else
                    this.RunTheSubProcEnterMachine();
            }
            else
            {
                currInstrumentObj = tempObj;
                if (currAnimalObj)
                {
                    this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
                    this._nextMachineState = MachineStates.WAITING_FOR_MIX;
                    this.RunTheProcesses(normalChoosing);
                }
                else
                    this.RunTheSubProcEnterMachine();
            }
        }
    }

	/// <summary>
	/// Accepted only in WAITING_FOR_MIX. A purchase lock on either item takes precedence over a
	/// share lock, and unlocked pairs take the normal mix. Every accepted mix is counted, including
	/// locked ones.
	/// </summary>
	public void MixingTheItems()
    {
        if (this._currMachineState == MachineStates.WAITING_FOR_MIX)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;

            if (currAnimalObj.isLock || currInstrumentObj.isLock)
            {
                this._nextMachineState = MachineStates.INAPP_CREATURE_LOCKED;
                this.RunTheProcesses(this.lockedItemMixingProcess);
            }
            else if (currAnimalObj.isFacebook || currInstrumentObj.isFacebook)
            {
                this._nextMachineState = MachineStates.FACEBOOK_CREATURE_LOCKED;
                this.RunTheProcesses(this.facebookItemMixingProcess);
            }
            else
            {
                this._nextMachineState = MachineStates.WAITING_FOR_CREATURE_JUMP;
                this.RunTheProcesses(this.mixingProcess);
            }
            CalcMixCombinations();
        }
    }

	/// <summary>
	/// Lets the player release the creature before Update's timer would.
	/// </summary>
	public void JumpTheCreature()
    {
		if(this._currMachineState == MachineStates.WAITING_FOR_CREATURE_JUMP)
			this.StartJumpFromMachineSeq();
	}

	/// <summary>
	/// Only accepted in CREATURE_PLAY_MODE, the state the jump timeline applies at 2.1 s.
	/// </summary>
	public void ReturnTheCreature()
    {
        // Bring back the creature to the machine
		if(this._currMachineState == MachineStates.CREATURE_PLAY_MODE)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.NORMAL_CHOOSING;
            this.RunTheProcesses(this.returnTheCreatureProcess);
        }
	}

    /// <summary>
    /// Closing the full-version banner breaks the locked creature and returns to NORMAL_CHOOSING.
    /// </summary>
    public void ReturnTheCreatureFromFullVerAd()
    {
        if (this._currMachineState == MachineStates.INAPP_CREATURE_LOCKED)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.NORMAL_CHOOSING;
            this.RunTheProcesses(this.lockedItemBreakingProcess);
        }
    }

    /// <summary>
    /// The share-locked counterpart, accepted only in FACEBOOK_CREATURE_LOCKED.
    /// </summary>
    public void ReturnTheCreatureFromFacebook()
    {
        if (this._currMachineState == MachineStates.FACEBOOK_CREATURE_LOCKED)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.NORMAL_CHOOSING;
            this.RunTheProcesses(this.facebookItemBreakingProcess);
        }
    }

	/// <summary>
	/// A manual set change restarts the mix counter that the automatic switch checks.
	/// </summary>
	public void UserChangeTheSetFirstTime()
    {
        if(this._currMachineState == MachineStates.FIRST_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.FIRST_CHOOSING;
            
            this.RunTheProcesses(this.changeSetFirstTimeProcess);
            changeSetCombinationCounterChecker = 0;
        }
	}
	
	/// <summary>
	/// Swaps both columns in normal choosing and resets the counter in the same way.
	/// </summary>
	public void UserChangeTheSetNormalMode()
    {
        if(this._currMachineState == MachineStates.NORMAL_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.NORMAL_CHOOSING;
            this.RunTheProcesses(this.changeSetNormal);
            changeSetCombinationCounterChecker = 0;
        }
	}

	/// <summary>
	/// Fades a black background in over 0.5 s, then calls ReturnToLobby. The button grows by 1.25
	/// over 0.1 s, and a second tween, delayed 0.1 s, returns it to the scale read now, before the
	/// first tween has changed it.
	/// </summary>
	public void UserPushedHomeButton()
    {
        SetHomeButton(false);
		this.blackBg.SetActive(true);
		this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
		iTween.FadeTo(this.blackBg, iTween.Hash("alpha", 1, "time", 0.5, "oncompletetarget", this.gameObject, "oncomplete", "ReturnToLobby"));

        // Making the home button squish and blink (IMPORTANT: keep it static)
        iTween.ScaleTo(this.homeButton, iTween.Hash("x", this.homeButton.transform.localScale.x * 1.25f, 
            "y", this.homeButton.transform.localScale.y * 1.25f, "easeType", "easeInExpo", "time", 0.1));
        iTween.ScaleTo(this.homeButton, iTween.Hash("x", this.homeButton.transform.localScale.x,
            "y", this.homeButton.transform.localScale.y, "easeType", "easeOutElastic", "time", 0.4, "delay", 0.1));
	}

    /// <summary>
    /// Opens the promo page, fading it from alpha 0 over 0.5 s, and saves the current state so it
    /// can be restored later. In states other than the four listed, _inAppState keeps its previous
    /// value and the state is left as it is. No purchase starts here; UserPushedFullVersionPromo
    /// asks the parental question.
    /// </summary>
    public void UserPushedFullVersionButton()
    {
		isFacebookAd = false;
        SetHomeButton(false);
        MyAppsFlyer.trackEvent("Full_Version_Ad_Clicked", "1");

        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Full_Version_Ad_Clicked", new Dictionary<string, string>
        {
            { "Id", SystemInfo.deviceUniqueIdentifier }
        });

        currFullVerPromoPage =
            Instantiate(Resources.Load("Prefabs/Localization/FullVerPromoPage")) as GameObject;
        currFullVerPromoPage.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        currFullVerPromoPage.transform.FindChild("TextHolder").gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        currFullVerPromoPage.transform.parent = GameObject.Find("Machine Camera").transform;
        currFullVerPromoPage.transform.localPosition = new Vector3(0, 0, 5);

        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "UpdateFullVerPromoPageAlpha",
                                                                                    "time", 0.5f, "easeType", iTween.EaseType.linear));


        if (_currMachineState == MachineStates.INAPP_CREATURE_LOCKED)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._inAppState = InAppStates.CREATURE_LOCKED_INAPP;
        }
        else if (_currMachineState == MachineStates.WAITING_FOR_MIX)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._inAppState = InAppStates.WAITING_FOR_MIX_INAPP;
        }
        else if (_currMachineState == MachineStates.FIRST_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._inAppState = InAppStates.FIRST_CHOOSING_INAPP;
        }
        else if (_currMachineState == MachineStates.NORMAL_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._inAppState = InAppStates.NORMAL_CHOOSING_INAPP;
        }
	}

    /// <summary>
    /// The promo page's purchase button leads to the parental question, and OnParentalSuccess then
    /// starts the purchase.
    /// </summary>
    public void UserPushedFullVersionPromo()
    {
        RunTheProcesses(IAPProcess);
    }

    /// <summary>
    /// The share button skips the promo page and asks the parental question at once, but only in
    /// the four states it can later restore.
    /// </summary>
    public void UserPushedFacebookShareButton()
    {
        isFacebookAd = true;
        MyAppsFlyer.trackEvent("Facebook_Share_Clicked", "1");

        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Facebook_Share_Clicked", new Dictionary<string, string>
        {
            { "Id", SystemInfo.deviceUniqueIdentifier }
        });

        if (_currMachineState == MachineStates.FACEBOOK_CREATURE_LOCKED)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._facebookState = FacebookStates.CREATURE_LOCKED_FACEBOOK;
            RunTheProcesses(FacebookProcess);
        }
        else if (_currMachineState == MachineStates.WAITING_FOR_MIX)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._facebookState = FacebookStates.WAITING_FOR_MIX_FACEBOOK;
            RunTheProcesses(FacebookProcess);
        }
        else if (_currMachineState == MachineStates.FIRST_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._facebookState = FacebookStates.FIRST_CHOOSING_FACEBOOK;
            RunTheProcesses(FacebookProcess);
        }
        else if (_currMachineState == MachineStates.NORMAL_CHOOSING)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._facebookState = FacebookStates.NORMAL_CHOOSING_FACEBOOK;
            RunTheProcesses(FacebookProcess);
        }
    }

    /// <summary>
    /// A non-locked item choice fades the full-version banner when its y position is above -3.
    /// </summary>
    public void AnActiveItemWasChosen(MachineObjects obj)
    {
        // Disappear the bans after an active item was chosen
        if (fullVersionAd.transform.position.y > -3 && !obj.isLock)
        {
            DisappearFullVersionAd();
        }
    }

    /// <summary>
    /// Called by iTween when the in-app zoom completes, returning visible banners to layer 8.
    /// </summary>
    private void ChangeBannerLayer()
    {
        if (fullVersionAd.activeSelf)
            fullVersionAd.layer = 8;
        if (facebookAd.activeSelf)
            facebookAd.layer = 8;
    }

    /// <summary>
    /// The iTween update callback for all camera zooms; it sets Camera.main, not the machineCamera
    /// field.
    /// </summary>
    private void ZoomOutIn(float size)
    {
        Camera.main.orthographicSize = size;
    }

    /// <summary>
    /// Runs when the shrink tween completes and restores the saved scale before deactivating the
    /// button.
    /// </summary>
    private void DisableTheMixButton()
    {
        this.mixButton.transform.localScale = this.mixButtonScale;
        this.mixButton.SetActive(false);
    }

    /// <summary>
    /// Clearing the timer first stops Update from starting the jump a second time on the next
    /// frame.
    /// </summary>
    private void StartJumpFromMachineSeq()
    {
        this.timerForCreatureLeavingTheMachine = 0;
        this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
        this._nextMachineState = MachineStates.CREATURE_PLAY_MODE;
        this.RunTheProcesses(this.jumpTheCreatureProcess);
    }
    
    /// <summary>
    /// Resets the persistent machine for a new session. It re-checks purchases and shares, resets
    /// the items' sequences, destroys a leftover creature, and restores colliders, banners,
    /// positions, timers, camera and counters. It then replays the opening timeline. InitLottery is
    /// not run again here.
    /// </summary>
    public void ActivatingTheMachine()
    {
        Resources.UnloadUnusedAssets();

        Debug.Log("CHECKING FOR PURCHASES");
        CheckForPurchases();
        CheckForFacebookShare();
        
        // Destroying possible objects that the player hasn't consumed
        if ( currAnimalObj)
        {
            currAnimalObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
        }
        if (currInstrumentObj)
        {
            currInstrumentObj.GetActiveItem().GetComponent<GAFBakedMovieClip>().setSequence("normal", true);
        }
        if (currCreature)
        {
            // The shadow is destroyed apart from the creature when the creature's behaviour has a
            // shadow script, as in DestroyTheCreature.
            if(currCreature.GetComponent<CreatureBehavior>().shadowScript)
                currCreature.GetComponent<CreatureBehavior>().DestroyShadow();
            Destroy(currCreature);
            

        }

        //Initting the items which may or may not have already been activated after a previous session.
        this.itemSetsScript.InitMachineObjects();
        this.itemSetsScript.EnableLeftColumnItemColliders(this._currSetIndex);
        this.itemSetsScript.EnableRightColumnItemColliders(this._currSetIndex);

        this.isStop = false;
        this.doorColliderBool = true;
        this.isFacebookAd = false;

        // Resetting things for the magical combinationj
        isFirstTimeChangeSetMagically = false;

        // Bringing back the shake animation upon a new initting
        this.InitAnimationSequences();

        // Initting potential ncoming banners
        if (this.changeSetsHandle != null)
            this.changeSetsHandle.SetActive(false);

        this.doorCollider.GetComponent<BoxCollider2D>().enabled = true;
        this.fullVersionAd.SetActive(false);
        this.fullVersionAdXButton.SetActive(false);
        this.facebookAd.SetActive(false);
        this.facebookAdXButton.SetActive(false);
        this.altTerrainHolder.SetActive(false);
        this.mixButton.SetActive(false);

        // Initting the home button
        InitHomeButton();
        
        // Deleting objects
        this.currAnimalObj = null;
        this.currInstrumentObj = null;
        this.currCreature = null;
        this.currObj = null;
        this.currFacebookItem = null;
        this.currLockedItem = null;

        // Initting the positions
        if (this.normalTerrain != null)
            this.normalTerrain.transform.position = this.normalTerrainStartingPos;
        this.gameObject.transform.position = this.machineStartingPos;
        this.leftDoor.transform.localPosition = this._leftDoorStartingLocalPos;
		this.rightDoor.transform.localPosition = this._rightDoorStartingLocalPos;
		this.homeButton.transform.localPosition = this.homeButtonStartingLocalPos;
        if (this.normalTerrain != null)
            this.normalTerrain.transform.localScale = this.normalTerrainStartingScale;

        // Initting the timers
        timerForCreatureLeavingTheMachine = 0;
        // Each session starts on set 0, which the opening timeline uses when it brings in the
        // right column.
        _currSetIndex = 0;
        changeSetCombinationCounterChecker = 0;
        StartInnerGearsRotation();

        // Initting the camera
        this.machineCamera.orthographicSize = GameParameters.INIT_CAMERA_SIZE;
        this.machineCamera.transform.position = new Vector3(this.machineCamera.transform.position.x, GameParameters.ZOOM_IN_Y_VALUE, this.machineCamera.transform.position.z);

        // Initting the mix counters
        globalCombinationsCounterStr = PlayerPrefs.GetInt("combinationsCounter").ToString();
        currCombinationsCounterStr = "0";
        currCombinationsCounter = 0;
        GameManager.instance.SetMixGlobalCombinationsCounterValue(globalCombinationsCounterStr);
        GameManager.instance.SetMixCurrentCombinationsCounterValue(currCombinationsCounterStr);

        // Set the machine setting so the creature is out and that you're entering for the first time.
        _currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
        _nextMachineState = MachineStates.FIRST_CHOOSING;
        this.RunTheProcesses(enteringFirstColProcess);

    }

	/// <summary>
	/// Returns the gear, slot handle, zigzag, drill and mix button to their idle sequences and
	/// restores the mix button's saved scale.
	/// </summary>
	private void InitAnimationSequences()
    {
        this.gear.GetComponent<GearButton>().InitForMachineInit();
        this.slotHandle.GetComponent<SlotHandleButton>().InitForMachineInit("empty", false);
		this.zigzag.GetComponent<GAFButton>().InitForMachineInit("end");
		this.drill.GetComponent<GAFButton>().InitForMachineInit("end");
        this.mixButton.GetComponent<MixButton>().InitForMachineInit("in");
        this.mixButton.transform.localScale = this.mixButtonScale;
	}

	/// <summary>
	/// The iTween update callback for ChangeTheBackground; only the terrain's alpha changes.
	/// </summary>
	private void FromDayToNight(float alphaValue)
    {
        this.altTerrainHolder.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alphaValue);
    }

    /// <summary>
    /// The iTween completion callback; the terrain holder is deactivated only after a fade-out.
    /// </summary>
    private void SetCurrActiveTerrain()
    {
        if (this.isTerrainExiting)
        {
            this.altTerrainHolder.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the close button's scale to 1 at once before hiding it, so the next ScaleFrom pops it
    /// from zero to full size.
    /// </summary>
    private void DisableFullVersionAd()
    {
        iTween.ScaleTo(this.fullVersionAdXButton, iTween.Hash("x", 1f, "y", 1f, "time", 0f));
        HideFullVersionAd();
    }

    private void HideFullVersionAd()
    {
        this.fullVersionAdXButton.SetActive(false);
        this.fullVersionAd.SetActive(false);
    }

    private void DisableFacebookAd()
    {
        iTween.ScaleTo(this.facebookAdXButton, iTween.Hash("x", 1f, "y", 1f, "time", 0f));
        HideFacebookAd();
    }

    private void HideFacebookAd()
    {
        this.facebookAdXButton.SetActive(false);
        this.facebookAd.SetActive(false);
    }

    /// <summary>
    /// Re-enables the home button only if it is fully visible, meaning it had already entered. The
    /// page fades out over 0.2 s and is destroyed when iTween completes, and the state saved in
    /// _inAppState is restored.
    /// </summary>
    public void CloseFullVersionPromoPage()
    {
        if (this.homeButton.GetComponent<Image>().color.a == 1)
            SetHomeButton(true);

        // Close the gaf bakedmovie and fade the background
        currFullVerPromoPage.GetComponent<FullVerPromoPage>().CloseGAFWithFade();

        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "UpdateFullVerPromoPageAlpha",
                                                                                    "time", 0.2f, "easeType", iTween.EaseType.linear, 
                                                                                    "oncomplete", "DestroyFullVerPromoPage"));

        if (_inAppState == InAppStates.CREATURE_LOCKED_INAPP)
            _currMachineState = MachineStates.INAPP_CREATURE_LOCKED;
        else if (_inAppState == InAppStates.WAITING_FOR_MIX_INAPP)
            _currMachineState = MachineStates.WAITING_FOR_MIX;
        else if (_inAppState == InAppStates.FIRST_CHOOSING_INAPP)
            _currMachineState = MachineStates.FIRST_CHOOSING;
        else if (_inAppState == InAppStates.NORMAL_CHOOSING_INAPP)
            _currMachineState = MachineStates.NORMAL_CHOOSING;
    }

    /// <summary>
    /// The page's background, close button and text share one alpha value so they fade together.
    /// </summary>
    private void UpdateFullVerPromoPageAlpha(float alpha)
    {
        currFullVerPromoPage.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        currFullVerPromoPage.transform.FindChild("TextHolder").gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
    }

    /// <summary>
    /// Runs when the closing fade completes.
    /// </summary>
    private void DestroyFullVerPromoPage()
    {
        Destroy(currFullVerPromoPage);
    }

	/// <summary>
	/// Setting isStop first stops any timeline loop from scheduling more steps. It then stops the
	/// named shake tweens and the tweens on the machine, camera, doors and items. StopAllCoroutines
	/// cancels delayed timeline steps before the lobby is shown and the machine is deactivated.
	/// </summary>
	private void ReturnToLobby()
    {
        this.isStop = true;
		// Stop all the tweenings
		iTween.StopByName("ShakeAnime");
		iTween.StopByName("ShakeAnimeItems");
		
		iTween.Stop(this.gameObject);
		iTween.Stop(this.machineCamera.gameObject);
		iTween.Stop(this.leftDoor);
		iTween.Stop(this.rightDoor);
		iTween.Stop(this.currAnimalObj.GetActiveItem());
		iTween.Stop(this.currInstrumentObj.GetActiveItem());
		iTween.Stop(this.currObj.GetActiveItem());
		
        // Stop all corutines from tweening the ActiveItems
		this.StopAllCoroutines();
        soundMan.StopSound();
		this.lobbyHolder.ActivateTheLobby();
		
        // Force out the creature on the wax paper as it may be still there
		this.touchBehavior.DropTheTouchedTransform();
        this.machineHolder.DeactivateTheMachine();
	}

    /// <summary>
    /// Only the Button component is switched; its visibility is handled by HomeButtonAlpha.
    /// </summary>
    public void SetHomeButton(bool isButtonEnabled)
    {
        this.homeButton.GetComponent<Button>().enabled = isButtonEnabled;
    }

    /// <summary>
    /// The home button starts hidden and disabled until EnterHomeButton fades it in with both items
    /// inside.
    /// </summary>
    private void InitHomeButton()
    {
        this.homeButton.GetComponent<Button>().enabled = false;
        this.homeButton.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// The iTween update callback for the home button fade.
    /// </summary>
    private void HomeButtonAlpha(float tempAlpha)
    {
        this.homeButton.GetComponent<Image>().color = new Color(1, 1, 1, tempAlpha);
    }

    private IEnumerator DisappearFullVersionAdCoroutine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        DisappearFullVersionAd();
    }


    //-------------------------------------------
    // IAP methods:
    public void onPurchaseComplete(PurchaseEvent item)
    {
        // Unlocks both kinds of lock, hides the banner and the promo page, and records the
        // purchase. For a locked creature, CloseFullVersionPromoPage first restores
        // INAPP_CREATURE_LOCKED, and this method then replaces it with PROCESS_MODE_NO_TOUCH to
        // run the release timeline. Other saved states are simply restored.
        Debug.Log("PURCHASE COMPLETEEEEEEE");
        // turn full version on
        itemSetsScript.DisableTheLockForInApp();
        itemSetsScript.DisableFacebookLock();
        DisappearFullVersionAd();
        CloseFullVersionPromoPage();
        fullVersionUnlocked = true;
        GameManager.instance.isParentaling = false;

        MyAppsFlyer.trackEvent("NEW_Full_Version_Purchased", "1");
        // The counters are built into the event name; a daysSinceOpenedStr of "3", for example,
        // gives "NEW_Full_Version_Purchased_After_3_Days".
        MyAppsFlyer.trackEvent("NEW_Full_Version_Purchased_After_" + GameManager.instance.daysSinceOpenedStr + "_Days", "1");
        MyAppsFlyer.trackEvent("NEW_Full_Version_Purchased_After_" + GameManager.instance.sessionsCounterStr + "_Sessions", "1");
        MyAppsFlyer.trackEvent("NEW_Full_Version_Purchased_After_" + GameManager.instance.machineGlobalCombinationsCounterStr + "_Total_Mix_Item_Combinations", "1");
        MyAppsFlyer.trackEvent("NEW_Full_Version_Purchased_After_" + GameManager.instance.machineCurrentCombinationsCounterStr + "_Mix_Item_Combinations_In_Current_Session", "1");
        
        if(GameManager.instance.LoadItemPairList() != null)
        {
            MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("NEW_Full_Version_Purchased", new Dictionary<string, string>
            {
                { "Id", SystemInfo.deviceUniqueIdentifier },
                { "Days", GameManager.instance.daysSinceOpenedStr },
                { "Sessions", GameManager.instance.sessionsCounterStr },
                { "Total Mix Combinations", GameManager.instance.machineGlobalCombinationsCounterStr },
                { "Current Session Mix Combinations", GameManager.instance.machineCurrentCombinationsCounterStr },
            });
        }
        else
        {
            MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("NEW_Full_Version_Purchased", new Dictionary<string, string>
            {
                { "Id", SystemInfo.deviceUniqueIdentifier },
                { "Days", GameManager.instance.daysSinceOpenedStr },
                { "Sessions", GameManager.instance.sessionsCounterStr },
                { "Total Mix Combinations", GameManager.instance.machineGlobalCombinationsCounterStr },
                { "Current Session Mix Combinations", GameManager.instance.machineCurrentCombinationsCounterStr },
            });
        }
        

        if (_inAppState == InAppStates.CREATURE_LOCKED_INAPP)
        {
            this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
            this._nextMachineState = MachineStates.WAITING_FOR_CREATURE_JUMP;
            RunTheProcesses(inAppCreatureOutProcess);
        }
        else if (_inAppState == InAppStates.WAITING_FOR_MIX_INAPP)
        {
            _currMachineState = MachineStates.WAITING_FOR_MIX;
        }
        else if (_inAppState == InAppStates.FIRST_CHOOSING_INAPP)
        {
            _currMachineState = MachineStates.FIRST_CHOOSING;
        }
        else if (_inAppState == InAppStates.NORMAL_CHOOSING_INAPP)
        {
            _currMachineState = MachineStates.NORMAL_CHOOSING;
        }
        
    }

    /// <summary>
    /// The promo page stays open, with its colliders back on so the player can retry or close it,
    /// and the saved state is restored.
    /// </summary>
    public void onPurchaseFailed(PurchaseFailedEvent item)
    {
        Debug.Log("RESTORE FAILED!");
        currFullVerPromoPage.GetComponent<FullVerPromoPage>().EnableCollider();
        currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<FullVerPromoPageCloseButton>().EnableOwnCollider();
        GameManager.instance.isParentaling = false;
        if (_inAppState == InAppStates.CREATURE_LOCKED_INAPP)
            _currMachineState = MachineStates.INAPP_CREATURE_LOCKED;
        else if (_inAppState == InAppStates.WAITING_FOR_MIX_INAPP)
            _currMachineState = MachineStates.WAITING_FOR_MIX;
        else if (_inAppState == InAppStates.FIRST_CHOOSING_INAPP)
            _currMachineState = MachineStates.FIRST_CHOOSING;
        else if (_inAppState == InAppStates.NORMAL_CHOOSING_INAPP)
            _currMachineState = MachineStates.NORMAL_CHOOSING;
    }

    /// <summary>
    /// A cancel is handled like a failure: the page works again, the parental flag clears, and the
    /// saved state returns.
    /// </summary>
    public void onPurchaseCancelled(PurchasableItem item)
    {
        Debug.Log("RESTORE CANCELLED");
        currFullVerPromoPage.GetComponent<FullVerPromoPage>().EnableCollider();
        currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<FullVerPromoPageCloseButton>().EnableOwnCollider();
        GameManager.instance.isParentaling = false;

        if (_inAppState == InAppStates.CREATURE_LOCKED_INAPP)
            _currMachineState = MachineStates.INAPP_CREATURE_LOCKED;
        else if (_inAppState == InAppStates.WAITING_FOR_MIX_INAPP)
            _currMachineState = MachineStates.WAITING_FOR_MIX;
        else if (_inAppState == InAppStates.FIRST_CHOOSING_INAPP)
            _currMachineState = MachineStates.FIRST_CHOOSING;
        else if (_inAppState == InAppStates.NORMAL_CHOOSING_INAPP)
            _currMachineState = MachineStates.NORMAL_CHOOSING;
    }
    
    public void onPurchaseRefunded(PurchasableItem item)
    {
        // A refund gives the page back and puts back the saved state, as a cancel does.
        onPurchaseCancelled(item);
        Debug.Log("REFUNDEDDD");
    }
        
    /// <summary>
    /// Only re-enables the promo page and clears the flag. No lock opens here; locks open when
    /// CheckForPurchases runs in Start or ActivatingTheMachine.
    /// </summary>
    public void onTransactionsRestored(bool isRestored)
    {
        currFullVerPromoPage.GetComponent<FullVerPromoPage>().EnableCollider();
        currFullVerPromoPage.transform.FindChild("CloseButton").gameObject.GetComponent<FullVerPromoPageCloseButton>().EnableOwnCollider();
        GameManager.instance.isParentaling = false;
        Debug.Log("RESTORED!!!! " + isRestored);
    }

    // 1. Check for fullversion restore (always happens after IAP is done)
    // 2. Check for fullversion purchase (after every install there is no purchase, until the IAP is done.)
    private void CheckForPurchases()
    {
        // A restore recorded by GameManager is checked first; otherwise the store is asked whether
        // the product named by IAPEventName is owned. Either result unlocks both kinds of lock.
        if (GameManager.instance.getMachineRestore())       //CASE 1: RESTORE CLICK
        {
            Debug.Log("RESTORING THE MACHINE");
            itemSetsScript.DisableTheLockForInApp();
            itemSetsScript.DisableFacebookLock();
            fullVersionUnlocked = true;
        }
        else if (IAPManager.instance.IsPurchased(GameManager.instance.IAPEventName))// CASE 2: PSEUDO RESTORE CLICK
        {
            Debug.Log("PSEUDORESTORED OUR PURCHASE");
            itemSetsScript.DisableTheLockForInApp();
            itemSetsScript.DisableFacebookLock();
            fullVersionUnlocked = true;
        }
        else
        {
            Debug.Log("NO PSEUDO OR RESTORE");
        }
    }

    /// <summary>
    /// A missing key reads as 0, which does not match the marker stored by FacebookConfirmation, so
    /// share locks stay until a share succeeds.
    /// </summary>
    private void CheckForFacebookShare()
    {
        // The share is kept in PlayerPrefs, so the share locks stay open after a restart.
        if(PlayerPrefs.GetInt("isFacebookShared") == 1337)
        {
            itemSetsScript.DisableFacebookLock();
        }
    }

    /// <summary>
    /// Chooses the locked items from three sources in order. The first is a freshly read lottery
    /// XML, whose option's child nodes give item names and parsed isFacebook flags, saved under the
    /// option's name. The second is the saved list. The third is a built-in list of ten
    /// purchase-locked items. When the lottery flag is set but the XML manager has not read,
    /// neither branch runs and no locks are set.
    /// </summary>
    private void InitLottery()
    {
        lockedItemsPairList = new List<KeyValuePair<string, bool>>();

        if(GameManager.instance.isLotteryXMLRead && GameManager.instance.xmlManager.isXmlRead)
        {
            foreach (KeyValuePair<string, XMLManager.PangolinXmlChildNode> kpV in GameManager.instance.selectedOption.childNodes)
            {
                lockedItemsPairList.Add(new KeyValuePair<string, bool>(kpV.Key,
                    bool.Parse(kpV.Value.attributes["isFacebook"])));
            }
            itemSetsScript.SetLockedItems(lockedItemsPairList);

            GameManager.instance.Save(GameManager.instance.selectedOption.attributes["name"],
                lockedItemsPairList);
        }
        else if (!GameManager.instance.isLotteryXMLRead)
        {
            if (GameManager.instance.LoadItemPairList() != null)
            {
                itemSetsScript.SetLockedItems(GameManager.instance.LoadItemPairList());
            }
            else
            {
                // For versions and GameManager values:
                //1. Dont read from XML file at all
                //2. Read from XML file but failed.
                lotteryValue = 1;       // Default just in case we couldnt read from XML file
                switch (lotteryValue)
                {
                    case 1:
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Umbrella", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Elephant", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Octopus", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Bee", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Butterfly", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Whale", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Icecream", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Rocket", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Rainbow", false));
                        lockedItemsPairList.Add(new KeyValuePair<string, bool>("Accordion", false));
                        itemSetsScript.SetLockedItems(lockedItemsPairList);
                        break;
                    default:
                        itemSetsScript.SetLockedItems(lockedItemsPairList);
                        break;
                }

            }
        }
    }

    // FACEBOOK SEQUENCE ------ Login process
    private void FacebookLogin(bool isSuccess)
    {
        // A login failure restores the saved state and gives back the home button; a successful
        // login waits for FacebookConfirmation.
        if (!isSuccess)
        {
            SetHomeButton(true);
            GameManager.instance.isParentaling = false;
            if (_facebookState == FacebookStates.CREATURE_LOCKED_FACEBOOK)
            {
                _currMachineState = MachineStates.FACEBOOK_CREATURE_LOCKED;
            }
            else if (_facebookState == FacebookStates.WAITING_FOR_MIX_FACEBOOK)
            {
                _currMachineState = MachineStates.WAITING_FOR_MIX;
            }
            else if (_facebookState == FacebookStates.FIRST_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.FIRST_CHOOSING;
            }
            else if (_facebookState == FacebookStates.NORMAL_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.NORMAL_CHOOSING;
            }
        }
    }

    /// <summary>
    /// A successful share removes the share locks, hides the banner and stores the marker in
    /// PlayerPrefs so the unlock survives restarts. If the creature was locked, it is released
    /// through facebookCreatureOutProcess. A failure only restores the saved state and the home
    /// button.
    /// </summary>
    private void FacebookConfirmation(bool isSuccess)
    {
        if (isSuccess)
        {
            SetHomeButton(true);
            GameManager.instance.isParentaling = false;
            itemSetsScript.DisableFacebookLock();
            DisappearFacebookAd();
            PlayerPrefs.SetInt("isFacebookShared", 1337);
            isFacebookShared = PlayerPrefs.GetInt("isFacebookShared");

            MyAppsFlyer.trackEvent("Facebook_Share_Success", "1");
            MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Facebook_Share_Success", new Dictionary<string, string>
            {
                { "Id", SystemInfo.deviceUniqueIdentifier }
            });

            if (_facebookState == FacebookStates.CREATURE_LOCKED_FACEBOOK)
            {
                this._currMachineState = MachineStates.PROCESS_MODE_NO_TOUCH;
                this._nextMachineState = MachineStates.WAITING_FOR_CREATURE_JUMP;
                RunTheProcesses(facebookCreatureOutProcess);
            }
            else if (_facebookState == FacebookStates.WAITING_FOR_MIX_FACEBOOK)
            {
                _currMachineState = MachineStates.WAITING_FOR_MIX;
            }
            else if (_facebookState == FacebookStates.FIRST_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.FIRST_CHOOSING;
            }
            else if (_facebookState == FacebookStates.NORMAL_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.NORMAL_CHOOSING;
            }
        }
        else if (!isSuccess)
        {
            SetHomeButton(true);
            GameManager.instance.isParentaling = false;
            if (_facebookState == FacebookStates.CREATURE_LOCKED_FACEBOOK)
            {
                _currMachineState = MachineStates.FACEBOOK_CREATURE_LOCKED;
            }
            else if (_facebookState == FacebookStates.WAITING_FOR_MIX_FACEBOOK)
            {
                _currMachineState = MachineStates.WAITING_FOR_MIX;
            }
            else if (_facebookState == FacebookStates.FIRST_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.FIRST_CHOOSING;
            }
            else if (_facebookState == FacebookStates.NORMAL_CHOOSING_FACEBOOK)
            {
                _currMachineState = MachineStates.NORMAL_CHOOSING;
            }
        }
    }
    
    /// <summary>
    /// The iTween onstart callback of the banner fades; it chooses which clip UpdateGAFAlpha
    /// changes.
    /// </summary>
    private void SetTempGameObj(GAFBakedMovieClip tempObj)
    {
        this.currTempBanner = tempObj;
    }

    /// <summary>
    /// Writes the fade value into the shared banner clip's alpha multiplier and reloads the clip so
    /// the change shows.
    /// </summary>
    private void UpdateGAFAlpha(float tempAlpha)
    {
        currTempBanner.settings.animationColorMultiplier = new Color(1, 1, 1, tempAlpha);
        currTempBanner.reload();
    }
    
    /// <summary>
    /// Re-reads the persisted total, increments it and saves it back; a stored 41, for example,
    /// becomes 42 and is shown. The session counter and the set-change counter also go up by one.
    /// </summary>
    private void CalcMixCombinations()
    {
        globalCombinationsCounter = PlayerPrefs.GetInt("combinationsCounter");
        globalCombinationsCounter++;
        PlayerPrefs.SetInt("combinationsCounter", globalCombinationsCounter);
        globalCombinationsCounterStr = globalCombinationsCounter.ToString();
        GameManager.instance.SetMixGlobalCombinationsCounterValue(globalCombinationsCounterStr);

        currCombinationsCounter++;
        currCombinationsCounterStr = currCombinationsCounter.ToString();
        GameManager.instance.SetMixCurrentCombinationsCounterValue(currCombinationsCounterStr);

        changeSetCombinationCounterChecker++;
    }
}
