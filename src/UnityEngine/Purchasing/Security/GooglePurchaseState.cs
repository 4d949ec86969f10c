namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Google purchase state.
    /// </summary>
    public enum GooglePurchaseState
    {
        Purchased = 0,
        Cancelled = 1,
        Refunded = 2,
        /// <summary>
        /// Value 3 is skipped, so raw integer casts cannot assume contiguous values.
        /// </summary>
        Deferred = 4
    }
}
