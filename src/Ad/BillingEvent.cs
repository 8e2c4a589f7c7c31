/*
 * Extends the analytics event with a purchase method, transaction id, product id and quantity,
 * which are sent under billing_ keys. ToDictionary first takes the base map, then looks up a
 * stored BillingProduct by ProductId to add price fields. When the lookup fails or finds nothing,
 * it falls back to an empty product. The hiding properties attach XmlElement attributes and
 * forward every read and write to the base values; IABBillingEvent and IAPBillingEvent fix the
 * method string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Ad
{
    /// <summary>
    /// Billing経由で課金が発生した時に送信するEvent
    /// </summary>
    [Serializable]
    public class BillingEvent : AnalyticsEvent
    {
        /// <summary> 課金の手段 </summary>
        [System.Xml.Serialization.XmlElementAttribute("Method")]
        public string Method { get; internal set; }
        /// <summary> 連携ID </summary>
        [System.Xml.Serialization.XmlElementAttribute("TransactionId")]
        public string TransactionId { get; internal set; }
        /// <summary> 課金商品ID </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProductId")]
        public string ProductId { get; internal set; }
        /// <summary> 購入商品数 </summary>
        [System.Xml.Serialization.XmlElementAttribute("Quantity")]
        public int Quantity { get; internal set; }

        /// <summary>
        /// Leaves all billing fields at their defaults; the base parameterless constructor runs, so
        /// no request id or timestamp is generated.
        /// </summary>
        internal BillingEvent()
        {
        }

        /// <summary>
        /// BillingEventクラスのコンストラクタ
        /// </summary>
        /// <param name="method">課金の手段</param>
        /// <param name="transactionId">連携ID</param>
        /// <param name="productId">課金商品ID</param>
        /// <param name="quantity">購入商品数</param>
        public BillingEvent(string method, string transactionId, string productId, int quantity) : base("_BILLING")
        {
            Method = method;
            TransactionId = transactionId;
            ProductId = productId;
            Quantity = quantity;

            // for serializer
            EventId = base.EventId;
            UserId = string.Empty;
            Payload = base.Payload;
            RequestId = base.RequestId;
            CreatedTs = base.CreatedTs;
            LaunchUrl = string.Empty;
        }

        /// <summary> Eventが送られるURLのベースとして使われる文字列 </summary>
        [System.Xml.Serialization.XmlElementAttribute("EventId")]
        public new string EventId { 
            get { return base.EventId; } 

            // EventIdをSerializableに変更する場合のため定義
            internal set
            {
                base.EventId = value;
            }
        }

        /// <summary> Ixdalor UserId </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserId")]
        public new string UserId { get { return base.UserId; } set { base.UserId = value; } }
        /// <summary> ユーザの属性情報を格納するHashtable </summary>
        [System.Xml.Serialization.XmlElementAttribute("Payload")]
        public new SerializableHashtable Payload { get { return base.Payload; } internal set { base.Payload = value; } }
        /// <summary> リクエスト識別のためUUID </summary>
        [System.Xml.Serialization.XmlElementAttribute("RequestId")]
        public new string RequestId { get { return base.RequestId; } internal set { base.RequestId = value; } }
        /// <summary> Eventが作成された時間ミリ秒 </summary>
        [System.Xml.Serialization.XmlElementAttribute("CreatedTs")]
        public new long CreatedTs { get { return base.CreatedTs; } internal set { base.CreatedTs = value; } }
        /// <summary> ユーザが起動したトリガーのアプリURL </summary>
        [System.Xml.Serialization.XmlElementAttribute("LaunchUrl")]
        public new string LaunchUrl { get { return base.LaunchUrl; } internal set { base.LaunchUrl = value; } }

        /// <summary>
        /// Stringに変換
        /// </summary>
        /// <returns>クラスを表示する文字列</returns>
        public override string ToString()
        {
            // Appends the billing fields on a new line after the base UserId and Payload text.
            return base.ToString() + "\n" +
                string.Format("Method={0}, TransactionId={1}, ProductId={2}, Quantity={3}",
                        Method, TransactionId, ProductId, Quantity);
        }

        protected override bool isPlatformSourced()
        {
            // Makes src_type "PC" in the sent parameters.
            return true;
        }

        internal override IDictionary<string, object> ToDictionary()
        {
            // The base map already holds the common keys with launched "1". Casting to the
            // non-generic IDictionary lets DicUtil add to it, and the final cast back works
            // because it is still the same object.
            IDictionary ret = base.ToDictionary() as IDictionary;

            DicUtil.AddObj(ret, "billing_method", Method);
            DicUtil.AddObj(ret, "billing_product_id", ProductId);
            DicUtil.AddObj(ret, "billing_transaction_id", TransactionId);
            DicUtil.AddObj(ret, "billing_quantity", Quantity);

            BillingProduct product = null;
            try {
                // Any exception from opening the store or loading the product is logged and
                // treated like a missing product.
                ObjectStorage objStorage = ObjectStorage.GetInstance(BillingProduct.BILLING_PRODUCT_PREF_NAME);
                product = objStorage.Load<BillingProduct>(ProductId);
            } catch (Exception e) {
                MLog.e(e);
            }

            // A fallback product has Price 0 and null PriceLocale and FormattedPrice, so the three
            // price keys are still added.
            if (product == null) {
                product = new BillingProduct();
            }

            DicUtil.AddObj(ret, "billing_price", product.Price);
            DicUtil.AddObj(ret, "billing_price_locale", product.PriceLocale);
            DicUtil.AddStr(ret, "billing_formatted_price", product.FormattedPrice);

            return (IDictionary<string, object>)ret;
        }

        private Type GetBillingProductType()
        {
            if (GetType() == typeof(IABBillingEvent))
            {
                return typeof(IABBillingProduct);
            }
            else if (GetType() == typeof(IAPBillingEvent))
            {
                return typeof(IAPBillingProduct);
            }
            else
            {
                return typeof(BillingProduct);
            }
        }
    }
}
