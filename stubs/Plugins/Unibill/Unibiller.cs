// Stand-in for the Unibill billing plug-in: no store can be reached here, so it answers unpaid. Initialise reports
// ready (unless a test holds that answer); initiatePurchase fails; restore delivers what the store holds (nothing
// unless a test put it there). See UnibillStore. Events arrive on a later frame, as from a store.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }
        public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
    }

    public class PurchaseFailedEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }
        public string Message { get; private set; }
        public PurchaseFailedEvent(PurchasableItem item, string message) { PurchasedItem = item; Message = message; }
    }
}

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public string Id { get; private set; }
    public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseRefunded;
    public static event Action<bool> onTransactionsRestored;

    public static void Initialise(List<PurchasableItem> runtimeItems = null)
    {
        if (!UnibillStore.HoldReady) Ready(UnibillState.SUCCESS);
    }

    internal static void Ready(UnibillState state) { Later(() => Raise(onBillerReady, state)); }

    public static void initiatePurchase(string itemId, string developerPayload = "")
    {
        var item = new PurchasableItem(itemId);
        PurchaseAnswer answer = UnibillStore.NextAnswer;
        UnibillStore.NextAnswer = PurchaseAnswer.Fail;
        if (answer == PurchaseAnswer.Accept)
        {
            UnibillStore.Hold(itemId);
            Later(() => Raise(onPurchaseCompleteEvent, new Unibill.PurchaseEvent(item)));
        }
        else if (answer == PurchaseAnswer.Cancel) Later(() => Raise(onPurchaseCancelled, item));
        else if (answer == PurchaseAnswer.Refund) Later(() => Raise(onPurchaseRefunded, item));
        else Later(() => Raise(onPurchaseFailed, new Unibill.PurchaseFailedEvent(item, "The store cannot be reached")));
    }

    public static void restoreTransactions()
    {
        Later(() =>
        {
            foreach (string id in UnibillStore.Held.ToArray()) Raise(onPurchaseCompleteEvent, new Unibill.PurchaseEvent(new PurchasableItem(id)));
            Raise(onTransactionsRestored, true);
        });
    }

    public static int GetPurchaseCount(string itemId) { return UnibillStore.Held.Contains(itemId) ? 1 : 0; }

    public static void clearTransactions() { UnibillStore.Held.Clear(); }

    // Handlers whose object no longer exists (the world was reset) are skipped.
    static void Raise<T>(Action<T> handlers, T arg)
    {
        if (handlers == null) return;
        foreach (Action<T> h in handlers.GetInvocationList())
            if (!(h.Target is UnityEngine.Object o) || o != null) h(arg);
    }

    static UnibillFrames frames;

    static void Later(Action action)
    {
        if (frames == null)
        {
            var go = new GameObject("Unibiller");
            UnityEngine.Object.DontDestroyOnLoad(go);
            frames = go.AddComponent<UnibillFrames>();
        }
        frames.pending.Add(action);
    }
}

// Runs the biller's answers on the next frame.
internal class UnibillFrames : MonoBehaviour
{
    internal readonly List<Action> pending = new List<Action>();

    void Update()
    {
        Action[] now = pending.ToArray();
        pending.Clear();
        foreach (Action a in now) a();
    }
}
