/*
 * Drives the scrollable parents zone. While the zone is enabled, dragging on its collider moves
 * the main camera vertically, and named iTween moves bring the camera back into the range
 * yThreshold to 0 after it overshoots or is released. Update forces a bounce once the camera goes
 * 0.3 past either end, and StopTouchCall adds a short glide after quick flicks. EnableParentsZone
 * and DisableParentsZone show or hide the header and settings holder and toggle their colliders.
 * ShowSettings and CloseSettings slide the settings holder down by tweenYThreshold and back up. A
 * new drag or closing the zone stops the named tweens.
 */
using UnityEngine;

public class ParentsZoneCollider : TouchedObjects
{
	private bool isCameraMoving;
	private bool isTweening;
	private bool isSettingsEnabled;
	/// <summary>
	/// Lowest resting camera y (negative); 0 is the top. Set per scene in Start, and left at 0 for
	/// scenes that match no case.
	/// </summary>
	private float yThreshold;
	private float lastCameraYPos;
	private float tweenYThreshold;
	/// <summary>
	/// Time of the first ContinousTouch of a drag; StopTouchCall uses it to separate flicks under
	/// 0.3 s from slower drags.
	/// </summary>
	private float touchStartTime;
	
	private TouchBehavior touchBehavior;
	private Lobby lobby;
	
	private GameObject parentsHeader;
	private GameObject settingsHolder;
	private GameObject parentsZoneHolder;
	
	private SettingsHeader settingsHeaderScript;
	private ParentsHeader parentsHeaderScript;
	
	private Vector3 settingsStartingPos;
	private Vector3 fingerStartPos;
	
	private Collider2D collider;
	
	public bool isInParentsZone;

	// Use this for initialization
	void Start ()
	{
		isYesTouch = true;
		
		isInParentsZone = false;
		isTweening = false;
		isCameraMoving = false;
		isSettingsEnabled = false;
		
		touchBehavior = FindObjectOfType<TouchBehavior> ();
		lobby = FindObjectOfType<Lobby> ();
		
		collider = GetComponent<Collider2D>();
		// Stays off until EnableParentsZone, so the zone ignores touches before then.
		collider.enabled = false;
		
		touchStartTime = 0;
		
		parentsHeader = GameObject.Find("ParentsHeader");
		settingsHolder = GameObject.Find("SettingsHolder");
		parentsZoneHolder = GameObject.Find("ParentsZoneHolder");
		
		parentsHeaderScript = parentsHeader.GetComponent<ParentsHeader>();
		settingsHeaderScript = settingsHolder.GetComponentInChildren<SettingsHeader>();
	
		// Per-scene tuning. Both iPhone variants also move the header, settings holder and zone
		// holder to fixed heights.
		switch(GameManager.instance.GetMachineScene()){
			case "Machine":
				tweenYThreshold = 0.8f;
				yThreshold = -9.25f;
				break;
			case "Machine_iPhone4":
				tweenYThreshold = 0.9f;
				yThreshold = -11.3f;
				parentsHeader.transform.position = new Vector3(parentsHeader.transform.position.x, 2.89f, parentsHeader.transform.position.z);
				settingsHolder.transform.position = new Vector3(settingsHolder.transform.position.x, 2.89f, settingsHolder.transform.position.z);
				parentsZoneHolder.transform.localPosition = new Vector3(parentsZoneHolder.transform.localPosition.x, 4.1f, parentsZoneHolder.transform.localPosition.z);
				break;
			case "Machine_iPhone5":
				tweenYThreshold = 0.9f;
				yThreshold = -13;
				parentsHeader.transform.position = new Vector3(parentsHeader.transform.position.x, 2.9f, parentsHeader.transform.position.z);
				settingsHolder.transform.position = new Vector3(settingsHolder.transform.position.x, 2.9f, settingsHolder.transform.position.z);
				parentsZoneHolder.transform.localPosition = new Vector3(parentsZoneHolder.transform.localPosition.x, 4, parentsZoneHolder.transform.localPosition.z);
				break;
			default:
				
				break;
		}
		
		// Read after the per-scene moves, so this is the resting spot that the settings slides and
		// DisableParentsZone return to.
		settingsStartingPos = settingsHolder.transform.localPosition;
		
		fingerStartPos = Vector3.zero;
		
		parentsHeader.GetComponent<ParentsHeader>().DisableParentsHeader();
		parentsHeader.SetActive(false);
		settingsHolder.SetActive( false );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// isTweening blocks a repeat trigger while a bounce runs, and TweenFinished clears it.
		// Example in "Machine": a camera above y 0.3 bounces to 0, and one below -9.55 bounces to
		// -9.25.
		if(isInParentsZone && !isTweening){
			if(Camera.main.transform.position.y > 0.3f){
				isTweening = true;
				// Releases the touch before the tween starts, so the finger does not keep moving
				// the camera against it.
				touchBehavior.DropTheTouchedTransform();
				isCameraMoving = false;
				TouchStopped();
				Poing(0f);
			}else if(Camera.main.transform.position.y < (yThreshold - 0.3f)){
				isTweening = true;
				touchBehavior.DropTheTouchedTransform();
				isCameraMoving = false;
				TouchStopped();
				Poing(yThreshold);
			}
		}
	}
	
