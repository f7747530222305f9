/*
 * Works like the Facebook banner button, but supports nine languages. Start hides every child
 * whose name contains "Ad" and shows the one whose name matches GameManager's language flag.
 * Update keeps that banner looping "normal". On touch release it plays "click" once and reports
 * the push to machineScript.
 */
using System.Collections.Generic;
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

public class FullVersionButton : TouchedObjects
{
    public GAFBakedMovieClip bannerClip;

    private List<GameObject> adList;

    private GameObject currAd;

    // Use this for initialization
    private void Start()
    {
        // In any scene not named "Machine", the button gets a fixed position and a 1.2 scale.
        if (Application.loadedLevelName != "Machine")
        {
            transform.localPosition = new Vector3(2.2f, -0.9f, 1f);
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }

        adList = new List<GameObject>();

        foreach (Transform child in transform)
        {
            // This is a substring match: any child whose name contains "Ad" is collected and
            // hidden.
            if (child.name.Contains("Ad"))
            {
                adList.Add(child.gameObject);
                child.gameObject.SetActive(false);
            }
        }

        if (GameManager.instance.isHebrew)
        {
            currAd = adList.Find(item => item.name.Contains("Heb"));
        }

        if (GameManager.instance.isEnglish)
        {
            currAd = adList.Find(item => item.name.Contains("Eng"));
        }

        if (GameManager.instance.isGerman)
        {
            currAd = adList.Find(item => item.name.Contains("Ger"));
        }

        if (GameManager.instance.isDutch)
        {
            currAd = adList.Find(item => item.name.Contains("Du"));
        }

        if (GameManager.instance.isFrench)
        {
            currAd = adList.Find(item => item.name.Contains("Fr"));
        }

        if (GameManager.instance.isSpanish)
        {
            currAd = adList.Find(item => item.name.Contains("Sp"));
        }

        if (GameManager.instance.isPortuguese)
        {
            currAd = adList.Find(item => item.name.Contains("Pr"));
        }

        if (GameManager.instance.isRussian)
        {
            currAd = adList.Find(item => item.name.Contains("Ru"));
        }

        if (GameManager.instance.isItalian)
        {
            currAd = adList.Find(item => item.name.Contains("It"));
        }

        currAd.SetActive(true);
        bannerClip = currAd.GetComponent<GAFBakedMovieClip>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Once the one-shot "click" ends, the banner returns to its looping "normal" sequence.
        if (!bannerClip.isPlaying())
        {
            bannerClip.setAnimationWrapMode(GAFWrapMode.Loop);
            bannerClip.setSequence("normal", true);
        }
    }

    protected override void ContinousTouch(Vector3 newPos)
    {
    }

    public override void StopTouchCall()
    {
        // The click animation starts before machineScript is notified.
        PlayClickedAnimation();
        machineScript.UserPushedFullVersionButton();
    }

    private void PlayClickedAnimation()
    {
        bannerClip.setAnimationWrapMode(GAFWrapMode.Once);
        bannerClip.setSequence("click", true);
    }
}
