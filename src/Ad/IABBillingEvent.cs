using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// IAB経由で課金が発生した時に送信するEvent
    /// </summary>
    [Serializable]
    public class IABBillingEvent : BillingEvent
    {
        /// <summary>
        /// IABBillingEventクラスのコンストラクタ
        /// </summary>
        /// <param name="orderId">GooglePlay Order ID</param>
        /// <param name="productId">product ID</param>
        public IABBillingEvent(string orderId, string productId) : base(
                "IAB", orderId, productId, 1)
        {
        }

        /// <summary>
        /// The public constructor fixes method "IAB" and quantity 1. This one is for
        /// deserialization and leaves them unset.
        /// </summary>
        internal IABBillingEvent()
        {
        }
    }
}