	protected override void ContinousTouch (Vector3 newPos)
	{
	
		if(isInParentsZone){
			// First call of a drag: records the start values and stops any camera tween so the
			// finger takes over.
			if(!isCameraMoving){
				touchStartTime = Time.time;
				isTweening = false;
				isCameraMoving = true;
				lastCameraYPos = Camera.main.transform.position.y;
				fingerStartPos = newPos;
				iTween.StopByName("Poing");
				iTween.StopByName("InRangePoing");
			}
			
			if(!isTweening && !isSettingsEnabled){
				// The offset from the finger's starting point is added on every call, not once, so
				// the camera keeps drifting while the finger stays away from where it started.
				float difference = fingerStartPos.y - newPos.y;
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + difference, Camera.main.transform.position.z);
			}
			
			// A touch while settings are enabled ends the drag, stops the settings slide and hands
			// control to lobby.ShowSettings.
			if(isSettingsEnabled){
				touchBehavior.DropTheTouchedTransform();
				TouchStopped();
				iTween.StopByName("SettingsTween");
				lobby.ShowSettings();
			}
		}
	}
	
	public override void StopTouchCall ()
	{
		if(isInParentsZone){
			base.StopTouchCall();
			
			isCameraMoving = false;
			
			// Quick release with the camera inside the range, at least 0.5 from either end: it
			// glides on by half the distance moved, in the drag's direction. Example:
			// lastCameraYPos -2 and camera now at -4 give InRangePoing(-1), easing to -5.
			if(Time.time - touchStartTime < 0.3f){
				if(Camera.main.transform.position.y < -0.5f){
					if(Camera.main.transform.position.y > (yThreshold + 0.5)){
						if(lastCameraYPos > Camera.main.transform.position.y){
							InRangePoing(-1.0f * (Mathf.Abs(lastCameraYPos - Camera.main.transform.position.y) / 2));
						}else{
							InRangePoing(1.0f * (Mathf.Abs(lastCameraYPos - Camera.main.transform.position.y) / 2));
						}
					}
				}
			}else{
				// A slower release snaps back only if the camera is at or past an end; otherwise
				// it stays where it is.
				if(Camera.main.transform.position.y >= 0){
					Poing(0f);
				}else if(Camera.main.transform.position.y <= yThreshold){
					Poing(yThreshold);
				}
			}
		}
	}
	
	/// <summary>
	/// Absolute move over 1 s with easeOutExpo; its completion calls TweenFinished to clear
	/// isTweening.
	/// </summary>
	private void Poing(float yPos){
		iTween.MoveTo( Camera.main.gameObject, iTween.Hash( "y", yPos, "time", 1f, "easeType", iTween.EaseType.easeOutExpo, "name", "Poing", "oncompletetarget", gameObject, "oncomplete", "TweenFinished" ) );
	}
	
	/// <summary>
	/// Relative move with no completion callback, so it never touches isTweening.
	/// </summary>
	private void InRangePoing(float mekadem){
		iTween.MoveTo( Camera.main.gameObject, iTween.Hash( "y", Camera.main.transform.position.y + mekadem, "time", 1f, "easeType", iTween.EaseType.easeOutExpo, "name", "InRangePoing" ) );
	}
	
	private void TweenFinished(){
		isTweening = false;
	}
	
	public void EnableParentsZone(){
		isInParentsZone = true;
		parentsHeader.SetActive(true);
		settingsHolder.SetActive(true);
		EnableColliders();
		DisableSettings();
	}
	
	/// <summary>
	/// Stops all three named tweens so nothing keeps moving the camera or the holder after the zone
	/// closes, then puts the holder back at its start.
	/// </summary>
	public void DisableParentsZone(){
		iTween.StopByName("Poing");
		iTween.StopByName("InRangePoing");
		iTween.StopByName("SettingsTween");
		
		if(lobby.isSettingsActive){
   			lobby.isSettingsActive = false;
		}
		
		isInParentsZone = false;
		DisableColliders();
		settingsHolder.transform.localPosition = settingsStartingPos;
		
		parentsHeader.SetActive(false);
		settingsHolder.SetActive(false);
	}
	
	public void EnableColliders(){
		collider.enabled = true;
		parentsHeaderScript.EnableParentsHeader();
		settingsHeaderScript.EnableSettingsHeader();
	}
	
	public void DisableColliders(){
		collider.enabled = false;
		parentsHeaderScript.DisableParentsHeader();
		settingsHeaderScript.DisableSettingsHeader();		
	}
	
	/// <summary>
	/// isSettingsEnabled is set at once, which stops drags from moving the camera; the header
	/// colliders turn on only when the slide ends, in EnableSettings. In "Machine" the holder
	/// slides 0.8 below its start y.
	/// </summary>
	public void ShowSettings(){
		isSettingsEnabled = true;
		iTween.MoveTo( settingsHolder, iTween.Hash( "y", (settingsStartingPos.y - tweenYThreshold), "islocal", true, "oncomplete", "EnableSettings", "oncompletetarget", gameObject, "name", "SettingsTween" ) );
	}
	
	/// <summary>
	/// Colliders go off before the slide back begins, so buttons can't be hit mid-slide.
	/// </summary>
	public void CloseSettings(){
		DisableSettings();
		
		iTween.MoveTo(settingsHolder, iTween.Hash("y", settingsStartingPos.y, "islocal", true, "name", "SettingsTween"));
	}
	
	private void EnableSettings(){
		settingsHeaderScript.EnableSettingsHeader();
	}
	
	private void DisableSettings(){
		isSettingsEnabled = false;
		settingsHeaderScript.DisableSettingsHeader();
	}
	
}
