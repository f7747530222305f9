/*
 * Runs in-app purchases and restores through Unibiller and shows a modal overlay for each request.
 * Init loads the canvas and subscribes to the biller's events. Purchase and RestorePurchases fade
 * the overlay in with a connecting image, and the event handlers swap that image for a result
 * image. A tap passed to onPressed fades the overlay out, and Finish then reports the stored
 * result to the current purchaser and replays the next request held from before the biller was
 * ready. Cancels, refunds and events during a restore reach the purchaser at once instead. Init
 * must run before Purchase or RestorePurchases, since both use the canvas it creates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Resources.IAP;

/// <summary>
/// Singleton that wraps Unibill and owns the connecting/result overlay. Calls made before the
/// biller is ready are held and replayed, one at a time, once it answers.
/// </summary>
public class IAPManager : MonoBehaviour {

    /// <summary>
    /// Pairs a held purchase request with the purchaser to notify, so the queue can replay it
    /// through Purchase.
    /// </summary>
    private struct IAPPurchase{
        public IPurchaser purchaser;        
        public string IAPID;
        public IAPPurchase(IPurchaser purchaser, string IAPID){
            this.purchaser = purchaser;
            this.IAPID = IAPID;
        }
    }

    /// <summary>
    /// Outcome shown by the overlay, kept from the biller event until Finish reports it.
    /// PURCHASE_NOT_FINISHED means no outcome yet, so onPressed ignores taps.
    /// </summary>
    private enum PurchaseResult{
        PURCHASE_SUCCEEDED,
        PURCHASE_FAILED,
        PURCHASE_CANCELLED,
        PURCHASE_REFUNDED,
        PURCHASE_RESTORE_SUCCEEDED,
        PURCHASE_RESTORE_FAILED,
        PURCHASE_NOT_FINISHED
    }

    /// <summary>
    /// Backing field for instance, set on first access.
    /// </summary>
    private static IAPManager _instance = null;

    /// <summary>
    /// Returns an IAPManager found in the scene if there is one. Otherwise it creates one on a new
    /// GameObject that DontDestroyOnLoad keeps across scene loads. A scene instance that is found
    /// is used as it is.
    /// </summary>
    public static IAPManager instance{
        get{
            if(IAPManager._instance == null){
                IAPManager._instance = GameObject.FindObjectOfType(typeof(IAPManager)) as IAPManager;
                
                if(IAPManager._instance == null){
                    GameObject obj = new GameObject("IAPManager");
                    GameObject.DontDestroyOnLoad(obj);

                    IAPManager._instance = obj.AddComponent<IAPManager>();
                }
            }
            return IAPManager._instance;
        }
    }

    /// <summary>
    /// Set true only by OnBillerReady on SUCCESS. Until then Purchase and RestorePurchases hold
    /// requests instead of calling the biller.
    /// </summary>
    private bool isReady;
    /// <summary>
    /// Set when the biller reports a state other than SUCCESS: requests then fail at once.
    /// </summary>
    private bool isFailed;
    /// <summary>
    /// Multicast delegate. Init adds to it, so handlers added through AddOnInitialized before Init
    /// are kept.
    /// </summary>
    private Action<bool> onInitializeFuncs;
    /// <summary>
    /// Purchases requested before the biller is ready, replayed in request order once it succeeds,
    /// one at a time (see ReplayHeldRequest).
    /// </summary>
    private Queue<IAPPurchase> purchasesQueue;
    /// <summary>
    /// Only one pending restore is kept. A second request before ready overwrites the first
    /// purchaser. It is replayed after the held purchases.
    /// </summary>
    private IPurchaser waitingRestorer;
    /// <summary>
    /// Purchaser whose request the overlay is serving; it gets the direct callbacks and Finish's
    /// report. It is set when a request reaches the biller or fails, not when it is queued, and it
    /// is not cleared after Finish.
    /// </summary>
    private IPurchaser curPurchaser;

    /// <summary>
    /// True from the start of a closing fade until Finish, so onPressed cannot start a second
    /// fade-out. The opening fade does not set it.
    /// </summary>
    private bool fading;
    private PurchasableItem lastPurchaseableItem;
    /// <summary>
    /// Event data kept from a success or failure until Finish hands it to the purchaser.
    /// </summary>
    private Unibill.PurchaseEvent lastPurchaseEvent;
    private Unibill.PurchaseFailedEvent lastFailedEvent;

    /// <summary>
    /// Overlay created once by Init from Resources and kept across scene loads; the Image fields
    /// below are its children.
    /// </summary>
    private GameObject canvas;
    private Image connectingImage;
    private Image restoreSucceedImage;
    private Image purchaseSucceedImage;
    private Image restoreFailedImage;
    private Image purchaseFailedImage;

    /// <summary>
    /// True between Unibiller.restoreTransactions and its callback. While it is set, purchase
    /// events go straight to the purchaser and leave the overlay alone.
    /// </summary>
    private bool restoring;
    /// <summary>
    /// Set when at least one purchase completes during a restore; OnRestoreTransactions needs it to
    /// count the restore as a success.
    /// </summary>
    private bool restored;

    private PurchaseResult purchaseResult;
    // Use this for initialization
    void Awake () {
        // Runs when the component is added, so this state is in place before Init. isReady and
        // isFailed start false, which means requests are held until the biller answers.
        this.onInitializeFuncs = null;
        this.curPurchaser = null;
        this.purchasesQueue = new Queue<IAPPurchase>();
        this.waitingRestorer = null;
        this.restoring = false;
        this.restored = false;
        this.fading = false;
        this.purchaseResult = PurchaseResult.PURCHASE_NOT_FINISHED;
    }

    public bool getIsReady(){
        return isReady;
    }

    /// <summary>
    /// Handlers get true on SUCCESS and false on any other state. Handlers added after the biller
    /// has answered are not called for that answer.
    /// </summary>
    public void AddOnInitialized(Action<bool> onInitialized){
        this.onInitializeFuncs += onInitialized;
    }

    public void Init(Action<bool> onInitialized){
        // The canvas is instantiated and its images looked up on the first call only; later calls
        // reuse them.
        if(this.canvas == null)
        {
            this.canvas = GameObject.Instantiate(Resources.Load("IAP/IAPCanvas")) as GameObject;
            GameObject.DontDestroyOnLoad(canvas);
            // GameObject.Find only sees active objects, so these names are looked up in the canvas
            // just instantiated, while they are active. They are deactivated just below.
            connectingImage = GameObject.Find("Connecting").GetComponent<Image>();
            restoreSucceedImage = GameObject.Find("RestoreSucceed").GetComponent<Image>();
            restoreFailedImage = GameObject.Find("RestoreFailed").GetComponent<Image>();
            purchaseSucceedImage = GameObject.Find("PurchaseSucceed").GetComponent<Image>();
            purchaseFailedImage = GameObject.Find("PurchaseFailed").GetComponent<Image>();
            connectingImage.gameObject.SetActive(false);
            restoreSucceedImage.gameObject.SetActive(false);
            restoreFailedImage.gameObject.SetActive(false);
            purchaseSucceedImage.gameObject.SetActive(false);
            purchaseFailedImage.gameObject.SetActive(false);
        }
        // The overlay starts transparent and inactive; Purchase and RestorePurchases activate it
        // and fade it in.
        this.canvas.GetComponent<CanvasGroup>().alpha = 0.0f;
        this.canvas.SetActive(false);
        this.onInitializeFuncs += onInitialized;

        // The handlers below drive the overlay. Unibiller.Initialise answers through
        // OnBillerReady.
        Unibiller.onBillerReady += OnBillerReady;
        Unibiller.onPurchaseCompleteEvent += OnPurchaseComplete;
        Unibiller.onPurchaseFailed += OnPurchaseFailed;
        Unibiller.onPurchaseCancelled += OnPurchaseCancelled;
        Unibiller.onPurchaseRefunded += OnPurchaseRefunded;
        Unibiller.onTransactionsRestored += OnRestoreTransactions;

        print("initializing UNIBILL");
        Unibiller.Initialise(null);
    }

    /// <summary>
    /// Called by Unibiller with the initialisation outcome. Only the first held request is replayed
    /// here; Finish replays each following one after the overlay closes.
    /// </summary>
    private void OnBillerReady(UnibillState state){
	    switch(state){
            case UnibillState.SUCCESS:
                Debug.Log("BILLEREADY!");
                this.isReady = true;
                this.isFailed = false;
                if(this.onInitializeFuncs != null){
                    this.onInitializeFuncs(true);
                }

                this.ReplayHeldRequest();
                break;
            // Any state other than SUCCESS fails the held requests, so the overlay set up by
            // Purchase shows the failure and each purchaser hears of it.
            default:
                this.isReady = false;
                this.isFailed = true;
                if(this.onInitializeFuncs != null){
                    this.onInitializeFuncs(false);
                }
                this.ReplayHeldRequest();
                break;
        }
    }

    /// <summary>
    /// Replays the first held request through Purchase or RestorePurchases. The overlay and
    /// curPurchaser serve one request at a time, so Finish replays the next one.
    /// </summary>
    private void ReplayHeldRequest(){
        if(this.purchasesQueue.Count > 0) {
            Debug.Log("QUEUESSS");
            IAPPurchase tempPurchase = this.purchasesQueue.Dequeue();
            this.Purchase(tempPurchase.purchaser, tempPurchase.IAPID);
        }
        else if(this.waitingRestorer != null){
            Debug.Log("WAITING RESTORERERR");
            // The field is cleared before the call so that a later Finish does not replay the same
            // restore again.
            IPurchaser restorer = this.waitingRestorer;
            this.waitingRestorer = null;
            this.RestorePurchases(restorer);
        }
    }

    /// <summary>
    /// Shows the overlay at 50% black and fades it in over 0.2s through fade. If the biller is not
    /// ready the request is only queued; if it failed, the request fails.
    /// </summary>
    public void Purchase(IPurchaser purchaser, string IAPName){
        // Reset so that onPressed ignores taps until a handler records an outcome.
        this.purchaseResult = PurchaseResult.PURCHASE_NOT_FINISHED;
        this.canvas.SetActive(true);
        this.canvas.GetComponentInChildren<RawImage>().color = new Color(0,0,0,0.5f);

        connectingImage.gameObject.SetActive(true);

        // iTween sends values from 0 to 1 to the method named fade on this GameObject, raising the
        // overlay's alpha.
        iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"time",0.2f,"onupdate","fade"));

        // After a failed initialisation the request takes the normal failure path: the
        // PurchaseFailed image shows, and after a tap Finish calls onPurchaseFailed with a null
        // event.
        if(this.isFailed){
            this.curPurchaser = purchaser;
            this.OnPurchaseFailed(null);
        }
        else if(!this.isReady){
            Debug.Log("PURCHASE QUEUED!");
            // The overlay stays up with the connecting image until OnBillerReady replays this
            // request; curPurchaser is set only then.
            this.purchasesQueue.Enqueue(new IAPPurchase(purchaser, IAPName));
        }
        else{
            this.curPurchaser = purchaser;
            Debug.Log("INITIATING PURCHASE!");
            // The result comes back through OnPurchaseComplete, OnPurchaseFailed or
            // OnPurchaseCancelled.
            Unibiller.initiatePurchase(IAPName, String.Empty);
        }
    }

    /// <summary>
    /// Follows Purchase: it shows the overlay, then fails at once, holds the request or starts a
    /// restore, depending on isFailed and isReady.
    /// </summary>
    public void RestorePurchases(IPurchaser purchaser){
        this.purchaseResult = PurchaseResult.PURCHASE_NOT_FINISHED;
        this.canvas.SetActive(true);
        connectingImage.gameObject.SetActive(true);

        this.canvas.GetComponentInChildren<RawImage>().color = new Color(0,0,0,0.5f);

        iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"time",0.2f,"onupdate","fade"));
        // With a failed biller, OnRestoreTransactions(false) shows the RestoreFailed image, and
        // Finish later reports false.
        if(this.isFailed){
            this.curPurchaser = purchaser;
            this.OnRestoreTransactions(false);
        }
        else if(!this.isReady){

            Debug.Log("QUEUED RESTORE!");
            this.waitingRestorer = purchaser;
        }
        else{
            Debug.Log("INITIATE RESTORE!");
            this.curPurchaser = purchaser;
            // Set before the call so that purchase events arriving during the restore are
            // forwarded to the purchaser rather than shown on the overlay.
            this.restoring = true;
            Unibiller.restoreTransactions();
        }
    }

    /// <summary>
    /// True when Unibiller reports a count above zero for the ID.
    /// </summary>
    public bool IsPurchased(string IAPName){
        return GetPurchaseCount(IAPName) > 0;
    }

    public int GetPurchaseCount(string IAPName){
        return Unibiller.GetPurchaseCount(IAPName);
    }

    public void ClearPurchases(){
        Debug.Log("CLEARING!");
        Unibiller.clearTransactions();
    }

    /// <summary>
    /// Called by Unibiller when a restore ends, and directly by RestorePurchases after a failed
    /// initialisation.
    /// </summary>
    private void OnRestoreTransactions(bool arg1)
    {
        Debug.Log("RESTORE CALLBACK! 1");
        this.restoring = false;
        connectingImage.gameObject.SetActive(false);
        // Success needs both the biller's flag and at least one purchase during the restore. For
        // example, a restore that reports true with no restored item shows RestoreFailed.
        if (arg1 && this.restored)
        {
            this.purchaseResult = PurchaseResult.PURCHASE_RESTORE_SUCCEEDED;
            this.restoreSucceedImage.gameObject.SetActive(true);
        }
        else
        {
            this.purchaseResult = PurchaseResult.PURCHASE_RESTORE_FAILED;
            this.restoreFailedImage.gameObject.SetActive(true);
        }

        // Cleared so that the next restore starts counting afresh.
        this.restored = false;
        Debug.Log("RESTORE CALLBACK! 2");
    }

    private void OnPurchaseRefunded(PurchasableItem obj)
    {
        Debug.Log("PURCHASE REFUNDED! 1");
        // Outside a restore, a refund closes the overlay without a tap. Finish reports nothing for
        // REFUNDED, because the purchaser is told directly below.
        if (!restoring)
        {
            this.purchaseResult = PurchaseResult.PURCHASE_REFUNDED;
            lastPurchaseableItem = obj;
            fading = true;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.2f, "onupdate", "fade", "oncomplete", "Finish"));
        }
        // The purchaser hears of the refund at once, during a restore or not.
        if (this.curPurchaser == null)
        {
            Debug.Log("no purchaser defined");
            return;
        }
        Debug.Log("PURCHASE REFUNDED! 2");
        this.curPurchaser.onPurchaseRefunded(obj);
    }

    private void OnPurchaseFailed(Unibill.PurchaseFailedEvent obj)
    {
        Debug.Log("PURCHASE FAILED! 1");
        // Outside a restore, the failure waits on the overlay for a tap, and Finish then passes
        // lastFailedEvent to the purchaser. During a restore it is forwarded at once and the
        // overlay is left alone.
        if (!restoring)
        {
            this.purchaseResult = PurchaseResult.PURCHASE_FAILED;
            lastFailedEvent = obj;
            connectingImage.gameObject.SetActive(false);
            purchaseFailedImage.gameObject.SetActive(true);
        }
        else{
            if (this.curPurchaser == null)
            {
                Debug.Log("no purchaser defined");
                return;
            }
            Debug.Log("PURCHASE FAILED! 2");
            this.curPurchaser.onPurchaseFailed(obj);
        }
    }

    /// <summary>
    /// Init subscribes this handler to Unibiller.onPurchaseCancelled.
    /// </summary>
    private void OnPurchaseCancelled(PurchasableItem obj)
    {
        Debug.Log("PURCHASE CANCELLED! 1");
        // As with refunds, a cancel closes the overlay without a tap, and the purchaser is
        // notified below rather than in Finish.
        if (!restoring)
        {
            this.purchaseResult = PurchaseResult.PURCHASE_CANCELLED;
            fading = true;
            lastPurchaseableItem = obj;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.2f, "onupdate", "fade", "oncomplete", "Finish"));
        }
        if (this.curPurchaser == null)
        {
            Debug.Log("no purchaser defined");
            return;
        }
        Debug.Log("PURCHASED CANCELLED! 2");
        this.curPurchaser.onPurchaseCancelled(obj);
    }

    private void OnPurchaseComplete(Unibill.PurchaseEvent obj)
    {
        Debug.Log("PURCHASE COMPLETED! 1");
        // Outside a restore, the success waits on the overlay for a tap, after which Finish passes
        // lastPurchaseEvent on.
        if (!restoring)
        {
            this.purchaseResult = PurchaseResult.PURCHASE_SUCCEEDED;
            lastPurchaseEvent = obj;
            connectingImage.gameObject.SetActive(false);
            purchaseSucceedImage.gameObject.SetActive(true);
        }
        else{
            // Each item restored arrives here; marking restored lets OnRestoreTransactions report
            // success.
            this.restored = true;
            if (this.curPurchaser == null)
            {
                Debug.Log("no purchaser defined");
                return;
            }
            Debug.Log("PURCHASE COMPLETED! 2");
            this.curPurchaser.onPurchaseComplete(obj);
        }
    }

    public void onPressed(){
        // Taps are ignored while the overlay is closing or still connecting, for example right
        // after Purchase sets PURCHASE_NOT_FINISHED.
        if (fading || this.purchaseResult == PurchaseResult.PURCHASE_NOT_FINISHED)
            return;
        fading = true;
        // Fades the overlay from 1 to 0, after which iTween calls Finish on this GameObject.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0,"time", 0.2f,"onupdate","fade","oncomplete","Finish"));
    }

    /// <summary>
    /// iTween's onupdate calls this method by name, so renaming it stops every overlay fade.
    /// </summary>
    public void fade(float alpha){
        this.canvas.GetComponent<CanvasGroup>().alpha = alpha;
    }

    /// <summary>
    /// Target of iTween's "oncomplete". It hides every overlay element, then gives the stored
    /// result to the purchaser and replays the next held request.
    /// </summary>
    public void Finish()
    {
        this.canvas.GetComponent<CanvasGroup>().alpha = 0;
        restoreSucceedImage.gameObject.SetActive(false);
        restoreFailedImage.gameObject.SetActive(false);
        purchaseSucceedImage.gameObject.SetActive(false);
        purchaseFailedImage.gameObject.SetActive(false);
        connectingImage.gameObject.SetActive(false);
        canvas.SetActive(false);
        this.fading = false;

        // Without a purchaser this returns before the result reset and the replay below.
        if (this.curPurchaser == null)
        {
            Debug.Log("no purchaser defined");
            return;
        }
        switch (purchaseResult)
        {
            case PurchaseResult.PURCHASE_FAILED:
                this.curPurchaser.onPurchaseFailed(lastFailedEvent);
                break;
            case PurchaseResult.PURCHASE_RESTORE_FAILED:
                this.curPurchaser.onTransactionsRestored(false);
                break;
            case PurchaseResult.PURCHASE_RESTORE_SUCCEEDED:
                this.curPurchaser.onTransactionsRestored(true);
                break;
            case PurchaseResult.PURCHASE_SUCCEEDED:
                this.curPurchaser.onPurchaseComplete(lastPurchaseEvent);
                break;
            // Cancel and refund were already forwarded by their handlers, so nothing is sent here.
            case PurchaseResult.PURCHASE_CANCELLED:
                break;
            case PurchaseResult.PURCHASE_REFUNDED:
                break;
            default:
                break;
        }

        // Cleared before the replay so that the next request starts with no outcome; the replay
        // can open a new overlay at once.
        purchaseResult = PurchaseResult.PURCHASE_NOT_FINISHED;
        this.ReplayHeldRequest();
    }

}
