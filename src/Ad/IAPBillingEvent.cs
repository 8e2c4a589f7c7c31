using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// IAP経由で課金が発生した時に送信するEvent
    /// </summary>
    [Serializable]
    public class IAPBillingEvent : BillingEvent
    {
        /// <summary>
        /// IAPBillingEventクラスのコンストラクタ
        /// </summary>
        /// <param name="transactionId">iOS App Store Transaction ID</param>
        /// <param name="productId">ストアに掲載しているアイテムID</param>
        /// <param name="quantity">購入商品数</param>
        public IAPBillingEvent(string transactionId, string productId, int quantity) : base("IAP", transactionId, productId, quantity)
        {
        }

        /// <summary>
        /// For deserialization. The public constructor sets method "IAP" and passes quantity
        /// through unchanged.
        /// </summary>
        internal IAPBillingEvent()
        {
        }
    }
}
