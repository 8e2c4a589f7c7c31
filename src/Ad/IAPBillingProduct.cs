/*
 * Adds no members to BillingProduct; its constructor passes the store item's id, price, currency
 * code and display price straight to the base.
 */
using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// IAPの商品を記録するデータ
    /// </summary>
    [Serializable]
    public class IAPBillingProduct : BillingProduct
    {
        /// <summary>
        /// IAPBillingProductクラスのコンストラクタ
        /// </summary>
        /// <param name="productId">IAPItem.productIdentifier</param>
        /// <param name="price">IAPItem.price</param>
        /// <param name="priceLocale">IAPItem.priceLocale.ObjectForKey("currencyCode")</param>
        /// <param name="formattedPrice">IAPItem.formattedPrice</param>
        public IAPBillingProduct(string productId, decimal price, string priceLocale,
                string formattedPrice) : base (productId, price, priceLocale, formattedPrice)
        {
        }

        /// <summary>
        /// Leaves every base property at its default.
        /// </summary>
        internal IAPBillingProduct()
        {
        }
    }
}
