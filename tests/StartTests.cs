/*
 * Checks start-up from the brand screen through the lobby to the machine scene and back. It also
 * checks what one run leaves in PlayerPrefs for the next. Each test starts on the brand screen
 * that TestGame sets up, and a second Play.Setup on the same saves folder acts as a second run of
 * the game.
 */
using System;
using System.Globalization;
using GAF.Core;
using UnityEngine;
using Xunit;

// The start (issue 3): brand screen, lobby, the machine scene and back, sessions kept across runs.
public class StartTests : TestGame
{
    [Fact]
    public void BrandScreenInitsTheGameAndOpensTheLobbyAtClipFrame162()
    {
        GAFBakedMovieClip brand = GameObject.Find("PangolinBrandScreen").GetComponent<GAFBakedMovieClip>();
        Do("wait 0.5");
        Assert.True(brand.isPlaying());
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.lastOneShot != null && s.lastOneShot.name == "Pangolin_Logo");
        // Half a second in, the brand screen has already readied purchases, counted the session
        // and started analytics.
        Assert.True(GameManager.instance.isIAPReady);
        Assert.Equal(1, PlayerPrefs.GetInt("sessionsCounter"));
        Assert.True(Analytics.Flurry.Instance.sessionStarted);
        Assert.Contains(Analytics.Flurry.Instance.loggedEvents, e => e.Key == "GameLoaded");

        // Steps frame by frame until the clip reaches frame 162 or ten seconds of game time pass,
        // checking that the scene has not changed early; the lobby must be loaded right after.
        while (brand.getCurrentFrameNumber() < 162 && Time.time < 10)
        {
            Assert.Equal("BrandScreen", Application.loadedLevelName);
            Host.Step();
        }
        Assert.Equal("Lobby", Application.loadedLevelName);
        Host.Step();   // the lobby's Start
        Assert.True(Plays("Mix_intro_music"));

        SpriteRenderer brandImage = GameObject.Find("PangolinBrandStatic").GetComponent<SpriteRenderer>();
        float playY = GameObject.Find("PlayButton").transform.position.y;
        Do("wait 0.25");
        // A quarter second later the brand image is partway through fading and the play button has
        // moved up; by 0.75 seconds the image is gone.
        Assert.InRange(brandImage.color.a, 0.01f, 0.99f);
        Assert.True(GameObject.Find("PlayButton").transform.position.y > playY);
        Do("wait 0.5");
        Assert.Null(GameObject.Find("PangolinBrandStatic"));
    }

    [Fact]
    public void PlayOpensThePreloadedMachineSceneAndHidesTheLobby()
    {
        Do("wait 6");
        // No machine exists in the lobby before Play is tapped.
        Assert.Null(Machine);
        ToMachine();
        Assert.Equal(GameManager.instance.GetMachineScene(), Application.loadedLevelName);
        Assert.Null(GameObject.Find("PlayButton"));
        Assert.Null(GameObject.Find("Lobby"));
        Assert.True(Plays("Mix_bg_music"));
        Assert.False(Plays("Mix_intro_music"));
        Vector3 sheep = Camera.main.WorldToScreenPoint(GameObject.Find("Sheep").transform.position);
        Assert.InRange(sheep.x, Screen.width / 2, Screen.width);
    }

    [Fact]
    public void HomeFadesToTheLobbyAndPlayReusesTheKeptMachine()
    {
        ToMachine();
        Machine machine = Machine;
        Do("drag Sheep -1.1 -0.2", "wait 3");
        // After dragging only Sheep the home button is not clickable, so Execute is called
        // directly to expect the error that Do would fail on.
        Assert.StartsWith("error", Play.Execute("click HomeButton"));
        Do("drag Bulb -1.1 -0.2", "wait 3", "click HomeButton", "wait 2");
        Assert.Null(Machine);
        Assert.Equal("Lobby Camera", Camera.main.name);
        Assert.NotNull(GameObject.Find("PlayButton"));
        Assert.True(Plays("Mix_intro_music"));

        Do("tap PlayButton", "wait 4");
        // Play again finds the very same Machine instance, not a reloaded one.
        Assert.Same(machine, Machine);
        Assert.Equal(Machine.MachineStates.FIRST_CHOOSING, Machine.currMachineStates);
        Assert.Null(GameObject.Find("PlayButton"));
        Assert.True(Plays("Mix_bg_music"));
        Assert.Equal(1, Logged("CHECKING FOR PURCHASESSSSSTART"));   // Machine.Start: the scene loaded once
        Assert.Equal(1, Logged("CHECKING FOR PURCHASES"));           // ActivatingTheMachine
    }

    [Fact]
    public void ASecondRunCountsASecondSession()
    {
        Do("wait 1");
        Play.Setup(saves);
        // The counter rises only on the new run's first frame: it is still 1 right after Setup and
        // 2 a second later.
        Assert.Equal(1, PlayerPrefs.GetInt("sessionsCounter"));
        Do("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("sessionsCounter"));
    }

    [Fact]
    public void ASecondRunAfterTheRegionChangedCountsTheDaysSinceTheFirst()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // The first run stores its date under the Thai culture, whose default calendar is
            // Buddhist; the second run reads it under en-US and must still count zero days.
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            Do("wait 1");
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Play.Setup(saves);
            Do("wait 1");
            Assert.Equal("0", GameManager.instance.daysSinceOpenedStr);
            Assert.Equal(2, PlayerPrefs.GetInt("sessionsCounter"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
