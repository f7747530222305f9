/*
 * Lobby box animation that also acts as a button. Update waits for a sequence whose name contains
 * "in" to finish, then switches to the matching "loop" sequence and sets isLooping. A push does
 * something only while isLooping is true. SetCorrectGAFSeqAndCollider sets the sequence and
 * enables or disables the collider based on the parent Lobby's isOuting.
 */
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

public class GAFBoxLogic : Buttons
{
    private GAFBakedMovieClip boxGAF;
    public bool isLooping;
    private bool firstTime;

    private void Awake()
    {
        boxGAF = gameObject.GetComponent<GAFBakedMovieClip>();
        isLooping = false;
        isYesTouch = true;
        firstTime = true;
    }

    /// <summary>
    /// isFirstTouchCall is reset each time the object is enabled.
    /// </summary>
    private void OnEnable()
    {
        isFirstTouchCall = false;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The name check is a substring match. Split() breaks the name on whitespace, and the
        // first two words are reused. For example, "red box in" becomes "red box loop". Any name
        // containing "in" must have at least two words.
        if (!boxGAF.isPlaying() && boxGAF.sequenceIndexToName(boxGAF.getCurrentSequenceIndex()).Contains("in"))
        {
            isLooping = true;
            string tempStr = boxGAF.sequenceIndexToName(boxGAF.getCurrentSequenceIndex()).Split()[0];
            string tempType = boxGAF.sequenceIndexToName(boxGAF.getCurrentSequenceIndex()).Split()[1];
            boxGAF.setAnimationWrapMode(GAFWrapMode.Loop);
            boxGAF.setSequence(tempStr + " " + tempType + " loop", true);
        }
    }

    public void DisableBoxCollider()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }

    public void SetCorrectGAFSeqAndCollider(string tempStr, GAFWrapMode tempWrapMode)
    {
        // When the Lobby is not outing, the collider is enabled only on the first call and
        // disabled on later ones. When it is outing, the collider is disabled only for the "empty"
        // sequence.
        if (!gameObject.GetComponentInParent<Lobby>().isOuting)
        {
            if (firstTime)
            {
                firstTime = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else
        {
            if (tempStr == "empty")
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        boxGAF.setAnimationWrapMode(tempWrapMode);
        boxGAF.setSequence(tempStr, true);
    }

    protected override void buttonPushed()
    {
        if (isLooping)
        {
            // Clearing isLooping stops repeat pushes from calling the Lobby again until the next
            // "in" sequence finishes.
            gameObject.GetComponentInParent<Lobby>().ChangeBoxSeq(Lobby.currListOut, null, true);
            isLooping = false;
        }
    }
}
