/*
 * Groups one active item with its optional shadow, lock and facebook companion objects, found by
 * names built from the child's name. It records their starting scale and positions at Start so
 * other code can read them back through the getters. Its methods show and hide the companions
 * while keeping the matching flags, reset the item through MachineActiveItem's Init methods, and
 * toggle the item's BoxCollider2D.
 */
using UnityEngine;

public class MachineObjects : MonoBehaviour
{
    MachineActiveItem                   activeItemScript;
    GameObject                          shadowObject;
    GameObject                          lockObject;
    GameObject                          facebookObject;

    private Vector3                     _startingLocalScale;
    private Vector3                     _activeItemStartingLocalPos;
    private Vector3                     _shadowObjectStartingLocalPos;
    private Vector3                     _lockObjectStartingLocalPos;
    private Vector3                     _facebookObjectStartingLocalPos;
    Vector3                             _machineObjStartingPos;
    
    bool                                _isLock;
    bool                                _isShadow;
    bool                                _isFacebook;
    /// <summary>
    /// Public and not set in this class; MachineActiveItem reads it when snapping the item back.
    /// </summary>
    public bool                         isAnimal;
    int                                 setNumIndex;

    public Vector3 startingLocalScale
    {
        get { return _startingLocalScale; }
    }

    public Vector3 activeItemStartingLocalPos
    {
        get {return _activeItemStartingLocalPos;}
    }

    public Vector3 shadowObjectStartingLocalPos
    {
        get {return _shadowObjectStartingLocalPos;}
    }

    public Vector3 lockObjectStartingLocalPos
    {
        get {return _lockObjectStartingLocalPos;}
    }

    public Vector3 facebookObjectStartingLocalPos
    {
        get {return _facebookObjectStartingLocalPos;}
    }

    public Vector3 machineObjStartingPos
    {
        get {return _machineObjStartingPos;}
    }

    public bool isLock
    {
        get {return _isLock;}
    }

    public bool isShadow
    {
        get {return _isShadow;}
    }

    public bool isFacebook
    {
        get {return _isFacebook;}
    }

    // Use this for initialization
    void Start ()
    {       
        activeItemScript = gameObject.GetComponentInChildren<MachineActiveItem>();
        
        // GameObject.Find searches the whole scene by name, e.g. an item named Ball looks for
        // BallShadow, BallLock and BallFacebook; inactive objects are not found, so a companion
        // hidden at this point counts as absent.
        shadowObject = GameObject.Find(activeItemScript.gameObject.name+"Shadow");
        lockObject = GameObject.Find(activeItemScript.gameObject.name+"Lock");                
        facebookObject = GameObject.Find(activeItemScript.gameObject.name+"Facebook");
        
        _isShadow = false;
        
        // isLock and isFacebook start as whether the companion was found.
        if (lockObject) 
            _isLock = true;
        
        else 
            _isLock = false;
        
        if (facebookObject) 
            _isFacebook = true;
        
        else
            _isFacebook = false;
        
        _startingLocalScale = activeItemScript.transform.localScale;
        _activeItemStartingLocalPos = activeItemScript.transform.localPosition;
        
        if (shadowObject)
        {
            _shadowObjectStartingLocalPos = shadowObject.transform.localPosition;
            // The shadow is sized to match the item.
            shadowObject.transform.localScale = _startingLocalScale;            
        }
        
        // The starting positions of missing companions stay Vector3.zero.
        if (isLock)
            _lockObjectStartingLocalPos = lockObject.transform.localPosition;
        
        if (isFacebook)
            _facebookObjectStartingLocalPos = facebookObject.transform.localPosition;
        
        // This is a world position, unlike the local positions recorded above.
        _machineObjStartingPos = this.transform.position;       
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    #region objFuncs
    
    public GameObject GetShadowObject()
    {
        return shadowObject;
    }
    
    public GameObject GetLockObject()
    {
        return lockObject;
    }

    public GameObject GetFacebookObject()
    {
        return facebookObject;
    }
    
    public GameObject GetActiveItem()
    {
        return activeItemScript.gameObject;
    }
    
    public void SetShadowOn()
    {
        if (shadowObject)
        {
            shadowObject.SetActive(true);
            _isShadow = true;
            // Each time the shadow is shown it is moved back to its recorded starting position.
            shadowObject.transform.localPosition = shadowObjectStartingLocalPos;
        }
    }
    
    public void SetShadowOff()
    {
        if (shadowObject)
        {
            _isShadow = false;
            shadowObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Resets the item for reuse: starting scale, outside-machine state with wiggle, cleared
    /// first-touch flag and hidden shadow.
    /// </summary>
    public void InitActiveObj()
    {
        activeItemScript.transform.localScale = _startingLocalScale;
        activeItemScript.InitActiveItem();
		activeItemScript.InitIsFirstTouchCall ();
        SetShadowOff();
    }
    
    public void InitActiveObjWithoutWiggle()
    {
        activeItemScript.transform.localScale = _startingLocalScale;
        activeItemScript.InitActiveItemWithoutWiggle();
		activeItemScript.InitIsFirstTouchCall();
        SetShadowOff();
    }
    
    /// <summary>
    /// These four toggles use the companion without a null check, so call them only when it was
    /// found at Start.
    /// </summary>
    public void DisableLockItem()
    {
        lockObject.SetActive(false);
        _isLock = false;
    }
    
    public void ActivateLockItem()
    {
        lockObject.SetActive(true);
        _isLock = true;
    }
    
    public void DisableFacebookItem()
    {
        facebookObject.SetActive(false);
        _isFacebook = false;
    }
    
    public void ActivateFacebookItem()
    {
        facebookObject.SetActive(true);
        _isFacebook = true;
    }
    
    public void DisableCollider()
    {
        // Requires a BoxCollider2D on the active item.
        activeItemScript.gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
    
    public void EnableCollider()
    {
        activeItemScript.gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }
    
    #endregion
}
