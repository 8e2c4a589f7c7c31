/*
 * Holds a store product's id, price, currency unit and display price; BillingEvent loads it from
 * ObjectStorage by product id to fill the billing_price fields.
 */
using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// 課金対象の商品に関するデータ
    /// </summary>
    [Serializable]
    public class BillingProduct
    {
        /// <summary> 商品情報が保管されるプリファレンスのファイル名 </summary>
        internal const string BILLING_PRODUCT_PREF_NAME = "AdBillingProduct";

        /// <summary> ストアに掲載しているアイテムID </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProductId")]
        public string ProductId { get; internal set; }
        /// <summary> 商品価格 </summary>
        [System.Xml.Serialization.XmlElementAttribute("Price")]
        public decimal Price { get; internal set; }
        /// <summary> ストアから取得するローカル用通貨単位 </summary>
        [System.Xml.Serialization.XmlElementAttribute("PriceLocale")]
        public string PriceLocale { get; internal set; }
        /// <summary> ストアから取得する商品価格の文字列</summary>
        [System.Xml.Serialization.XmlElementAttribute("FormattedPrice")]
        public string FormattedPrice { get; internal set; }

        /// <summary>
        /// BillingProductクラスのコンストラクタ
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="price">商品価格</param>
        /// <param name="priceLocale">ストアから通貨単位</param>
        /// <param name="formattedPrice">ストアから取得する商品価格の文字列</param>
        public BillingProduct(string productId, decimal price, string priceLocale, string formattedPrice)
        {
            // Values are stored as given, with no checks, so a null id or a negative price is kept
            // as it is.
            ProductId = productId;
            Price = price;
            PriceLocale = priceLocale;
            FormattedPrice = formattedPrice;
        }

        /// <summary>
        /// Leaves Price at 0 and the strings null; BillingEvent uses such an instance when no
        /// stored product is found.
        /// </summary>
        internal BillingProduct()
        {
        }

        /// <summary>
        /// Stringに変換
        /// </summary>
        /// <returns>クラスを表示する文字列</returns>
        public override string ToString()
        {
            // The decimal Price is formatted with the current culture, so its decimal separator
            // can differ by device.
            return string.Format(
                    "ProductId={0}, Price={1}, PriceLocale={2}, FormattedPrice={3}",
                    ProductId, Price, PriceLocale, FormattedPrice);
        }
    }
}
