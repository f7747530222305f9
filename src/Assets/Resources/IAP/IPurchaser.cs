namespace Assets.Resources.IAP
{
    /// <summary>
    /// Callbacks an implementer receives when a purchase completes, fails, is cancelled or
    /// refunded, or when restoring transactions finishes, with a flag for its result.
    /// </summary>
    public interface IPurchaser
    {
        void onPurchaseComplete(Unibill.PurchaseEvent item);
        void onPurchaseFailed(Unibill.PurchaseFailedEvent item);
        void onPurchaseCancelled(PurchasableItem item);
        void onPurchaseRefunded(PurchasableItem item);
        void onTransactionsRestored(bool isRestored);
    }
}
