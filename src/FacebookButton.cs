/*
 * Shows one of two child banners, picked by GameManager's Hebrew flag, and keeps it looping its
 * "normal" sequence. On touch release it plays "click" once and reports the share push to
 * machineScript. Start assigns bannerClip, overwriting any inspector value, and Update relies on
 * it.
 */
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

public class FacebookButton : TouchedObjects
{
    public GAFBakedMovieClip bannerClip;

    private GameObject engAd;
    private GameObject hebAd;

    // Use this for initialization
    private void Start()
    {
        // In any scene not named "Machine", the button gets a fixed position and a 1.2 scale.
        if (Application.loadedLevelName != "Machine")
        {
            transform.localPosition = new Vector3(2.19f, -0.9f, 1f);
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }

        engAd = transform.FindChild("Eng_Ad").gameObject;
        hebAd = transform.FindChild("Heb_Ad").gameObject;

        // Both banners are hidden first, so only the one chosen below is shown.
        engAd.SetActive(false);
        hebAd.SetActive(false);

        if (GameManager.instance.isHebrew)
        {
            hebAd.SetActive(true);
            bannerClip = hebAd.GetComponent<GAFBakedMovieClip>();
        }
        else
        {
            engAd.SetActive(true);
            bannerClip = engAd.GetComponent<GAFBakedMovieClip>();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // When the one-shot "click" sequence finishes, the clip is no longer playing, so this puts
        // the banner back into its looping "normal" idle.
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
        PlayClickedAnimation();
        machineScript.UserPushedFacebookShareButton();
    }

    private void PlayClickedAnimation()
    {
        bannerClip.setAnimationWrapMode(GAFWrapMode.Once);
        bannerClip.setSequence("click", true);
    }
}
