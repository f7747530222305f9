/*
 * Holds app-wide state in one persistent component. On wake it reads the device language. On the
 * brand screen it starts in-app purchase setup, sends launch analytics, and counts sessions and
 * days since first launch in PlayerPrefs. The screen aspect is reduced to a ratio name stored in
 * the static deviceType, and a family of getters maps that name to per-device scales, positions,
 * canvas size and machine scene name, caching each result in a matching static field. A weighted
 * lottery picks one of the XML-loaded options, and the pick plus a list of item locks can be
 * written to and read back from a binary file under the persistent data path. GetiPhoneType must
 * run before the getters, or they answer for the initial SamsungTabNew value, which falls to their
 * defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Net;
using System.IO;
using System.Globalization;
using System.Net.NetworkInformation;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class GameManager : MonoBehaviour {

	#region singleton

	/// <summary>
	/// Backing field for the instance property; set either by finding an existing component in the
	/// scene or by creating a new one.
	/// </summary>
	private static GameManager _instance;

	#endregion

	
	#region private members
	/// <summary>
	/// Reference resolution: the screen size is divided by these to get scale, and GetCanvasScaler
	/// returns them for any ratio it has no case for.
	/// </summary>
	private const int  OPTIMAL_HEIGHT = 768;
	private const int  OPTIMAL_WIDTH  = 1024;

	/// <summary>
	/// Filled by initForBrandScreenScene with the screen size in pixels and, below, its per-axis
	/// ratio to the reference size.
	/// </summary>
	private Vector2 screen;
	private Vector2 scale;

	
	// for the games manager
	private CameraController mainCameraController;
	private SoundManager soundManager;
	
	/// <summary>
	/// Set true while in-app purchase initialisation is pending and cleared by OnInitialized
	/// whatever the outcome; isIAPReady tells whether it succeeded.
	/// </summary>
	public bool isIAPInitializing;
	public bool isIAPReady;

	/// <summary>
	/// Raised by MachineRestore and reset only in Awake, so once set it stays true for the rest of
	/// the session.
	/// </summary>
	public bool machineRestore;
	public bool facebookShare;

	/// <summary>
	/// Holds the marker read from PlayerPrefs; it is 0 when the key has never been written, since
	/// GetInt returns 0 for a missing key.
	/// </summary>
	private int isFirstTime;
	private DateTime firstDateTime;
	private DateTime currDateTime;
	private TimeSpan daysSinceOpened;
	private System.Random randomLottery;
	private int sessionsCounter;
	private int randomNumber;
	private int counter;
	private bool tempBoolForDeepLink;
	#endregion
	
	#region public members
	public bool isRunningOnEditor { get; set; }
	public int numOfSets { get; set; }
    public GameObject currCreature { get; set; }

	/// <summary>
	/// String forms filled by CalcDaysSinceFirstOpened, CalcSessions and the two setters below;
	/// daysSinceOpenedStr stays null on the very first launch because that branch never assigns it.
	/// </summary>
	public string daysSinceOpenedStr;
	public string sessionsCounterStr;
	public string machineGlobalCombinationsCounterStr;
	public string machineCurrentCombinationsCounterStr;
	public XMLManager xmlManager;
	/// <summary>
	/// The element picked by LockedItemInternetLottery; it keeps its earlier value when a draw
	/// selects nothing.
	/// </summary>
	public XMLManager.PangolinXmlElement selectedOption;
	public bool isLotteryXMLRead;
	/// <summary>
	/// Language flags set by Awake, which turns on one of them, with English as the fallback for
	/// any language that has no case.
	/// </summary>
	public bool isHebrew;
	public bool isEnglish;
	public bool isGerman;
	public bool isSpanish;
	public bool isFrench;
	public bool isRussian;
	public bool isDutch;
	public bool isPortuguese;
	public bool isItalian;
	public bool isHD;
	public bool moreApps;
	public bool isDeepLinking;
	public bool isParentaling;
	public string IAPEventName = "com.pangolin.mix.iap.v2.fullversion";
	
	// device type
	public enum DevicesTypes
	{
		iPad, iPhone4, iPhone4S,iPhone5,iPhone5S,iPhone6,iPhone6Plus,SamsungTabNew,Ratio_8_5,Ratio_4_3
	}

	/// <summary>
	/// Starts as SamsungTabNew, which no getter has a case for, so until GetiPhoneType runs every
	/// getter returns its default value.
	/// </summary>
	public static DevicesTypes deviceType = DevicesTypes.SamsungTabNew;

	/// <summary>
	/// Each of these statics is overwritten by its matching getter and then returned, so other code
	/// can read the last computed value without calling the getter again.
	/// </summary>
	public static float iPhonePercentageScalingRatio;
	public static float iPhonePercentageScalingRatioItemSets;
	public static float iPhonePercentageScalingRatioCreaturesOut;
	public static float iPhonePercentageScalingRatioCreaturesIn;
	public static float terrainShakeScaling;
    public static Vector3 homeButtoniPhoneRectPosition;
	public static float homeButtonScaling;
	public static float itemSetsYPos;
	public static float itemSetsAdditionalXPos;
	public static float pangolinLogoLobbyXPos;
	public static float pangolinLogoScaling;
	public static float changeSetHandleXPos;
    public static float parentalZoneScalingRatio;
	public static Vector2 canvasScaler;
    public static Vector3 currentHorizontalScale;
    public static Vector3 currentXYScale;
    /// <summary>
    /// Stretch factors for wider screens: the Horizontal vectors scale x only, the XY vectors scale
    /// x and y alike, and z is left at 1 in all four.
    /// </summary>
    private  static Vector3 iPhone4ScaleForHorizontal = new Vector3(1.124f , 1.0f , 1.0f);
    private static Vector3 iPhone5ScaleForHorizontal = new Vector3(1.2f , 1.0f , 1.0f);
    private static Vector3 iPhone4ScaleForXY = new Vector3(1.124f , 1.124f , 1.0f);
    private static Vector3 iPhone5ScaleForXY = new Vector3(1.2f , 1.2f , 1.0f);
	public static Vector3 parentsIconStats;
    public static Vector3 moreAppsIconStats;
    public static string machineSceneChooser;
	#endregion

	#region properties
	/// <summary>
	/// True once an instance exists; unlike instance, reading this never creates one.
	/// </summary>
	public static bool isActive {
		get { return _instance != null; }
	}
	
	public static GameManager instance
	{
		get {
			// Lazy lookup: reuse a component already in the scene, and only when none exists build
			// a new object for it.
			if (_instance == null) {
				// try to find an active instance
				_instance = (GameManager)GameObject.FindObjectOfType(typeof(GameManager));
				if (_instance == null)
				{
                    // We are automatically initializing the game manger if we couldn't find an active instance!
					GameObject gameManagerObject = new GameObject("_gamemanager");
					// Keeps the created object alive across scene loads; an instance found in the
					// scene is not marked here.
					DontDestroyOnLoad(gameManagerObject);
					// XMLManager must be added first: Awake runs inside AddComponent<GameManager>
					// and fetches XMLManager with GetComponent, which would find nothing if the
					// order were swapped.
					gameManagerObject.AddComponent<XMLManager>();
					_instance = gameManagerObject.AddComponent<GameManager>();
				}

			}
		
			return _instance;
		}
	}
	#endregion

   	//  =-=-=-=-=-=-=-= Unity Initialization Functions Start Here =-=-=-=-=-=-=-= 
	void Awake() {
        print(SystemInfo.deviceType);
        isIAPInitializing = false;
        isIAPReady = false;
        machineRestore = false;
        facebookShare = false;
        isLotteryXMLRead = false;
        xmlManager = GetComponent<XMLManager>();
        isHD = false;
        moreApps = false;
        // Matches the enum name of the system language, and only one branch runs per call.
        switch (Application.systemLanguage.ToString())
		{
			case "Hebrew":
				isHebrew = true;
				break;
			case "English":
				isEnglish = true;
				break;
			case "French":
				isFrench = true;
				break;
			case "German":
				isGerman = true;
				break;
			case "Spanish":
				isSpanish = true;
				break;
			case "Portuguese":
				isPortuguese = true;
				break;
			case "Dutch":
				isDutch = true;
				break;
			case "Italian":
				isItalian = true;
				break;
			case "Russian":
				isRussian = true;
				break;
			// Unknown and every unlisted language both fall back to English.
			case "Unknown":
				isEnglish = true;
				break;
			default:
				isEnglish = true;
				break;
		}
	}
	
    /// <summary>
    /// Raises the restore flag; nothing in this class clears it except Awake.
    /// </summary>
    public void MachineRestore(){
        Debug.Log("MACHINE RESTORE 194785");
        machineRestore = true;
    }

    public bool getMachineRestore(){
        return machineRestore;
    }
	
	/// <summary>
	/// Startup for the brand screen. The order matters: GetiPhoneType sets deviceType for every
	/// later getter, and the analytics object must be initialised before the engage and event calls
	/// go through it.
	/// </summary>
	public void initForBrandScreenScene() {
		screen = new Vector2(Screen.width,Screen.height);
		// Per-axis ratio to the 1024x768 reference, e.g. 2048x1536 gives (2, 2) and 1136x640 gives
		// about (1.109, 0.833).
		scale  = new Vector2(screen.x / OPTIMAL_WIDTH,screen.y / OPTIMAL_HEIGHT);
		
		Application.targetFrameRate = 300;
			
		soundManager = SoundManager.instance; 
		
		soundManager.LoadAudioClips();

		// Purchase setup is skipped when isHD is set; Awake sets it false, so it runs unless
		// something sets isHD before this call. The result arrives later through OnInitialized.
		if(!isHD)
		{
			isIAPInitializing = true;
			Debug.Log ("TRYING TO INIT IAP");
			IAPManager.instance.Init(OnInitialized);
		}
		
		GetiPhoneType();
		
		numOfSets = 2;

		// Anything other than the iOS player, Android included, counts as the editor here.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			isRunningOnEditor = true;
		}else
		{
			isRunningOnEditor = false;
		}
		
        // Initialises all analytics back ends at once with the device's unique identifier as the
        // user id; the engage and event calls below depend on this having run.
        MonoSingleton<AnalyticsCombined>.Instance.InitAll( 
				"YOUR_GOOGLE_ANALYTICS_ID"	// Google Analytics ID				
				, "YOUR_MIXPANEL_TOKEN"			// Mixpanel ID				
				,"YOUR_FACEBOOK_APP_ID"	// Facebook ID				
				, SystemInfo.deviceUniqueIdentifier 		// UID (device id)
				, "YOUR_APPSFLYER_DEV_KEY"		// AppsFlyer... IF YOU HAVE IT!
				, "YOUR_GAIT_ID" 			// GAIT ID
				, false
				);
		MonoSingleton<AnalyticsCombined>.Instance.GetMixpanel().SendEngage(new MixpanelEngage(MixpanelEngage.MIXPANEL_ENGAGE_OP.SET ,SystemInfo.deviceUniqueIdentifier , string.Empty));
		
		MyAppsFlyer.trackEvent("GameLoaded","1");
		
        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("GameLoaded",new Dictionary<string,string>{      {"Id",SystemInfo.deviceUniqueIdentifier}      });
		// Both run on every call, so calling this method twice in one launch counts two sessions.
		CalcDaysSinceFirstOpened();
		CalcSessions();
				
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Works out whole days since first launch from a marker int and a date string kept in
    /// PlayerPrefs; on first launch it writes both and leaves daysSinceOpenedStr unset.
    /// </summary>
    void CalcDaysSinceFirstOpened()
	{
		// 1. get number of seconds since the game first opened
        isFirstTime = PlayerPrefs.GetInt("isFirstTime");
        print(isFirstTime);
		// 1.1 get stored time in players pref
        if(isFirstTime == 1337)
		{
			currDateTime = DateTime.Now;
			// The date is stored and read with the invariant culture, so a change of the device's
			// region or language between launches reads the same date.
			firstDateTime = DateTime.Parse(PlayerPrefs.GetString("firstDateTime"), CultureInfo.InvariantCulture);
			
			daysSinceOpened = currDateTime - firstDateTime; //TimeSpan
			// TimeSpan.Days truncates: a launch 10 days and 23 hours after the first gives "10".
			daysSinceOpenedStr = daysSinceOpened.Days.ToString();
        }
        else// us this to determine if first time user
		{
			// 1.2. could not find a stored strings so is the first time
            PlayerPrefs.SetInt("isFirstTime" , 1337);
            firstDateTime = DateTime.Now;
            PlayerPrefs.SetString("firstDateTime", firstDateTime.ToString(CultureInfo.InvariantCulture));
		}
	}
	
	public void initForTheMachineScene()
	{
		// FindObjectOfType only sees loaded objects, so the field stays null if the current scene
		// has no camera controller.
		mainCameraController = GameObject.FindObjectOfType<CameraController>();
        		
	}
	
	/// <summary>
	/// Reports connectivity by trying to open a read stream on a fixed URL. Any exception, from a
	/// name lookup failure to a timeout, yields false, and the finally block disposes whichever of
	/// the client and stream were created.
	/// </summary>
	private bool CheckForInternetConnection() 
    {
		WebClient client = null;
        Stream stream = null;
        try
        {
            client = new WebClient();
            stream = client.OpenRead("http://www.google.com");
            return true;
        }
        catch 
        {
            return false;
        }
        finally
        {
            if (client != null)
                client.Dispose();
            if (stream != null)
                stream.Dispose();
        }
         
    }

	/// <summary>
	/// Callback passed to IAPManager.Init; it clears the pending flag first, so isIAPInitializing
	/// is false whichever way initialisation ends.
	/// </summary>
	private void OnInitialized(bool isOK)
	{
		isIAPInitializing = false;
		if(isOK)
		{
            Debug.Log("IAP INIT");
			isIAPReady = true;
		}
        else
        {
            Debug.Log("IAP NOT INIT");
			isIAPReady = false;
        }
    }

	/// <summary>
	/// Weighted draw over the XML elements: each element's "chance" attribute is added to a running
	/// sum, and the first element whose sum exceeds the draw is chosen and logged.
	/// </summary>
	private void LockedItemInternetLottery()
	{
			 if(xmlManager.xmlElements != null && xmlManager.xmlElements.Count > 0)
				{
					// Next(1, 101) gives 1 to 100 inclusive. With chances 30 and 70, a draw of 29
					// picks the first (30 > 29), while a draw of 30 skips it and picks the second.
					// If the chances add up to no more than the draw, nothing is picked.
					randomNumber = new System.Random().Next(1, 101);
					int cumulative = 0;
					print("selected number:" + randomNumber);
					foreach (XMLManager.PangolinXmlElement element in xmlManager.xmlElements)
					{
						print("cumu:" + cumulative);
						// int.Parse throws if the attribute is not a whole number, and the
						// exception leaves the method with no selection made.
						cumulative += int.Parse(element.attributes["chance"]);
						
						if (cumulative > randomNumber) 
						{
							print ("*********Selected Option is: " + element.attributes["name"]);
							
							selectedOption = element;
							MyAppsFlyer.trackEvent("Locked_Items_Internet_Lottery_Combo_" + element.attributes["name"],"1");
                            MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Locked_Items_Internet_Lottery_Combo",new Dictionary<string,string>{      {"Id",SystemInfo.deviceUniqueIdentifier},
                                {"Item number", element.attributes["name"]}
            });
							break;
						}
					}
				}
	}

	/// <summary>
	/// Uniform draw into three buckets: NextDouble is in [0, 1), so 0.2 gives 1, 0.5 gives 2 and
	/// 0.7 gives 3. The result is saved under "lotteryValue" and logged.
	/// </summary>
	private void LockedItemsLottery()
	{
		randomLottery = new System.Random();
		int number = 0;
		double ran =  randomLottery.NextDouble();
		if(ran <= 0.33)//0.33
		{
			number = 1;
		}else if(ran <= 0.66)//0.66
		{
			number = 2;
		}else
		{
			number = 3;
		}
		PlayerPrefs.SetInt("lotteryValue", number);
		MyAppsFlyer.trackEvent("Locked_Items_Lottery_Combo_" + number,"1");
        MonoSingleton<AnalyticsCombined>.Instance.LogEventAll("Locked_Items_Lottery_Combo",new Dictionary<string,string>{{"Id",SystemInfo.deviceUniqueIdentifier},
                                                                                                          {"Item number", number.ToString()}});
        	
	}
	
	 public void CalcSessions()
	 {
		 // GetInt returns 0 for a missing key, so the first launch stores 1.
		 sessionsCounter = PlayerPrefs.GetInt("sessionsCounter");
		 sessionsCounter++;
		 PlayerPrefs.SetInt("sessionsCounter",sessionsCounter);
		 sessionsCounterStr = sessionsCounter.ToString();
	 }

	 /// <summary>
	 /// Stores the counter text as given; no parsing or checking is done here.
	 /// </summary>
	 public void SetMixGlobalCombinationsCounterValue(string tempStr)
	 {
		 machineGlobalCombinationsCounterStr = tempStr;
	 }
	 public void SetMixCurrentCombinationsCounterValue(string tempStr)
	 {
		 machineCurrentCombinationsCounterStr = tempStr;
	 }

	 // THESE ARE THE METHODS THAT SHOULD BE USED TO SET THINGS!!!
	 // this method should be the one to control how objects are scaled and built accross all platforms. IT IS THE MOST IMPORTENT FUNCTION!!!
     public static string GetiPhoneType()
     {
         DevicesTypes tempEnum;

         // Reduces the screen size by its greatest common divisor: 1280x800 has divisor 160 and
         // gives 8_5, 1024x768 gives 4_3, and 1920x1080 gives 16_9, which has no member and falls
         // back to iPad. This method therefore only ever yields Ratio_8_5, Ratio_4_3 or iPad.
         string tempRatioString = (Screen.width/CalculateGreatestCommonDivisor(Screen.width,Screen.height)) + "_" + (Screen.height/CalculateGreatestCommonDivisor(Screen.width,Screen.height));
         // IsDefined with a string needs an exact, case-sensitive member name, so portrait sizes
         // such as 800x1280 give 5_8 and fall back to iPad.
         if(Enum.IsDefined(typeof(DevicesTypes),"Ratio_" + tempRatioString))
         {
            tempEnum  = (DevicesTypes)Enum.Parse(typeof(DevicesTypes), "Ratio_" + tempRatioString);
         }
         else
         {
             tempEnum = DevicesTypes.iPad;
         }

         // Stored statically so every getter below switches on this value.
         deviceType = tempEnum;
         return deviceType.ToString();
     }

        /// <summary>
        /// Wide ratios get the 1.2 stretch on x only; Ratio_4_3 and iPad fall to the default (1, 1,
        /// 1).
        /// </summary>
        public Vector3 GetItemHorizontalScale()
        {
            switch (deviceType.ToString())
            {
                case "iPhone4":
                    currentHorizontalScale = GameManager.iPhone4ScaleForHorizontal;

                    break;
                case "iPhone4S":
                    currentHorizontalScale = GameManager.iPhone4ScaleForHorizontal;
                    break;
                case "iPhone5":
                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;
                case "iPhone5S":
                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;
                case "iPhone5C":

                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;
                case "iPhone6":
                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;
                case "iPhone6Plus":
                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;
                case "Ratio_8_5":
                    currentHorizontalScale = GameManager.iPhone5ScaleForHorizontal;
                    break;

                default:
                    currentHorizontalScale = new Vector3(1f, 1f, 1f);
                    break;
            }

            return currentHorizontalScale;
        }

        /// <summary>
        /// Same mapping as GetItemHorizontalScale, but stretching x and y together.
        /// </summary>
        public Vector3 GetItemHorizontalAndVerticalScale()
        {
            switch (deviceType.ToString())
            {
                case "iPhone4":
                    currentXYScale = GameManager.iPhone4ScaleForXY;

                    break;
                case "iPhone4S":
                    currentXYScale = GameManager.iPhone4ScaleForXY;
                    break;
                case "iPhone5":
                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                case "iPhone5S":
                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                case "iPhone5C":

                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                case "iPhone6":
                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                case "iPhone6Plus":
                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                case "Ratio_8_5":
                    currentXYScale = GameManager.iPhone5ScaleForXY;
                    break;
                default:
                    currentXYScale = new Vector3(1f, 1f, 1f);
                    break;
            }

            return currentXYScale;
        }

	/// <summary>
	/// Switches on the enum's name; of the values GetiPhoneType produces, Ratio_8_5 gets 1.2 and
	/// the others get 1.
	/// </summary>
	public float GetPercentageScaling()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.iPhonePercentageScalingRatio = 1.1f;				
				break;
			case "iPhone4S":
				GameManager.iPhonePercentageScalingRatio = 1.1f;
				break;
			case "iPhone5":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			case "iPhone5S":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			case "iPhone5C":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			case "iPhone6":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			case "iPhone6Plus":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			case "Ratio_8_5":
				GameManager.iPhonePercentageScalingRatio = 1.2f;
				break;
			default:
				GameManager.iPhonePercentageScalingRatio = 1.0f;
				break;
		}
		return GameManager.iPhonePercentageScalingRatio;
	}
    
	/// <summary>
	/// Here Ratio_8_5 gets 1.2 while the iPhone names get 1.35.
	/// </summary>
	public float GetPercentageScalingItemSets()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;				
				break;
			case "iPhone4S":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "iPhone5":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "iPhone5S":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "iPhone5C":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "iPhone6":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "iPhone6Plus":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.35f;
				break;
			case "Ratio_8_5":
				GameManager.iPhonePercentageScalingRatioItemSets = 1.2f;
				break;
			default:
				GameManager.iPhonePercentageScalingRatioItemSets = 1.0f;
				break;
		}
		return iPhonePercentageScalingRatioItemSets;
	}
	
	/// <summary>
	/// Every named case gets 1.25; only ratios without a case get 1.
	/// </summary>
	public float GetPercentageScalingCreaturesOut()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;				
				break;
			case "iPhone4S":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "iPhone5":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "iPhone5S":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "iPhone5C":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "iPhone6":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "iPhone6Plus":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			case "Ratio_8_5":
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.25f;
				break;
			default:
				GameManager.iPhonePercentageScalingRatioCreaturesOut = 1.0f;
				break;
		}
		return iPhonePercentageScalingRatioCreaturesOut;
	}
	
	/// <summary>
	/// Same shape as GetPercentageScalingCreaturesOut, with 1.2 for every named case.
	/// </summary>
	public float GetPercentageScalingCreaturesIn()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;				
				break;
			case "iPhone4S":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "iPhone5":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "iPhone5S":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "iPhone5C":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "iPhone6":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "iPhone6Plus":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			case "Ratio_8_5":
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.2f;
				break;
			default:
				GameManager.iPhonePercentageScalingRatioCreaturesIn = 1.0f;
				break;
		}
		return iPhonePercentageScalingRatioCreaturesIn;
	}
	
	/// <summary>
	/// The default y of 267 differs from the 257.9 used by every named case, so both coordinates
	/// change with the ratio.
	/// </summary>
	public Vector3 GetHomeButtonRectPos()
	{
		
		switch (deviceType.ToString())
		{
                case "iPhone4":
                    GameManager.homeButtoniPhoneRectPosition = new Vector3(-403.7f , 257.9f, 0.0f);
				break;
			case "iPhone4S":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-403.7f , 257.9f, 0.0f);
				break;
			case "iPhone5":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-483.7f , 257.9f, 0.0f);
				break;
			case "iPhone5S":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-483.7f , 257.9f, 0.0f);
				break;
			case "iPhone5C":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-483.7f , 257.9f, 0.0f);
				break;
			case "iPhone6":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-483.7f , 257.9f, 0.0f);
				break;
			case "iPhone6Plus":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-483.7f , 257.9f, 0.0f);
				break;
			case "Ratio_8_5":
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-435f , 257.9f, 0.0f);
				break;
			default:
				GameManager.homeButtoniPhoneRectPosition = new Vector3(-369f , 267f, 0.0f);
				break;
		}
		return homeButtoniPhoneRectPosition;
	}
	
	public float GetHomeButtonScaling()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone4S":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone5":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone5S":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone5C":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone6":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "iPhone6Plus":
				GameManager.homeButtonScaling = 1.5f;
				break;
			case "Ratio_8_5":
				GameManager.homeButtonScaling = 1.5f;
				break;
			default:
				GameManager.homeButtonScaling = 1;
				break;
		}
		return homeButtonScaling;
	}
	
	/// <summary>
	/// Ratio_8_5 sits at -1.25, between the iPhone value of -2.08 and the default of -0.3975.
	/// </summary>
	public float GetItemSetsYPos()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone4S":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone5":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone5S":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone5C":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone6":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "iPhone6Plus":
				GameManager.itemSetsYPos = -2.08f;
				break;
			case "Ratio_8_5":
				GameManager.itemSetsYPos = -1.25f;
				break;
			default:
				GameManager.itemSetsYPos = -0.3975f;
				break;
		}
		return itemSetsYPos;
	}
	
	public float GetItemSetsAdditionalXPos()
	{
		
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.itemSetsAdditionalXPos = 0.5f;
				break;
			case "iPhone4S":
				GameManager.itemSetsAdditionalXPos = 0.5f;
				break;
			case "iPhone5":
				GameManager.itemSetsAdditionalXPos = 1.5f;
				break;
			case "iPhone5S":
				GameManager.itemSetsAdditionalXPos = 1.5f;
				break;
			case "iPhone5C":
				GameManager.itemSetsAdditionalXPos = 1.5f;
				break;
			case "iPhone6":
				GameManager.itemSetsAdditionalXPos = 1.5f;
				break;
			case "iPhone6Plus":
				GameManager.itemSetsAdditionalXPos = 1.5f;
				break;
			case "Ratio_8_5":
				GameManager.itemSetsAdditionalXPos = 0.95f;//0.95
				break;
			default:
				GameManager.itemSetsAdditionalXPos = 0f;
				break;
		}
		return itemSetsAdditionalXPos;
	}
	
	public float GetPangolinLogoLobbyXPos()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.pangolinLogoLobbyXPos = -3.55f;		
				break;
			case "iPhone4S":
				GameManager.pangolinLogoLobbyXPos = -3.55f;
				break;
			case "iPhone5":
				GameManager.pangolinLogoLobbyXPos = -4.6f;
				break;
			case "iPhone5S":
				GameManager.pangolinLogoLobbyXPos = -4.6f;
				break;
			case "iPhone5C":
				GameManager.pangolinLogoLobbyXPos = -4.6f;
				break;
			case "iPhone6":
				GameManager.pangolinLogoLobbyXPos = -4.6f;
				break;
			case "iPhone6Plus":
				GameManager.pangolinLogoLobbyXPos = -4.6f;
				break;
			case "Ratio_8_5":
				GameManager.pangolinLogoLobbyXPos = -3.91f;//-3.91
				break;
			default:
				GameManager.pangolinLogoLobbyXPos = -2.9f;
				break;
		}
		return pangolinLogoLobbyXPos;
	}
	
	public float GetPangolinLogoScaling()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.pangolinLogoScaling = 1.2f;				
				break;
			case "iPhone4S":
				GameManager.pangolinLogoScaling = 1.2f;				
				break;
			case "iPhone5":
				GameManager.pangolinLogoScaling = 1.35f;				
				break;
			case "iPhone5S":
				GameManager.pangolinLogoScaling = 1.35f;				
				break;
			case "iPhone5C":
				GameManager.pangolinLogoScaling = 1.35f;
				break;
			case "iPhone6":
				GameManager.pangolinLogoScaling = 1.35f;
				break;
			case "iPhone6Plus":
				GameManager.pangolinLogoScaling = 1.35f;
				break;
			case "Ratio_8_5":
				GameManager.pangolinLogoScaling = 1.35f;
				break;
			default:
				GameManager.pangolinLogoScaling = 1f;
				break;
		}
		return pangolinLogoScaling;
	}
		
	/// <summary>
	/// Unlike most getters here, the default value (3.67) is the largest, and wider ratios move the
	/// handle to a smaller x.
	/// </summary>
	public float GetChangeSetHandleXPos()
	{
		
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.changeSetHandleXPos = 1.72f;				
				break;
			case "iPhone4S":
				GameManager.changeSetHandleXPos = 1.72f;				
				break;
			case "iPhone5":
				GameManager.changeSetHandleXPos = 2.48f;				
				break;
			case "iPhone5S":
				GameManager.changeSetHandleXPos = 2.48f;				
				break;
			case "iPhone5C":
				GameManager.changeSetHandleXPos = 2.48f;
				break;
			case "iPhone6":
				GameManager.changeSetHandleXPos = 2.48f;
				break;
			case "iPhone6Plus":
				GameManager.changeSetHandleXPos = 2.48f;
				break;
			case "Ratio_8_5":
				GameManager.changeSetHandleXPos = 2.3f;
				break;
			default:
				GameManager.changeSetHandleXPos = 3.67f;
				break;
		}
		return changeSetHandleXPos;
	}
	
	public float GetParentalZoneScaling()
	{
		
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone4S":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone5":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone5S":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone5C":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone6":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "iPhone6Plus":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			case "Ratio_8_5":
				GameManager.parentalZoneScalingRatio = 1.5f;
				break;
			default:
				GameManager.parentalZoneScalingRatio = 1f;
				break;
		}
		return parentalZoneScalingRatio;
	}

	public float GetNormalTerrainShakeScale()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.terrainShakeScaling = 1.3f;
				break;
			case "iPhone4S":
				GameManager.terrainShakeScaling = 1.3f;
				break;
			case "iPhone5":
				GameManager.terrainShakeScaling = 1.5f;
				break;
			case "iPhone5S":
				GameManager.terrainShakeScaling = 1.5f;
				break;
			case "iPhone5C":
				GameManager.terrainShakeScaling = 1.5f;
				break;
			case "iPhone6":
				GameManager.terrainShakeScaling = 1.5f;
				break;
			case "iPhone6Plus":
				GameManager.terrainShakeScaling = 1.5f;
				break;
			case "Ratio_8_5":
				GameManager.terrainShakeScaling = 1.3f;
				break;
			default:
				GameManager.terrainShakeScaling = 1f;
				break;
		}
		return terrainShakeScaling;
	}
	
	/// <summary>
	/// Reference resolution for a canvas scaler: Ratio_8_5 gets 1280x800, and any ratio without a
	/// case gets the 1024x768 reference.
	/// </summary>
	public Vector2 GetCanvasScaler()
	{
        switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.canvasScaler = new Vector2(720 ,640);
				break;
			case "iPhone4S":
				GameManager.canvasScaler = new Vector2(720 ,640);
				break;
			case "iPhone5":
				GameManager.canvasScaler = new Vector2(852.0f , 640);
				break;
			case "iPhone5S":
				GameManager.canvasScaler = new Vector2(852.0f , 640);
				break;
			case "iPhone5C":
				GameManager.canvasScaler = new Vector2(852.0f , 640);
				break;
			case "iPhone6":
				GameManager.canvasScaler = new Vector2(1000.5f , 750);
				break;
			case "iPhone6Plus":
				GameManager.canvasScaler = new Vector2(1656 , 1242);
				break;
			case "Ratio_8_5":
				GameManager.canvasScaler = new Vector2(1280 , 800);//1,280-800
				break;
			default:
				GameManager.canvasScaler = new Vector2(OPTIMAL_WIDTH, OPTIMAL_HEIGHT);
				break;
		}
		return canvasScaler;
	}
    
    /// <summary>
    /// Picks the machine scene name: Ratio_8_5 shares the wide-screen scene, and every ratio
    /// without a case gets the plain one.
    /// </summary>
    public string GetMachineScene()
    {
        switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.machineSceneChooser = "Machine_iPhone4";
				break;
			case "iPhone4S":
				GameManager.machineSceneChooser = "Machine_iPhone4";
				break;
			case "iPhone5":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			case "iPhone5S":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			case "iPhone5C":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			case "iPhone6":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			case "iPhone6Plus":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			case "Ratio_8_5":
				GameManager.machineSceneChooser = "Machine_iPhone5";
				break;
			default:
				GameManager.machineSceneChooser = "Machine";
				break;			
		}
		return machineSceneChooser;
    }
	
	
	/// <summary>
	/// Packs three numbers per ratio: x and y change with the ratio, and z is 1 in every named case
	/// but 0.75 in the default.
	/// </summary>
	public Vector3 GetParentsIconStats()
	{
		switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.parentsIconStats = new Vector3(-2.87f, 3.95f, 1f);				
				break;
			case "iPhone4S":
				GameManager.parentsIconStats = new Vector3(-2.87f, 3.95f, 1f);
				break;
			case "iPhone5":
				GameManager.parentsIconStats = new Vector3(-3.86f,3.87f, 1f);
				break;
			case "iPhone5S":
				GameManager.parentsIconStats = new Vector3(-3.86f,3.87f, 1f);
				break;
			case "iPhone5C":
				GameManager.parentsIconStats = new Vector3(-3.86f,3.87f, 1f);
				break;
			case "iPhone6":
				GameManager.parentsIconStats = new Vector3(-3.86f,3.87f, 1f);
				break;
			case "iPhone6Plus":
				GameManager.parentsIconStats = new Vector3(-3.86f,3.87f, 1f);
				break;
			case "Ratio_8_5":
				GameManager.parentsIconStats = new Vector3(-3.25f,4.02f, 1f);//-3.25
				break;
			default:
				GameManager.parentsIconStats = new Vector3(-2.4f, 4.13f, 0.75f);
				break;
		}
		return parentsIconStats;
	}
	
	public Vector3 GetMoreAppsIconStats()
	{		 
        switch (deviceType.ToString())
		{
			case "iPhone4":
				GameManager.moreAppsIconStats = new Vector3(6.55f, 3.5f, 1.15f);
				break;
			case "iPhone4S":
				GameManager.moreAppsIconStats = new Vector3(6.55f, 3.5f, 1.15f);
				break;
			case "iPhone5":
				GameManager.moreAppsIconStats = new Vector3(7.82f ,3.3f, 1.15f);
				break;
			case "iPhone5S":
				GameManager.moreAppsIconStats = new Vector3(7.82f ,3.3f, 1.15f);
				break;
			case "iPhone5C":
				GameManager.moreAppsIconStats = new Vector3(7.82f ,3.3f, 1.15f);
				break;
			case "iPhone6":
				GameManager.moreAppsIconStats = new Vector3(7.82f ,3.3f, 1.15f);
				break;
			case "iPhone6Plus":
				GameManager.moreAppsIconStats = new Vector3(7.82f, 3.3f, 1.15f);
				break;
			case "Ratio_8_5":
				GameManager.moreAppsIconStats = new Vector3(7.82f, 3.3f, 1.15f);
				break;
			default:
				GameManager.moreAppsIconStats = new Vector3(6.396749f, 3.67246f, 1f);
				break;
		}
		return moreAppsIconStats;
	}
	
	 /// <summary>
	 /// Record written to lotteryInfo.dat: the chosen option's name plus the list of item and flag
	 /// pairs.
	 /// </summary>
	 [Serializable]
	class LotteryData
	{
		public string lotteryOptionName;
		public List<KeyValuePair<string, bool>> savedLockedItemsPairList;
	}

	// only the types stored in the lottery file may be read back
	sealed class LotteryDataBinder : SerializationBinder
	{
		/// <summary>
		/// Resolves each type name found in the stream and returns it only for the record, its
		/// list, pair and pair-array types. The array is needed because the list stores its items
		/// in one. A name that does not resolve gives null, which matches none and also throws, so
		/// deserialising stops at the first other type.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type == typeof(LotteryData)
				|| type == typeof(List<KeyValuePair<string, bool>>)
				|| type == typeof(KeyValuePair<string, bool>)
				|| type == typeof(KeyValuePair<string, bool>[]))
			{
				return type;
			}
			throw new SerializationException("Unexpected type in lottery data: " + typeName);
		}
	}
	
	/// <summary>
	/// Overwrites any previous file, since File.Create truncates an existing one; writing needs no
	/// binder.
	/// </summary>
	public void Save (string tempName, List<KeyValuePair<string, bool>> tempList)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (Application.persistentDataPath + "/lotteryInfo.dat"); //you can call it anything you want
		LotteryData data = new LotteryData();
		data.savedLockedItemsPairList = tempList;
		data.lotteryOptionName = tempName;
		bf.Serialize (file, data);
		file.Close ();
	}
	
	/// <summary>
	/// Returns null when no file exists. Each call opens and deserialises the whole file, so
	/// calling this and LoadOptionNumber reads it twice.
	/// </summary>
	public List<KeyValuePair<string, bool>> LoadItemPairList ()
	{
		if (File.Exists (Application.persistentDataPath + "/lotteryInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The binder is set before Deserialize so only the listed types can be created from
			// the file's contents.
			bf.Binder = new LotteryDataBinder();
			FileStream file = File.Open (Application.persistentDataPath + "/lotteryInfo.dat", FileMode.Open);
			LotteryData data = (LotteryData)bf.Deserialize (file);
			file.Close ();
			
			return data.savedLockedItemsPairList;
		}
		return null;
	}
	
	/// <summary>
	/// Same read path as LoadItemPairList, returning the stored option name, or null when no file
	/// exists.
	/// </summary>
	public string LoadOptionNumber ()
	{	
		if (File.Exists (Application.persistentDataPath + "/lotteryInfo.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new LotteryDataBinder();
			FileStream file = File.Open (Application.persistentDataPath + "/lotteryInfo.dat", FileMode.Open);
			LotteryData data = (LotteryData)bf.Deserialize (file);
			file.Close ();
			
			return data.lotteryOptionName;
		}
		return null;
	}
	
	
	/// <summary>
	/// Stretches an object's x scale so its renderer spans from world x 0 to the screen's right
	/// edge on each side; y is kept and z is set to 1.
	/// </summary>
	public static void FitToScreen(GameObject item)
	{
		// World point of the screen's top-right corner at one unit in front of the camera; its x
		// is the right edge.
		Vector3 screenSizeToWorld = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
	
		Vector3 itemScale = item.transform.localScale;
		Vector3 itemSize = new Vector3(0, 0, 0);
		
		//check if object has Renderer, mesh renderer
		if(item.GetComponent<Renderer>()){
			// extents is half the bounds size, which pairs with the half-width measured from x 0
			// to the right edge.
			itemSize = item.GetComponent<Renderer>().bounds.extents;
		}else{
			// Objects without a renderer are left untouched.
			return;
		}
		
		// Example: right edge at x 5, item extent 2.5 at scale 1 gives 5 * 1 / 2.5 = 2, doubling
		// the width to 10 units.
		float screenScaleX = screenSizeToWorld.x * itemScale.x / itemSize.x;//0.5 = * 50%, 1.5 = * 150%

		//ITEM will ALWAYS keep the same width as the reference item
		item.transform.localScale = new Vector3(screenScaleX, item.transform.localScale.y, 1);
	}

    #region utility methods

    /// <summary>
    /// Euclid's algorithm: 1280 and 800 go 1280%800=480, 800%480=320, 480%320=160, 320%160=0,
    /// leaving 160. If b is 0 it returns a unchanged.
    /// </summary>
    public static int CalculateGreatestCommonDivisor(int a, int b) 
    {
        int remainder; 
        
        while( b != 0 ) {
          remainder = a % b; 
          a = b; 
          b = remainder;
        }
        return a; 
    }

    #endregion
}
