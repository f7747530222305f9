/*
 * Checks the share lock on Sheep. A saved list marks it share-locked, tapping it blinks its
 * overlay, and a creature mixed from it stops in FACEBOOK_CREATURE_LOCKED until a share succeeds.
 * The share banner asks the parental question first. With no signed-in user the share is refused
 * and the lock stays; with one, the overlay goes and the machine carries on. A kept share flag
 * opens the lock at the next start.
 */
using System.Collections.Generic;
using System.Linq;
using GAF.Core;
using UnityEngine;
using Xunit;

// The share-locked item: its banner, the parental question, the refused and the accepted share.
public class ShareTests : TestGame
{
    // A saved lottery list makes Sheep share-locked; the game restarts on these saves into the machine.
    void SheepShareLocked(bool shared = false)
    {
        // Play.Setup reuses the same saves folder, so the new run reads this list and the flag set
        // below.
        GameManager.instance.Save("test", new List<KeyValuePair<string, bool>> { new("Sheep", true) });
        if (shared)
            PlayerPrefs.SetInt("isFacebookShared", 1337);
        Play.Setup(saves);
        ToMachine();
    }

    // Taps the share banner and clicks the right (or a wrong) answer to the parental question.
    void Answer(bool right)
    {
        Do("tap FacebookAd", "wait 2");
        // The question blocks machine touches while it is open.
        Assert.Equal(Machine.MachineStates.PROCESS_MODE_NO_TOUCH, Machine.currMachineStates);
        string correct = "Button" + Object.FindObjectOfType<Question>().answer + "(Clone)";
        Do("click " + (right ? correct : Object.FindObjectsOfType<Number>().First(n => n.name != correct).name), "wait 2");
    }

    [Fact]
    public void ShareIsRefusedWithoutAUserAndOpensTheShareLocksWithOne()
    {
        SheepShareLocked();
        GameObject overlay = GameObject.Find("SheepFacebook");
        Assert.NotNull(overlay);
        Assert.Null(GameObject.Find("SnailFacebook"));
        Do("tap Sheep", "wait 0.2");
        GAFBakedMovieClip blink = overlay.GetComponent<GAFBakedMovieClip>();
        Assert.Equal("blink", blink.sequenceIndexToName(blink.getCurrentSequenceIndex()));
        Do("wait 2", "tap Bulb", "wait 3", "tap MixButton", "wait 8");
        Assert.Equal(Machine.MachineStates.FACEBOOK_CREATURE_LOCKED, Machine.currMachineStates);

        Answer(true);
        // TestGame starts every test signed out, so the share is refused and nothing unlocks.
        Assert.Contains("login refused", log.ToString());
        Assert.Equal(Machine.MachineStates.FACEBOOK_CREATURE_LOCKED, Machine.currMachineStates);
        Assert.True(overlay.activeSelf);

        FacebookShare.SignInForTest(true);
        Answer(true);
        Assert.False(overlay.activeSelf);
        // The accepted share stores the same value that SheepShareLocked(shared: true) writes
        // before a restart.
        Assert.Equal(1337, PlayerPrefs.GetInt("isFacebookShared"));
        Do("wait 3");
        Assert.Contains("WAITING_FOR_CREATURE_JUMP", log.ToString());
        Assert.Equal(Machine.MachineStates.CREATURE_PLAY_MODE, Machine.currMachineStates);
    }

    [Fact]
    public void WrongAnswerLeavesTheMachineWhereItWasWithoutLoggingIn()
    {
        SheepShareLocked();
        Do("tap Sheep", "wait 2");
        Assert.Equal(Machine.MachineStates.FIRST_CHOOSING, Machine.currMachineStates);
        Answer(false);
        Assert.Equal(Machine.MachineStates.FIRST_CHOOSING, Machine.currMachineStates);
        // A wrong answer reaches no share code, so nothing mentioning FacebookShare is logged.
        Assert.DoesNotContain("FacebookShare", log.ToString());
        Assert.NotNull(GameObject.Find("SheepFacebook"));
    }

    [Fact]
    public void KeptShareKeepsTheShareLocksOpenAfterARestart()
    {
        SheepShareLocked(shared: true);
        Assert.Null(GameObject.Find("SheepFacebook"));
        Assert.Null(GameObject.Find("SheepLock"));
        Do("tap Sheep", "wait 2");
        // With the share kept, tapping Sheep raises no share banner.
        Assert.Null(GameObject.Find("FacebookAd"));
    }
}
