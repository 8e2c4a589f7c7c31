using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// IABの商品を記録するデータ
    /// </summary>
    [Serializable]
    public class IABBillingProduct : BillingProduct
    {
        /// <summary>
        /// IABBillingProductクラスのコンストラクタ
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="price">商品価格</param>
        /// <param name="priceLocale">ストアのローカル利用通貨単位</param>
        /// <param name="formattedPrice">表示用商品価格</param>
        public IABBillingProduct(string productId, decimal price, string priceLocale, string formattedPrice) : base(
                productId, price, priceLocale, formattedPrice)
        {
        }

        /// <summary>
        /// For deserialization only. The public constructor passes every value straight to
        /// BillingProduct with no checks.
        /// </summary>
        internal IABBillingProduct()
        {
        }
    }
}
