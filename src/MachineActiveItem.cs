/*
 * Drives one draggable item: the first touch of each drag lifts it, enlarges it and plays a sound,
 * dragging moves it, and release either inserts it into the machine or snaps it back beside the
 * back door. isFirstTouchCall links the ContinousTouch and TouchStopped overrides: the first touch
 * sets it, and release or InitIsFirstTouchCall clears it. Once the item is inside, Update replays
 * a scale pulse every 3 seconds after the last release.
 */
using UnityEngine;
using GAF.Core;

public class MachineActiveItem : TouchedObjects
{
    #region CONSTREFS
    #endregion

    #region PUBLICREFS
    #endregion

    #region PRIVATEREFS
    /// <summary>
    /// The sprite layer goes to 25 while the item is dragged and to 11 in ResetLockedItem.
    /// </summary>
    GAFBakedMovieClip                       itemGAFMovieClip;
    
    /// <summary>
    /// True from the first ContinousTouch of a drag until release, so the lift, sound and scale-up
    /// run once per drag.
    /// </summary>
    private bool                            isFirstTouchCall;
    private bool                            isInsideTheMachine;
    private SoundManager                    soundMan;
    /// <summary>
    /// Captured in Start; every enlarge (1.2x) and restore tween is computed from it, so repeated
    /// drags never compound the scale.
    /// </summary>
    private Vector3                         _startingLocalScale;
    private Vector3                         lastItemPos;
    /// <summary>
    /// Time.time of the last release; 0 means there has been no release yet, which keeps Update
    /// from pulsing.
    /// </summary>
    private float							insideTheMachineScaleAnimationTimer;
    #endregion
    
    //  Use this for initialization
    void Start () 
    {
        itemGAFMovieClip 			 = gameObject.GetComponent<GAFBakedMovieClip>();
        // machineScript is read as TouchedObjects.machineScript elsewhere, so this clears the
        // value shared by all touched objects.
        machineScript 		= null;
        isFirstTouchCall 	= false;
        isInsideTheMachine 	= false;
        soundMan 			= SoundManager.instance;
        lastItemPos 		= Vector3.zero;
        insideTheMachineScaleAnimationTimer = 0;
        _startingLocalScale = gameObject.transform.localScale;
    }
    
    //  Update is called once per frame
    void Update () {
        // Example: released at t=10, the pulse fires on the first frame after t=13 and the timer
        // moves to that time, so the next pulse waits until about t=16; no pulses run during a
        // drag.
        if (isInsideTheMachine && !isFirstTouchCall && Time.time - insideTheMachineScaleAnimationTimer > 3 && insideTheMachineScaleAnimationTimer != 0)
        {
			ScaleLoopAnimation();
            insideTheMachineScaleAnimationTimer = Time.time;
        }
    }
    
    #region ITEM_FUNCS
    
    public void SetWiggleStartingRotationValue()
    {
        Vector3 rotationEuler = gameObject.transform.rotation.eulerAngles;
        rotationEuler.z = -5;
        gameObject.transform.rotation = Quaternion.Euler(rotationEuler);
    }

    public void SetStartingScale()
    {
        gameObject.transform.localScale = _startingLocalScale;
    }
    
    /// <summary>
    /// Tilts to z=-5, then ping-pongs to z=5 and back, looping with 1 second per swing, under the
    /// tween name WiggleAnim.
    /// </summary>
    void WiggleAnimation()
    {
        Vector3 rotationEuler = gameObject.transform.rotation.eulerAngles;
        rotationEuler.z = -5;
        gameObject.transform.rotation = Quaternion.Euler(rotationEuler);
        iTween.RotateTo(gameObject, iTween.Hash("z", 5, "time", 1, "easeType", "easeInOutQuad", "loopType", "pingPong", "name", "WiggleAnim"));
    }
    
