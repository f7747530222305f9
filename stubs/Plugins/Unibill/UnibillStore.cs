// Test seam of the Unibill stand-in: the store's side of billing, set only by tests (nothing in src/ or example/ calls it).
using System.Collections.Generic;

public static class UnibillStore
{
    // Purchases the store holds for this user; restoreTransactions delivers each of them.
    public static readonly List<string> Held = new List<string>();

    // The store's answer to the next initiatePurchase; it falls back to Fail after each purchase.
    public static PurchaseAnswer NextAnswer;

    // Set before the game starts: the biller answers Initialise only when the test calls Ready.
    public static bool HoldReady;

    public static void Ready(UnibillState state) { Unibiller.Ready(state); }

    public static void Hold(string itemId)
    {
        if (!Held.Contains(itemId)) Held.Add(itemId);
    }
}

public enum PurchaseAnswer { Fail, Accept, Cancel, Refund }
