/*
 * Plays the machine scene through scripted taps and hand-built mouse gestures, and checks
 * Machine's state enum, set index and stored counters. The helpers read the creature's current GAF
 * sequence and the clip name on SoundManager's second AudioSource. They also write Machine's
 * private mix counter by reflection and feed a press, hold, drag and release through Host one step
 * at a time. The tests cover the full choose, mix, play and return path, calls ignored in the
 * wrong state, the automatic set change and when it is skipped, and how drag direction, length and
 * a hold before it pick the creature's gesture.
 */
using System.Reflection;
using GAF.Core;
using UnityEngine;
using Xunit;
using S = Machine.MachineStates;

// The machine: choose, mix, play with the creature, bring it back, and the rules these rest on.
public class MachineTests : TestGame
{
    /// <summary>
    /// Mixing Sheep with Bulb gives this clone, just as Snail with Bulb gives DragSnailBulb(Clone)
    /// in the first test.
    /// </summary>
    const string Creature = "DragSheepBulb(Clone)";
    /// <summary>
    /// One whole round: choose two items, mix, tap the creature out, pull the slot handle and wait
    /// for the machine to reset. Each round adds one counted mix.
    /// </summary>
    static readonly string[] MixOnce = { "tap Sheep", "wait 2", "tap Bulb", "wait 2", "tap MixButton", "wait 6.2",
        "tap " + Creature, "wait 2.5", "tap SlotHandle", "wait 7" };

    static string Seq(GameObject creature)
    {
        GAFBakedMovieClip clip = creature.GetComponent<GAFBakedMovieClip>();
        return clip.sequenceIndexToName(clip.getCurrentSequenceIndex());
    }

    /// <summary>
    /// Index 1 is the creature source, and its clip name is the creature's last sound, for example
    /// "Left" after a left drag.
    /// </summary>
    static string CreatureSound() { return SoundManager.instance.GetComponents<AudioSource>()[1].clip.name; }

    // Mixes counted toward the automatic set change (kept by the machine only).
    static void CountedMixes(int n)
    {
        // The counter is a private instance field, so it is written through reflection; GetField
        // gives null if no field has this name, and SetValue then throws.
        typeof(Machine).GetField("changeSetCombinationCounterChecker", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Machine, n);
    }

    // Presses the creature, holds it still for some seconds, moves it by (dx, dy) and lets go.
    static void Gesture(GameObject creature, float hold, float dx, float dy)
    {
        Vector3 at = creature.transform.position;
        // The offset is given in world units and turned into screen points through the main
        // camera, for both the start and the end of the drag.
        Vector3 from = Camera.main.WorldToScreenPoint(at), to = Camera.main.WorldToScreenPoint(at + new Vector3(dx, dy, 0));
        // The loop runs while i is below 3 + hold × 60: with hold 1.2 that is 3 + 72, so 75
        // pressed, still steps; with hold 0 it is 3.
        for (int i = 0; i < 3 + hold * 60; i++) { Host.SetMouse(from, true); Host.Step(); }
        // Ten steps carry the pressed mouse from start to end in even tenths, landing exactly on
        // the end point at i = 10.
        for (int i = 1; i <= 10; i++) { Host.SetMouse(Vector3.Lerp(from, to, i / 10f), true); Host.Step(); }
        // The button is released at the end point, and one more step lets the release be read.
        Host.SetMouse(to, false);
        Host.Step();
    }

    [Fact]
    public void ChooseMixPlayWithTheCreatureAndBringItBack()
    {
        ToMachine();
        Do("tap Snail", "wait 2", "tap Bulb", "wait 2");
        Assert.Equal(S.WAITING_FOR_MIX, Machine.currMachineStates);
        Do("tap MixButton", "wait 6.2");
        Assert.Equal(S.WAITING_FOR_CREATURE_JUMP, Machine.currMachineStates);
        GameObject creature = GameObject.Find("DragSnailBulb(Clone)");
        // A GameObject compares as false once destroyed or absent, so after the mix Snail can no
        // longer be found by name.
        Assert.False(GameObject.Find("Snail"));
        Assert.Equal("TerrainNight", GameObject.Find("AltTerrainHolder").GetComponent<SpriteRenderer>().sprite.name);

        Do("tap DragSnailBulb(Clone)", "wait 2.5");  // it would jump by itself only at 9.3 s
        Assert.Equal(S.CREATURE_PLAY_MODE, Machine.currMachineStates);
        Assert.True(Object.FindObjectOfType<ShadowScript>().GetComponent<MeshRenderer>().enabled);
        Gesture(creature, 0, -0.6f, 0);
        Assert.Equal("left", Seq(creature));
        Assert.Equal("Left", CreatureSound());

        Do("tap SlotHandle", "wait 6");
        Assert.Equal(S.NORMAL_CHOOSING, Machine.currMachineStates);
        // The held reference tests false because Unity treats a destroyed object as false even
        // while C# still holds it.
        Assert.False(creature);
        Assert.Null(Object.FindObjectOfType<ShadowScript>());
        // After the return, Snail and Bulb sit at x 3.6 and -4.1, checked to two decimal places.
        Assert.Equal(3.6f, GameObject.Find("Snail").transform.position.x, 2);
        Assert.Equal(-4.1f, GameObject.Find("Bulb").transform.position.x, 2);
    }

