/*
 * Sets up the full-version promo page. Start scales the page from the machine camera, hides every
 * child whose name contains "Ad", and shows the banner and text sprite that match GameManager's
 * language flag. It then fades the banner in through iTween, which calls UpdateGAFAlpha by name.
 * CloseGAFWithFade runs the same fade in reverse. The close button uses DisableCollider to stop
 * the page taking touches after it is closed.
 */
using GAF.Core;
using GAFInternal.Core;
using System.Collections.Generic;
using UnityEngine;

public class FullVerPromoPage : TouchedObjects
{
    public Sprite[] fullVerPromoPages;
    private SpriteRenderer currTextHolder;
    private Collider2D fullVerPromoPageCollider;

    public GAFBakedMovieClip bannerClip;
    private List<GameObject> adList;

    private GameObject currAd;
    private GameObject engAd;
    private GameObject hebAd;

    // Use this for initialization
    private void Start()
    {
        currTextHolder = transform.FindChild("TextHolder").GetComponent<SpriteRenderer>();
        fullVerPromoPageCollider = gameObject.GetComponent<Collider2D>();

        // The scale comes from the camera size. For example, an orthographicSize of 3.5 gives
        // 0.912, and 3.88 or more gives 1.011.
        if (GameObject.Find("Machine Camera").GetComponent<Camera>().orthographicSize < 3.88)
        {
            transform.localScale = new Vector3(0.912f, 0.912f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1.011f, 1.011f, 1f);
        }

        adList = new List<GameObject>();

        // Matching is by substring, so every child whose name contains "Ad" is collected and
        // hidden.
        foreach (Transform child in transform)
        {
            if (child.name.Contains("Ad"))
            {
                adList.Add(child.gameObject);
                child.gameObject.SetActive(false);
            }
        }

        if (GameManager.instance.isHebrew)
        {
            currAd = adList.Find(item => item.name.Contains("Heb"));
            currTextHolder.sprite = fullVerPromoPages[4];
        }

        if (GameManager.instance.isEnglish)
        {
            currAd = adList.Find(item => item.name.Contains("Eng"));
            currTextHolder.sprite = fullVerPromoPages[1];
        }

        if (GameManager.instance.isGerman)
        {
            currAd = adList.Find(item => item.name.Contains("Ger"));
            currTextHolder.sprite = fullVerPromoPages[3];
        }

        if (GameManager.instance.isDutch)
        {
            currAd = adList.Find(item => item.name.Contains("Du"));
            currTextHolder.sprite = fullVerPromoPages[0];
        }

        if (GameManager.instance.isFrench)
        {
            currAd = adList.Find(item => item.name.Contains("Fr"));
            currTextHolder.sprite = fullVerPromoPages[2];
        }

        if (GameManager.instance.isSpanish)
        {
            currAd = adList.Find(item => item.name.Contains("Sp"));
            currTextHolder.sprite = fullVerPromoPages[8];
        }

        if (GameManager.instance.isPortuguese)
        {
            currAd = adList.Find(item => item.name.Contains("Pr"));
            currTextHolder.sprite = fullVerPromoPages[6];
        }

        if (GameManager.instance.isRussian)
        {
            currAd = adList.Find(item => item.name.Contains("Ru"));
            currTextHolder.sprite = fullVerPromoPages[7];
        }

        if (GameManager.instance.isItalian)
        {
            currAd = adList.Find(item => item.name.Contains("It"));
            currTextHolder.sprite = fullVerPromoPages[5];
        }

        currAd.SetActive(true);
        bannerClip = currAd.GetComponent<GAFBakedMovieClip>();
        // Alpha starts at 0, and reload applies it, so the banner is invisible until the first
        // tween update.
        bannerClip.settings.animationColorMultiplier = new Color(1f, 1f, 1f, 0f);
        bannerClip.reload();
        // The value goes linearly from 0 to 1 over 0.5 s, so at 0.25 s UpdateGAFAlpha receives
        // 0.5.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "onupdate", "UpdateGAFAlpha", "time", .5f, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// reload is called after each change so the new colour multiplier takes effect.
    /// </summary>
    private void UpdateGAFAlpha(float value)
    {
        bannerClip.settings.animationColorMultiplier = new Color(1f, 1f, 1f, value);
        bannerClip.reload();
    }

    /// <summary>
    /// This only fades the alpha to 0 over 0.19 s and leaves every object active.
    /// </summary>
    public void CloseGAFWithFade()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "onupdate", "UpdateGAFAlpha", "time", .19f, "easeType", iTween.EaseType.linear));
    }

    // Update is called once per frame
    private void Update()
    {
    }

    protected override void ContinousTouch(Vector3 newPos)
    {
    }

    public override void StopTouchCall()
    {
        machineScript.UserPushedFullVersionPromo();
    }

    public void DisableCollider()
    {
        fullVerPromoPageCollider.enabled = false;
    }

    public void EnableCollider()
    {
        fullVerPromoPageCollider.enabled = true;
    }
}
