/*
 * Holds the machine screen's root objects. In Awake it rescales and repositions tagged children
 * and grandchildren using GameManager layout values; in Start it survives scene loads, caches its
 * direct children, starts the looping mix music and fades out the black cover. ActivateTheMachine
 * and DeactivateTheMachine toggle the cached children as a group, and each fade ends by disabling
 * the cover through the DisableBlackBG callback.
 */
using UnityEngine;

public class MachineHolder : MonoBehaviour
{
    private GameObject[]        childArr;
    private Machine             machineScript;
    private SoundManager        soundMan;
    public GameObject           blackBg;

    private void Awake()
    {
        //side scaling in outside children
        foreach (Transform canvasChild in transform)
        {
            // ScaledObject gets an absolute scale, while ScaledItemSets and
            // PercentagleScaledObject are multiplied by their current scale, so each Awake changes
            // them once more.
            if (canvasChild.gameObject.tag == "ScaledObject")
            {
                canvasChild.localScale = GameManager.instance.GetItemHorizontalScale();
            }

            if (canvasChild.gameObject.tag == "ScaledItemSets")
            {
                canvasChild.localScale = canvasChild.localScale * GameManager.instance.GetPercentageScalingItemSets();

                // Layer 10 sets shift right and layer 11 sets shift left by the same extra X; both
                // get the same Y.
                if (canvasChild.gameObject.layer == 10)
                {
                    canvasChild.localPosition = new Vector3(canvasChild.localPosition.x + GameManager.instance.GetItemSetsAdditionalXPos(),
                                                            GameManager.instance.GetItemSetsYPos(),
                                                            canvasChild.localPosition.z);
                }

                if (canvasChild.gameObject.layer == 11)
                {
                    canvasChild.localPosition = new Vector3(canvasChild.localPosition.x - GameManager.instance.GetItemSetsAdditionalXPos(),
                        GameManager.instance.GetItemSetsYPos(),
                                                            canvasChild.localPosition.z);
                }
            }

            // Only one level below each child is visited; deeper descendants are not adjusted.
            foreach (Transform inCanvasChild in canvasChild)
            {

                if (inCanvasChild.gameObject.tag == "ScaledObject")
                {
                    inCanvasChild.localScale = GameManager.instance.GetItemHorizontalScale();
                }
                
                if (inCanvasChild.gameObject.tag == "PercentagleScaledObject")
                {
                    inCanvasChild.localScale = inCanvasChild.localScale * GameManager.instance.GetPercentageScaling();
                }
                //side scaling in children
                
                if (inCanvasChild.gameObject.layer == 5 && inCanvasChild.gameObject.tag == "HomeButton")
                {
                    inCanvasChild.localScale = inCanvasChild.localScale * GameManager.instance.GetHomeButtonScaling();

                    inCanvasChild.localPosition = new Vector3(GameManager.instance.GetHomeButtonRectPos().x, GameManager.instance.GetHomeButtonRectPos().y, inCanvasChild.localPosition.z);
                }

                if(inCanvasChild.gameObject.tag == "ChangeSetPos")
                {
                    inCanvasChild.localPosition = new Vector3(GameManager.instance.GetChangeSetHandleXPos(), inCanvasChild.localPosition.y, inCanvasChild.localPosition.z);
                }
            }
        }
    }

    void Start()
    {
        // Kept across scene loads, so the cached children and the blackBg reference stay with it.
        DontDestroyOnLoad(gameObject);  
    
        machineScript = FindObjectOfType<Machine>();
        soundMan = SoundManager.instance;
        
        // childArr is filled here, so ActivateTheMachine and DeactivateTheMachine need Start to
        // have run first.
        childArr = new GameObject[transform.childCount];
        
        int i = 0;
        foreach (Transform child in transform)
        {
            childArr[i] = child.gameObject;
            i++;
        }

        soundMan.PlaySoundFromMusicAudioClipSource(SoundManager.AudioClipsNames.mixGameMusic, 1.0f, true);
        // iTween calls DisableBlackBG by name on this object when the half-second fade ends, so
        // renaming that method breaks the callback.
        iTween.FadeTo(blackBg, iTween.Hash("alpha", 0, "time", 0.5, 
                                           "oncompletetarget", gameObject, "oncomplete", "DisableBlackBG"));
    }
    
    public void ActivateTheMachine()
    {
        foreach (GameObject obj in childArr)
        {
            obj.SetActive(true);
        }
        
        machineScript.ActivatingTheMachine();

        soundMan.PlaySoundFromMusicAudioClipSource(SoundManager.AudioClipsNames.mixGameMusic, 1.0f, true);

        // Reactivated before fading because the previous fade's callback disabled it.
        blackBg.SetActive(true);
        
        iTween.FadeTo(blackBg, iTween.Hash("alpha", 0, "time", 0.5, 
                                           "oncompletetarget", gameObject, "oncomplete", "DisableBlackBG"));
    }
    
    public void DeactivateTheMachine()
    {
        foreach (GameObject obj in childArr)
        {
            obj.SetActive(false);
        }
    }

    void DisableBlackBG()
    {
        blackBg.SetActive(false);
    }
}