    [Fact]
    public void MixesOnlyWhenWaitingForMixReturnsOnlyInPlayModeAndKeepsTheCount()
    {
        // The stored counter starts at 41, so the one mix in this test should leave 42 both in
        // PlayerPrefs and in GameManager's string.
        PlayerPrefs.SetInt("combinationsCounter", 41);
        ToMachine();
        // Called in FIRST_CHOOSING, MixingTheItems leaves the state unchanged; so does a single
        // chosen item.
        Machine.MixingTheItems();
        Assert.Equal(S.FIRST_CHOOSING, Machine.currMachineStates);
        Do("tap Sheep", "wait 2");
        Assert.Equal(S.FIRST_CHOOSING, Machine.currMachineStates);
        Do("tap Bulb", "wait 2");
        // ReturnTheCreature while waiting for a mix changes nothing either.
        Machine.ReturnTheCreature();
        Assert.Equal(S.WAITING_FOR_MIX, Machine.currMachineStates);

        // After tapping Gear and waiting 6.2 s, the machine is in the creature-jump wait, as after
        // MixButton in the first test.
        Do("tap Gear", "wait 6.2");
        Assert.Equal(S.WAITING_FOR_CREATURE_JUMP, Machine.currMachineStates);
        // Both calls are ignored while the creature waits to jump: the state stays put, and the
        // counter is 42, not 43, so no second mix was counted.
        Machine.MixingTheItems();
        Machine.ReturnTheCreature();
        Assert.Equal(S.WAITING_FOR_CREATURE_JUMP, Machine.currMachineStates);
        Assert.Equal(42, PlayerPrefs.GetInt("combinationsCounter"));
        Assert.Equal("42", GameManager.instance.machineGlobalCombinationsCounterStr);

        // One item alone slides in without a state change; the second starts the choosing.
        Do("wait 2.5", "tap SlotHandle", "wait 7", "tap Snail", "wait 2");
        Assert.Equal(S.NORMAL_CHOOSING, Machine.currMachineStates);
        Do("tap Guitar", "wait 2");
        Assert.Equal(S.WAITING_FOR_MIX, Machine.currMachineStates);
    }

    [Fact]
    public void ChangesTheSetByItselfAtTenMixesThenAtFive()
    {
        ToMachine();
        // Nine counted mixes plus this round make ten, which moves from set 0 to set 1 and puts
        // Bee and Accordion into the item positions.
        CountedMixes(9);
        Do(MixOnce);
        Assert.Equal(1, Machine.currSetIndex);
        Assert.Equal(S.NORMAL_CHOOSING, Machine.currMachineStates);
        Assert.Equal(3.6f, GameObject.Find("Bee").transform.position.x, 2);
        Assert.Equal(-4.1f, GameObject.Find("Accordion").transform.position.x, 2);

        // A manual change brings set 0 back. After it, four counted mixes plus one round are
        // enough, so the threshold is now five.
        Machine.UserChangeTheSetNormalMode();
        Do("wait 2");
        Assert.Equal(0, Machine.currSetIndex);
        CountedMixes(4);
        Do(MixOnce);
        Assert.Equal(1, Machine.currSetIndex);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KeepsTheSetWithTheFullVersionOrWithASingleSet(bool fullVersion)
    {
        // Both cases reach ten counted mixes, yet the set stays at 0. In one case the full version
        // (GameManager's IAP event name) is held in the store; in the other the game has only one
        // set.
        if (fullVersion)
        {
            UnibillStore.Hold(GameManager.instance.IAPEventName);
            ToMachine();
        }
        else
        {
            Do("wait 6");
            // numOfSets is set after the lobby's six seconds but before PlayButton, so the machine
            // opens with one set.
            GameManager.instance.numOfSets = 1;
            Do("tap PlayButton", "wait 7");
        }
        CountedMixes(9);
        Do(MixOnce);
        Assert.Equal(0, Machine.currSetIndex);
        Assert.Equal(S.NORMAL_CHOOSING, Machine.currMachineStates);
    }

    [Fact]
    public void CreatureGestureIsChosenByDragDirectionAndHold()
    {
        ToMachine();
        Do("tap Sheep", "wait 2", "tap Bulb", "wait 2", "tap MixButton", "wait 9");
        Assert.Equal(S.CREATURE_PLAY_MODE, Machine.currMachineStates);
        GameObject creature = GameObject.Find(Creature);
        // Moves of 0.6 to the right, up and down give right, up and down. For down, the sound is
        // read as the last one-shot on the third source rather than from the creature source's
        // clip.
        Gesture(creature, 0, 0.6f, 0);
        Assert.Equal("right", Seq(creature));
        Gesture(creature, 0, 0, 0.6f);
        Assert.Equal("up", Seq(creature));
        Assert.Equal("Up", CreatureSound());
        Gesture(creature, 0, 0, -0.6f);
        Assert.Equal("Down", SoundManager.instance.GetComponents<AudioSource>()[2].lastOneShot.name);
        Gesture(creature, 0, 0.4f, 0);  // too short a move: a tap
        Assert.Contains(Seq(creature), new[] { "tap1", "tap2", "normal" });
        Gesture(creature, 1.2f, -0.6f, 0);  // held over a second: a tap, before the move
        Assert.Contains(Seq(creature), new[] { "tap1", "tap2", "normal" });
    }
}
