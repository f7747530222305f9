/*
 * Plays the lobby through scripted taps, drags and waits, then reads the results from the scene:
 * camera position, which colliders are enabled, the sequence each GAF clip is playing and
 * AudioSource mute flags. Most tests wait six seconds, tap the parents icon and answer the
 * parental question, either through Answer or through ToZone, which does both and answers rightly.
 * The helpers look objects up by name on every call, so each reading reflects the scene after the
 * last Do step.
 */
using System.Linq;
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;
using Xunit;

// Issue 7: the lobby's parents zone, settings, sound switches, more apps promo page and boxes, played through the example.
public class LobbyTests : TestGame
{
    /// <summary>
    /// Read afresh on every access. The tests expect x to be 20 in the parents zone, -20 on the
    /// more apps page and 0 in the lobby.
    /// </summary>
    static Vector3 Cam { get { return Camera.main.transform.position; } }
    static ParentsZoneCollider Zone { get { return Object.FindObjectOfType<ParentsZoneCollider>(); } }
    /// <summary>
    /// Throws if no object has this name or it has no Collider2D, so a missing button fails the
    /// test instead of reading as disabled.
    /// </summary>
    static bool Enabled(string name) { return GameObject.Find(name).GetComponent<Collider2D>().enabled; }
    /// <summary>
    /// Gives the name of the sequence the object's GAF clip is playing now, for example "go to off"
    /// while the music switch animates, then "off".
    /// </summary>
    static string Seq(string name)
    {
        GAFClip clip = GameObject.Find(name).GetComponent<GAFClip>();
        return clip.sequenceIndexToName(clip.getCurrentSequenceIndex());
    }
    // SoundManager's sources in the order it adds them: music, creature, general.
    static AudioSource[] Sources { get { return GameObject.Find("_soundmanager").GetComponents<AudioSource>(); } }

    // Answers the open parental question by its sum, rightly or not.
    void Answer(bool right)
    {
        // Number buttons are clones named after their value, so an answer of 7 gives
        // Button7(Clone).
        string correct = "Button" + Object.FindObjectOfType<Question>().answer + "(Clone)";
        // First picks the first button whose match with the right name equals the wanted outcome:
        // with right true only the correct clone qualifies, with false any other button does. It
        // throws if none qualifies.
        Do("click " + Object.FindObjectsOfType<Number>().Select(n => n.name).First(n => (n == correct) == right), "wait 1");
    }

    /// <summary>
    /// Same opening as the first test, always answered rightly, so the parents zone is open when
    /// this returns.
    /// </summary>
    void ToZone()
    {
        Do("wait 6", "tap parents_zone_sort_8", "wait 1");
        Answer(true);
    }

    [Fact]
    public void ParentsIconAsksTheQuestionAndTheRightAnswerOpensTheZone()
    {
        Do("wait 6", "tap parents_zone_sort_8", "wait 1");
        Assert.NotNull(Object.FindObjectOfType<Question>());
        // While the question is open, the play button, the first box and the parents icon all have
        // their colliders off.
        Assert.False(Enabled("PlayButton") || Enabled("Box1") || Enabled("parents_zone_sort_8"));
        Answer(true);
        Assert.Equal(20, Cam.x);
        Assert.True(Zone.isInParentsZone);
        Assert.True(Enabled("ParentsHeader_Settings") && Enabled("ParentsHeader_Close") && Enabled("ParentsZoneCollider"));
    }

    [Fact]
    public void SettingsButtonSlidesThePanelDownAndUp()
    {
        ToZone();
        Transform panel = GameObject.Find("SettingsHolder").transform;
        // The panel's resting y is read rather than fixed, and the slide is checked as a drop of
        // 0.8 to three decimal places.
        float top = panel.localPosition.y;
        Do("tap ParentsHeader_Settings", "wait 2");
        Assert.Equal(top - 0.8f, panel.localPosition.y, 3);
        Assert.True(Enabled("MusicButton") && Enabled("RestoreCollider"));
        Do("tap ParentsHeader_Settings", "wait 2");
        Assert.Equal(top, panel.localPosition.y, 3);
        Assert.False(Enabled("MusicButton"));
    }

    [Fact]
    public void FacebookButtonOpensTheStudioPage()
    {
        ToZone();
        Do("tap ParentsHeader_Facebook");
        // The OpenURL call is read back from the captured log text; only the URL's presence is
        // checked.
        Assert.Contains("OpenURL: https://www.facebook.com/ExampleKidsStudio", log.ToString());
    }

    [Fact]
    public void CloseButtonGoesBackToTheLobbyAndShutsTheZone()
    {
        ToZone();
        Do("tap ParentsHeader_Close", "wait 1");
        // Only x and y are compared, with z set to 0, so the camera's depth does not count.
        Assert.Equal(Vector3.zero, new Vector3(Cam.x, Cam.y, 0));
        Assert.False(Zone.isInParentsZone);
        // Find returns null for an inactive or destroyed object, so this holds whether the header
        // is hidden or removed.
        Assert.Null(GameObject.Find("ParentsHeader"));
        Assert.True(Enabled("PlayButton") && Enabled("Box2") && Enabled("parents_zone_sort_8"));
    }

