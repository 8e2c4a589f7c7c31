/*
 * A click event that carries the ad's response data, from which GetValue reads string entries by
 * key.
 */
using System;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Ad
{
    /// <summary>
    /// ユーザがクリックした時に送信するEvent
    /// </summary>
    [Serializable]
    public class ClickEvent : AnalyticsEvent
    {
        /// <summary> リクエスト時に指定するデータを格納するHashtable </summary>
        [System.Xml.Serialization.XmlElementAttribute("ResponseData")]
        public SerializableHashtable ResponseData { get; internal set; }

        internal string GetValue(string key)
        {
            // Passes string.Empty as the default that DicUtil returns when the key yields no
            // value.
            return DicUtil.GetStr(ResponseData, key, string.Empty);
        }

        /// <summary>
        /// ClickEventクラスのコンストラクタ
        /// </summary>
        /// <param name="data">Ixdalor Ad APIから取得するAdDataの情報から作成する</param>
        public ClickEvent(AdData data) : base("_CLICK")
        {
            // Keeps the same table that the AdData holds, so later changes to one show in the
            // other.
            ResponseData = data.responseData;
        }

        internal ClickEvent()
        {
        }
    }
}
