/*
 * Plays the full-version lock through player commands. Locked items blink and raise the banner,
 * and a creature mixed from them stops in INAPP_CREATURE_LOCKED. The promo page asks a parental
 * question before any purchase or restore. UnibillStore stands in for the biller: NextAnswer picks
 * how the next purchase ends (Fail unless a test changes it), Hold marks a purchase as already
 * owned, and HoldReady with Ready keeps the biller unready and then releases it. These switches
 * must be set before Buy, the restore tap or a new Play.Setup for that step to see them.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.IAP;
using GAF.Core;
using UnityEngine;
using Xunit;
using S = Machine.MachineStates;

// Locked items, the parental question, buying the full version and restoring it, played through the example.
public class PurchaseTests : TestGame
{
    /// <summary>
    /// GameObject.Find skips inactive objects, so false covers both a missing and a deactivated
    /// object.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// Assumes the object is active and has a Collider2D; otherwise the call throws and the test
    /// errors.
    /// </summary>
    static bool Enabled(string name) { return GameObject.Find(name).GetComponent<Collider2D>().enabled; }

    static string Sequence(string name)
    {
        GAFBakedMovieClip clip = GameObject.Find(name).GetComponent<GAFBakedMovieClip>();
        return clip.sequenceIndexToName(clip.getCurrentSequenceIndex());
    }

    static bool Unlocked(Machine m)
    {
        // Reads the private field by reflection, so renaming it breaks these tests only at run
        // time, when GetField finds nothing.
        return (bool)typeof(Machine).GetField("fullVersionUnlocked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m);
    }

    // Clicks the right answer (the sum of the question's digits) or a wrong one among the three shown.
    void Answer(bool right)
    {
        string correct = "Button" + Object.FindObjectOfType<Question>().answer + "(Clone)";
        // The wrong choice is the first shown number whose object name differs from the correct
        // one.
        Do("click " + (right ? correct : Object.FindObjectsOfType<Number>().First(n => n.name != correct).name));
    }

    void ToLockedCreature()
    {
        ToMachine();
        Do("tap Elephant", "wait 2", "tap Bulb", "wait 2", "tap MixButton", "wait 5");
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);
    }

    /// <summary>
    /// Split yields one more piece than there are markers, so a log with one "INITIATING PURCHASE!"
    /// gives 2; only changes in this count matter.
    /// </summary>
    int Asked() { return log.ToString().Split("INITIATING PURCHASE!").Length; }

    // The page and the right answer: the purchase is asked for.
    void Buy()
    {
        Do("tap FullVerPromoPage(Clone)", "wait 1");
        // Counts markers before answering, so the loop can tell a new purchase request from an
        // earlier one in the same test.
        int asked = Asked();
        Answer(true);
        // Steps at most 120 frames waiting for the new marker; if it never comes, the Connecting
        // check below fails instead of hanging.
        for (int i = 0; i < 120 && Asked() == asked; i++) Host.Step();
        Assert.True(Active("Connecting"));
        Do("wait 1");
    }

    [Fact]
    public void LockedItemBlinksPopsTheBannerAndLocksItsCreature()
    {
        ToMachine();
        Assert.True(Active("ElephantLock"));
        Do("tap Elephant");
        Assert.Equal("blink", Sequence("ElephantLock"));
        Do("wait 2");
        Assert.True(Active("FullVersionAd") && Active("Eng_Ad") && !Active("Heb_Ad"));
        Do("tap Bulb", "wait 2", "tap MixButton", "wait 5");
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);
        // Closing the banner lets the machine leave the locked state and return to choosing after
        // the wait.
        Do("tap FullVersionAdXButton", "wait 8");
        Assert.Equal(S.NORMAL_CHOOSING, Machine.currMachineStates);
    }

    [Fact]
    public void ParentalQuestionOpensTheParentsZoneAfterTheFadeAndItsCloseButtonCancels()
    {
        // The six seconds pass the brand screen; closing the question must leave no window and
        // re-enable the play button.
        Do("wait 6", "tap parents_zone_sort_8", "wait 1", "click CloseButton", "wait 1");
        Assert.False(Active("PCWindow"));
        Assert.True(Enabled("PlayButton"));
        Do("tap parents_zone_sort_8", "wait 1");
        Answer(true);
        // A right answer does not succeed at once: success is logged only after the one-second
        // wait.
        Assert.DoesNotContain("Parental_Success", log.ToString());
        Do("wait 1");
        Assert.Contains("Parental_Success", log.ToString());
        Assert.Equal(20, Camera.main.transform.position.x);
    }

    [Fact]
    public void FailedPurchaseGivesThePageBackInTheBannersState()
    {
        ToLockedCreature();
        Do("tap FullVersionAd", "wait 1");
        Buy();
        Assert.True(Active("PurchaseFailed"));
        // The page's collider is off while the failure popup shows and back on once Dim dismisses
        // the popup.
        Assert.False(Enabled("FullVerPromoPage(Clone)"));
        Do("click Dim", "wait 1");
        Assert.False(Active("IAPCanvas"));
        Assert.True(Enabled("FullVerPromoPage(Clone)"));
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);
        Do("tap CloseButton", "wait 1");
        Assert.False(Active("FullVerPromoPage(Clone)"));
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);
    }

    [Fact]
    public void AcceptedPurchaseUnlocksEverythingAndReleasesTheCreature()
    {
        ToLockedCreature();
        // Set before Buy so the store accepts this purchase instead of the default Fail.
        UnibillStore.NextAnswer = PurchaseAnswer.Accept;
        Do("tap FullVersionAd", "wait 1");
        Buy();
        Assert.True(Active("PurchaseSucceed"));
        Do("click Dim", "wait 3");
        Assert.False(Active("ElephantLock") || Active("BulbLock") || Active("FullVerPromoPage(Clone)"));
        // After three seconds the released creature may still be waiting to jump or already
        // playing, so either state passes.
        Assert.Contains(Machine.currMachineStates, new[] { S.WAITING_FOR_CREATURE_JUMP, S.CREATURE_PLAY_MODE });
        Assert.True(Unlocked(Machine));
    }

    [Fact]
    public void RestoringAHeldPurchaseUnlocksTheMachine()
    {
        // The store holds the full version as owned before the restore is asked for.
        UnibillStore.Hold(GameManager.instance.IAPEventName);
        Do("wait 6", "tap parents_zone_sort_8", "wait 1");
        Answer(true);
        Do("wait 2", "tap ParentsHeader_Settings", "wait 1", "tap RestoreCollider", "wait 1");
        Assert.True(Active("RestoreSucceed"));
        Assert.True(GameManager.instance.getMachineRestore());
        // Emptied before the machine starts, so the unlock seen there comes from the restore and
        // not from the store check that unlocks a held purchase at start.
        UnibillStore.Held.Clear();
        Do("click Dim", "wait 1", "tap ParentsHeader_Close", "wait 1", "tap PlayButton", "wait 7");
        Assert.False(Active("ElephantLock"));
        Assert.True(Unlocked(Machine));
    }

    [Fact]
    public void PurchaseHeldByTheStoreUnlocksTheMachineAtItsStart()
    {
        UnibillStore.Hold(GameManager.instance.IAPEventName);
        ToMachine();
        Assert.False(Active("ElephantLock"));
        Assert.True(Unlocked(Machine));
    }

    [Fact]
    public void WrongAnswerFailsTheGate()
    {
        ToLockedCreature();
        Do("tap FullVersionAd", "wait 1", "tap FullVerPromoPage(Clone)", "wait 1");
        Answer(false);
        Do("wait 1");
        Assert.DoesNotContain("Parental_Success", log.ToString());
        Assert.DoesNotContain("INITIATING PURCHASE!", log.ToString());
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);
    }

    [Fact]
    public void RestoreThatDeliversNothingReadsAsFailed()
    {
        Do("wait 6", "tap parents_zone_sort_8", "wait 1");
        Answer(true);
        Do("wait 2", "tap ParentsHeader_Settings", "wait 1", "tap RestoreCollider", "wait 1");
        Assert.True(Active("RestoreFailed"));
        Assert.False(Enabled("ParentsZoneCollider"));
        Do("click Dim", "wait 1");
        Assert.Contains("LOBBY RESTORED!!!! False", log.ToString());
        Assert.True(Enabled("ParentsZoneCollider") && Enabled("RestoreCollider"));
        Assert.False(GameManager.instance.getMachineRestore());
    }

    // What the IAP manager tells a purchaser, in order.
    class Purchaser : IPurchaser
    {
        /// <summary>
        /// Each callback appends one entry, so the list shows which callbacks came and in what
        /// order.
        /// </summary>
        public readonly List<string> heard = new List<string>();
        public void onPurchaseComplete(Unibill.PurchaseEvent item) { heard.Add("complete"); }
        public void onPurchaseFailed(Unibill.PurchaseFailedEvent item) { heard.Add("failed"); }
        public void onPurchaseCancelled(PurchasableItem item) { heard.Add("cancelled"); }
        public void onPurchaseRefunded(PurchasableItem item) { heard.Add("refunded"); }
        public void onTransactionsRestored(bool isRestored) { heard.Add("restored " + isRestored); }
    }

    [Fact]
    public void PurchaseHeldForTheBillerFailsWhenItFailsAndSoDoesALaterOne()
    {
        UnibillStore.HoldReady = true;
        // Restarts the run so it begins with the biller unready; the purchase below is queued, not
        // started.
        Play.Setup(saves);
        ToLockedCreature();
        Do("tap FullVersionAd", "wait 1", "tap FullVerPromoPage(Clone)", "wait 1");
        Answer(true);
        Do("wait 1");
        Assert.Contains("PURCHASE QUEUED!", log.ToString());
        Assert.True(Active("Connecting"));
        // Releasing the biller with an error fails the queued purchase, and a purchase asked for
        // afterwards fails too.
        UnibillStore.Ready(UnibillState.CRITICAL_ERROR);
        Do("wait 1");
        Assert.True(Active("PurchaseFailed"));
        Do("click Dim", "wait 1");
        Assert.False(Active("IAPCanvas"));
        Assert.Equal(S.INAPP_CREATURE_LOCKED, Machine.currMachineStates);

        Do("tap FullVerPromoPage(Clone)", "wait 1");
        Answer(true);
        Do("wait 1");
        Assert.True(Active("PurchaseFailed"));
    }

    [Fact]
    public void RequestsHeldForTheBillerRunOneAtATimeEachToItsPurchaser()
    {
        UnibillStore.HoldReady = true;
        Play.Setup(saves);
        Do("wait 1");
        Purchaser first = new Purchaser(), second = new Purchaser(), restorer = new Purchaser();
        IAPManager.instance.Purchase(first, GameManager.instance.IAPEventName);
        IAPManager.instance.Purchase(second, GameManager.instance.IAPEventName);
        IAPManager.instance.RestorePurchases(restorer);
        // Once ready, the queue runs in order: each purchase fails with the default answer, and
        // its popup must be dismissed before the next one starts.
        UnibillStore.Ready(UnibillState.SUCCESS);
        foreach (Purchaser p in new[] { first, second })
        {
            Do("wait 1");
            Assert.True(Active("PurchaseFailed"));
            // A purchaser hears of the failure only when its popup is dismissed.
            Assert.Empty(p.heard);
            Do("click Dim", "wait 1");
            Assert.Equal(new[] { "failed" }, p.heard);
        }
        Assert.True(Active("RestoreFailed"));
        Do("click Dim", "wait 1");
        Assert.Equal(new[] { "restored False" }, restorer.heard);
        Assert.False(Active("IAPCanvas"));
    }

    [Theory]
    [InlineData(PurchaseAnswer.Fail)]
    [InlineData(PurchaseAnswer.Cancel)]
    [InlineData(PurchaseAnswer.Refund)]
    public void CancelledFailedOrRefundedPurchasePutsBackTheSavedState(PurchaseAnswer answer)
    {
        ToMachine();
        Do("tap Elephant", "wait 2", "tap Bulb", "wait 2", "tap FullVersionAd", "wait 1");
        Assert.Equal(S.PROCESS_MODE_NO_TOUCH, Machine.currMachineStates);
        UnibillStore.NextAnswer = answer;
        Buy();
        // Only a failure shows a popup to dismiss; cancel and refund close the purchase without
        // one.
        if (answer == PurchaseAnswer.Fail) Do("click Dim", "wait 1");
        Assert.False(Active("IAPCanvas"));
        Assert.True(Enabled("FullVerPromoPage(Clone)"));
        // Each outcome returns the machine to the state it was in when the banner was tapped.
        Assert.Equal(S.WAITING_FOR_MIX, Machine.currMachineStates);
    }
}
