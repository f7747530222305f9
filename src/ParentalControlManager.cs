/*
 * Lazily created singleton that shows the parental control window, either on its own canvas loaded
 * from Resources or inside a canvas the caller passes, and reports the outcome to the IParents
 * listener given to Show. Unlock is the return path: it calls the listener's success or fail
 * method and hides the manager's own canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class ParentalControlManager : MonoBehaviour
{
    private IParents    listener;
	private GameObject	ourCanvas;
	private ParentalControlWindow	ourWindow;

    void Awake()
    {
        ourCanvas = null;
        ourWindow = null;
    }

	public static ParentalControlManager _instance = null;
	
	public static ParentalControlManager instance 
	{
		get 
		{
			// Reuses any manager already in the scene; otherwise creates one on a new object kept
			// across scene loads.
			if (_instance == null) 
			{
				_instance = FindObjectOfType(typeof(ParentalControlManager)) as ParentalControlManager;
				if (_instance == null) {			
					// No ParentalControlManager exists yet, so create a new one
					var managerObject = new GameObject("ParentalControlManager");
					DontDestroyOnLoad(managerObject);
					
					_instance = managerObject.AddComponent<ParentalControlManager>();
				}
			}
			return _instance;
		}
    }

    public void Show ( IParents listener, GameObject parent, GameObject canvas, Camera camera, int sortingLayer, Vector2 canvasScaler)
    {
        
        // Only the latest listener is kept; an earlier one is not notified.
        this.listener = listener;
	    
	    GameObject myCanvas = canvas;

        if (ourCanvas != null)
        {
            ourCanvas.SetActive(true);
        }

	    // With no canvas given, the cached PCCanvas is reused or instantiated once along with its
	    // window; with a canvas given, the cached or new PCWindow is moved under it and keeps its
	    // local layout.
	    if (myCanvas == null)
	    {
		    myCanvas = ourCanvas;
		    if (myCanvas == null)
            {
			    myCanvas = Instantiate(Resources.Load ("ParentalControl/PCCanvas")) as GameObject;
                ourCanvas = myCanvas;
                ourWindow = myCanvas.GetComponentInChildren<ParentalControlWindow>();
            }
	    }
        else
	    {
		    ParentalControlWindow pcWindow = ourWindow;
		    if (!pcWindow)
		    {
			    pcWindow = (Instantiate(Resources.Load("ParentalControl/PCWindow")) as GameObject).GetComponentInChildren<ParentalControlWindow> ();
                ourWindow = pcWindow;
            }
            ourWindow.transform.SetParent(myCanvas.transform, false);
            
        }

        if (parent != null)
	    {
		    // Passing true keeps the canvas's world position when it is reparented.
		    myCanvas.transform.SetParent(parent.transform, true); // parent this canvas to a parent
	    }
        
        myCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
	    myCanvas.GetComponent<Canvas>().sortingOrder = sortingLayer;
	    myCanvas.GetComponent<Canvas>().worldCamera = camera;
        myCanvas.GetComponent<CanvasScaler>().referenceResolution = canvasScaler;

        ourWindow.Show ();
		// Tints the first RawImage under the canvas half-transparent black.
		myCanvas.GetComponentInChildren<RawImage> ().color = new Color (0, 0, 0, 0.5f);
    }

	public void Show ( IParents listener)
	{
		this.Show (listener, null, null, null, 0, GameManager.instance.GetCanvasScaler());
	}
    
    public void Unlock(bool unlock)
    {
        if(listener != null)
        {
            if(unlock)
            {
                listener.OnParentalSuccess();
            }
            else
            {
                listener.OnParentalFail();
            }
        }

        if(ourCanvas != null)
        {
            ourCanvas.SetActive(false);
        }
    }
}