    [Fact]
    public void MusicSwitchMutesAndUnmutesWithItsClip()
    {
        ToZone();
        Do("tap ParentsHeader_Settings", "wait 2", "tap MusicButton");
        // Index 0 is the music source. Its switch clip passes through "go to off" and reaches
        // "off" within a second, and the reverse happens on the second tap.
        Assert.True(Sources[0].mute);
        Assert.Equal("go to off", Seq("MusicButton"));
        Do("wait 1");
        Assert.Equal("off", Seq("MusicButton"));
        Do("tap MusicButton");
        Assert.False(Sources[0].mute);
        Assert.Equal("go to on", Seq("MusicButton"));
        Do("wait 1");
        Assert.Equal("on", Seq("MusicButton"));
    }

    [Fact]
    public void SettingsLabelsFollowThePlayersLanguage()
    {
        GameManager.instance.isEnglish = false;
        GameManager.instance.isGerman = true;
        ToZone();
        // With isGerman set and isEnglish cleared, each label's sprite must be the label name plus
        // _German, for example SettingsHeader_Music_German.
        foreach (string label in new[] { "SettingsHeader_Music", "SettingsHeader_SoundEffects", "SettingsHeader_Restore", "RestorePurchaseButton", "Banner_SeaPuzzle_Text" })
            Assert.Equal(label + "_German", GameObject.Find(label).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void MoreAppsHandleShowsThePromoPageWhoseBannerOpensTheStoreAfterTheQuestion()
    {
        Do("wait 6");
        // The more apps clip is absent before the handle is tapped; the tap then moves the camera
        // to x -20.
        Assert.Null(GameObject.Find("more_apps_GAF_sort_9"));
        Do("tap PNGMoreAppsHandle", "wait 1");
        Assert.Equal(-20, Cam.x);
        Do("tap BannerSeaPuzzleHolder", "wait 1");
        // The banner's collider stays off while its question is open and is back on once a right
        // answer has sent the store link.
        Assert.False(Enabled("BannerSeaPuzzleHolder"));
        Answer(true);
        Assert.Contains("OpenURL: http://app.appsflyer.com/", log.ToString());
        Assert.True(Enabled("BannerSeaPuzzleHolder"));
        Do("tap Banner_SeaPuzzle_Close", "wait 1");
        Assert.Equal(0, Cam.x);
        Assert.True(Enabled("PlayButton"));
    }

    [Fact]
    public void BoxesPlayTheirIntroThenLoop()
    {
        Do("wait 5");
        // After five seconds the lobby may still be loading, so time advances in 0.05 s steps
        // until the level name reads Lobby. A further 0.1 s then catches Box2 in its intro
        // sequence rather than after it.
        while (Application.loadedLevelName != "Lobby")
            Do("wait 0.05");
        Do("wait 0.1");
        Assert.Equal("box2 closed in", Seq("Box2"));
        Do("wait 1");
        GAFBoxLogic box = GameObject.Find("Box2").GetComponent<GAFBoxLogic>();
        // One second later the box reports looping, plays its loop sequence and its clip's wrap
        // mode is Loop.
        Assert.True(box.isLooping);
        Assert.Equal("box2 closed loop", Seq("Box2"));
        Assert.Equal(GAFWrapMode.Loop, box.GetComponent<GAFClip>().wrapMode);
    }

    [Fact]
    public void ZoneScrollsBetweenZeroAndTheLowerBoundAndSpringsBackPastEither()
    {
        ToZone();
        // The first drag settles at y -6.6. A larger one goes below -9.25 and springs back to
        // exactly -9.25 within two seconds. A drag the other way passes 0 and comes back to 0.
        Do("drag ParentsZoneCollider 20 2", "wait 2");
        Assert.Equal(-6.6f, Cam.y, 2);
        Do("drag ParentsZoneCollider 20 4.5");
        Assert.True(Cam.y < -9.25f);
        Do("wait 2");
        Assert.Equal(-9.25f, Cam.y, 3);
        Do("drag ParentsZoneCollider 20 -14");
        Assert.True(Cam.y > 0);
        Do("wait 2");
        Assert.Equal(0, Cam.y, 3);
    }

    [Fact]
    public void FailedQuestionLeavesTheZoneShut()
    {
        Do("wait 6", "tap parents_zone_sort_8", "wait 1");
        // A wrong answer removes the question without moving the camera or opening the zone, and
        // the lobby colliders come back on.
        Answer(false);
        Assert.Null(Object.FindObjectOfType<Question>());
        Assert.Equal(0, Cam.x);
        Assert.False(Zone.isInParentsZone);
        Assert.Null(GameObject.Find("ParentsHeader"));
        Assert.True(Enabled("PlayButton") && Enabled("Box1") && Enabled("parents_zone_sort_8"));
    }

    [Fact]
    public void EachSoundSwitchMutesByItsOwnState()
    {
        ToZone();
        Do("tap ParentsHeader_Settings", "wait 2", "tap MusicButton", "tap SoundEffectsButton");
        // With both switches off all three sources are muted. Turning sound effects back on
        // unmutes the creature and general sources (1 and 2) but leaves the music source muted.
        Assert.True(Sources.All(s => s.mute));
        Do("tap SoundEffectsButton");
        Assert.True(Sources[0].mute);
        Assert.False(Sources[1].mute || Sources[2].mute);
    }
}