    protected override void ContinousTouch(Vector3 newPos) 
    {
        base.ContinousTouch(gameObject.transform.position);
        
        //wasnt put to the machine until now, just moved around and choosen as active item
        if (!isInsideTheMachine)
        {   
            base.ContinousTouch(newPos);
            if (!isFirstTouchCall)
            {
                gameObject.GetComponentInParent<MachineObjects>().SetShadowOn();
                
                soundMan.LoadItemSound(gameObject.name);
                soundMan.PlaySound(SoundManager.AudioClipsNames.activeItemChoosingSound, 1.0f);
                //this is for layering - lifting item on top
                itemGAFMovieClip.settings.spriteLayerValue = 25;
                itemGAFMovieClip.reload();
                iTween.ScaleTo(gameObject, iTween.Hash ("x", _startingLocalScale.x * 1.2f, "y", _startingLocalScale.y * 1.2f, "time", 1, "easeType", "easeOutElastic"));
                isFirstTouchCall = true;
            }
        }
        else 
        {
            if (!isFirstTouchCall)
            {
                // The position at drag start is the anchor for all movement inside the machine.
                lastItemPos = gameObject.transform.position;

                soundMan.LoadItemSound(gameObject.name);
                soundMan.PlaySound(SoundManager.AudioClipsNames.activeItemChoosingSound, 1.0f);
                iTween.ScaleTo(gameObject, iTween.Hash ("x", _startingLocalScale.x * 1.2f, "y", _startingLocalScale.y * 1.2f, "time", 1, "easeType", "easeOutElastic"));
                isFirstTouchCall = true;                
            }
            
            // newPos is divided by 16 and added to the anchor, e.g. newPos (32, -16, 0) gives
            // anchor + (2, -1, 0).
            Vector3 newItemPos = lastItemPos + new Vector3(newPos.x/16, newPos.y/16, 0);
            base.ContinousTouch(newItemPos);
        }
    }
    
    protected override void TouchStopped()
    {
        base.TouchStopped();
        
        // Clearing this lets the next drag repeat its setup and lets Update resume pulsing.
        isFirstTouchCall = false;
        
        iTween.ScaleTo(gameObject, iTween.Hash ("x", _startingLocalScale.x, "y", _startingLocalScale.y, "time", 1));

        insideTheMachineScaleAnimationTimer = Time.time;
        
        // Nothing happens unless machineScript is set; the first such release inserts the parent
        // MachineObjects and marks the item inside, so later releases snap it back instead.
        if (machineScript && !isInsideTheMachine)
        {
            gameObject.GetComponentInParent<MachineObjects>().SetShadowOn();
            print("ActiveItemStopTouch");
            machineScript.InsertItemToMachine(gameObject.GetComponentInParent<MachineObjects>());
            isInsideTheMachine = true;
        }
        else if (machineScript && isInsideTheMachine)
        {            
            //sets the object in its position related to backdoor and the machine
            if (gameObject.GetComponentInParent<MachineObjects>().isAnimal)
            {
                // The target is the back door's world position plus this item's xPosInMachine and
                // yPosInMachine, looked up in GameParameters by object name.
                iTween.MoveTo (gameObject, iTween.Hash ("x", (machineScript.backDoor.transform.position.x + GameParameters.GetGameParameters().GetItem(gameObject.name).xPosInMachine),
                                                        "y", (machineScript.backDoor.transform.position.y + GameParameters.GetGameParameters().GetItem(gameObject.name).yPosInMachine),
                                                        "time", 1.2f, "easeType", "easeOutElastic"));
            }
            else
            {
                iTween.MoveTo (gameObject, iTween.Hash ("x", (machineScript.backDoor.transform.position.x + GameParameters.GetGameParameters().GetItem(gameObject.name).xPosInMachine),
                                                        "y", (machineScript.backDoor.transform.position.y + GameParameters.GetGameParameters().GetItem(gameObject.name).yPosInMachine),
                                                        "time", 1.2f, "easeType", "easeOutElastic"));
            }
        }
    }

    public void InitActiveItem()
    {
        // Puts the item back outside the machine, so drags move it freely and Update stops
        // pulsing.
        isYesTouch = false;
        isInsideTheMachine = false;
        WiggleAnimation();
    }
    
    public void InitActiveItemWithoutWiggle()
    {
        isYesTouch = false;
        isInsideTheMachine = false;
        SetWiggleStartingRotationValue();
    }

    public void ResetLockedItem()
    {
        // Drops the clip below the layer 25 used while dragging and hides the parent's shadow.
        itemGAFMovieClip.settings.spriteLayerValue = 11;
        itemGAFMovieClip.reload();
        gameObject.GetComponentInParent<MachineObjects>().SetShadowOff();
    }

    void ScaleLoopAnimation()
    {
		// No pulse while the machine is in PROCESS_MODE_NO_TOUCH; the second tween shrinks the
		// item back after a 0.5 second delay.
		if (machineScript.currMachineStates != Machine.MachineStates.PROCESS_MODE_NO_TOUCH)
		{
	        iTween.ScaleTo(gameObject, iTween.Hash ("x", _startingLocalScale.x * 1.2f, "y", _startingLocalScale.y * 1.2f, "time", 1, "easeType", "easeOutElastic"));
	        iTween.ScaleTo(gameObject, iTween.Hash ("x", _startingLocalScale.x, "y", _startingLocalScale.y, "time", 0.5f, "delay", 0.5f));
		}
    }
    #endregion

	public void InitIsFirstTouchCall ()
	{
		isFirstTouchCall = false;
	}
}
