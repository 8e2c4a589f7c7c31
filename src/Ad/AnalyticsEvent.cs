/*
 * Models an analytics event whose constructor stamps a fresh request id, a creation time in
 * milliseconds and empty defaults. ToDictionary flattens the event, together with device and app
 * data from Platform.Instance, into a sorted parameter map. Subclasses change the event id,
 * override isPlatformSourced to switch src_type, or extend ToDictionary with extra keys.
 * PutPayload fills the Payload table before conversion. GetDefaultAnalyticsFields builds the same
 * map from a bare instance and gives the per-event keys empty placeholders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;

namespace Ixdalor.Ad
{
    /// <summary>
    /// Analytics向けのEvent
    /// </summary>
    [Serializable]
    public class AnalyticsEvent : AdEvent
    {
        /// <summary> Ixdalor UserId </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserId")]
        public string UserId { get; set; }
        /// <summary> ユーザの属性情報を格納するHashtable </summary>
        [System.Xml.Serialization.XmlElementAttribute("Payload")]
        public SerializableHashtable Payload { get; internal set; }
        /// <summary> リクエスト識別のためUUID </summary>
        [System.Xml.Serialization.XmlElementAttribute("RequestId")]
        public string RequestId { get; internal set; }
        /// <summary> Eventが作成された時間ミリ秒 </summary>
        [System.Xml.Serialization.XmlElementAttribute("CreatedTs")]
        public long CreatedTs { get; internal set; }
        /// <summary> ユーザが起動したトリガーのアプリURL </summary>
        [System.Xml.Serialization.XmlElementAttribute("LaunchUrl")]
        public string LaunchUrl { get; internal set; }

        /// <summary> Eventが送られるURLのベースとして使われる文字列 </summary>
        [System.Xml.Serialization.XmlElementAttribute("EventId")]
        public new string EventId { 
            // Hides the base property only to carry an XmlElement attribute; reads and writes both
            // go to AdEvent's EventId.
            get { return base.EventId; } 

            // EventIdをSerializableに変更する場合のため定義
            internal set
            {
                base.EventId = value;
            }
        }

        /// <summary>
        /// AnalyticsEventクラスのコンストラクタ
        /// </summary>
        /// <param name="eventId">Event ID</param>
        public AnalyticsEvent(string eventId) : base(eventId)
        {
            // Every property gets a value here, so a freshly built event converts with an empty
            // Payload and UserId rather than null; the parameterless constructor below skips all
            // of this.
            Payload = new SerializableHashtable();
            RequestId = generateUUID();
            // Fixed at construction; ToDictionary later sends it as created_ts next to client_ts,
            // which is read at conversion time.
            CreatedTs = DateUtil.GetCurrentMilliseconds();
            LaunchUrl = string.Empty;
            EventId = eventId;
            UserId = string.Empty;
        }

        /// <summary>
        /// Leaves every property at its default (null strings, null Payload, CreatedTs 0);
        /// GetDefaultAnalyticsFields and the subclasses' parameterless constructors go through it.
        /// </summary>
        internal AnalyticsEvent()
        {
        }

        /// <summary>
        /// Payloadにデータを追加
        /// </summary>
        /// <param name="key">データのKey</param>
        /// <param name="value">データのValue</param>
        public void PutPayload(string key, string value)
        {
            // Remove-then-add overwrites an existing key; e.g. PutPayload("lv","3") then
            // PutPayload("lv",null) leaves lv mapped to an empty string.
            if (Payload.ContainsKey(key))
            {
                Payload.Remove (key);
            }
            if (value == null)
            {
                value = string.Empty;
            }
            Payload.Add(key, value);
        }

        /// <summary>
        /// Stringに変換
        /// </summary>
        /// <returns>クラスを表示する文字列</returns>
        public override string ToString()
        {
            return string.Format("UserId={0}, Payload={1}",
                        UserId, DicUtil.ToString(Payload));
        }

        /// <summary>
        /// 送信パラメータをDictionaryに変換する
        /// </summary>
        /// <returns>送信パラメータのDictionary</returns>
        internal virtual IDictionary<string, object> ToDictionary()
        {
            // Defaults isFirstLaunch to false, so launched is sent as "1".
            return ToDictionary(false);
        }

        internal IDictionary<string, object> ToDictionary(bool isFirstLaunch)
        {
            Platform platform = Platform.Instance;
            // Keys enumerate in sorted order. Both duid and uiid carry platform.DUID, and launched
            // is "0" only for a first launch. Timestamps become decimal strings by concatenation:
            // an event created at 1700 and converted at 2300 gives created_ts "1700" and client_ts
            // "2300". Payload goes in as the live table reference.
            SortedDictionary<string, object> ret = new SortedDictionary<string, object>()
            {
                { "app_ver", platform.BundleVersion },
                { "app_id", platform.AppId },
                { "duid", platform.DUID },
                { "uiid", platform.DUID },
                { "bundle_id", platform.BundleId },
                { "sdk_type", platform.SDKType},
                { "sdk_ver", Const.SDKVersion },
                { "carrier", platform.Carrier},
                { "event_id", StringUtil.RemoveNewline(EventId) },
                { "launched", isFirstLaunch ? "0" : "1" },
                { "created_ts", string.Empty + CreatedTs },
                { "client_ts",  string.Empty + DateUtil.GetCurrentMilliseconds() },
                { "device", platform.DeviceModel },
                { "model", platform.Model },
                { "locale", platform.Locale },
                { "accept_lang", platform.AcceptLang },
                { "tz", platform.TimeZone },
                { "os", Runtime.IsIOS() ? "I" : "A" },
                { "os_ver", platform.OSVer },
                { "src_type", isPlatformSourced() ? "PC" : "GC" },
                { "uid", StringUtil.RemoveNewline(UserId) },
                { "req_id", RequestId },
                { "payload", Payload },
                { "launch_url", LaunchUrl },
                { "idfa", platform.IDFA }
            };

            return ret;
        }

        /// <summary> UUIDを生成する </summary>
        /// <returns>UUID</returns>
        protected string generateUUID()
        {
            return Runtime.GetGUID();
        }

        /// <summary> 各Event固有の処理・データがある場合はオーバーライドしてください </summary>
        protected virtual bool isPlatformSourced()
        {
            // Returning false makes src_type "GC"; LaunchEvent, ResumeEvent and BillingEvent
            // return true to get "PC".
            return false;
        }

        /// <summary>
        /// デフォルトのAnalyticsFieldsのパラメータを取得
        /// </summary>
        /// <returns>FieldsのHashtable</returns>
        internal static IDictionary GetDefaultAnalyticsFields()
        {
            // The bare instance contributes meaningful values only for the Platform-derived keys;
            // the per-event keys are then handed empty placeholders, and payload an empty
            // Hashtable, through DicUtil.
            AnalyticsEvent evt = new AnalyticsEvent();

            // The as-cast succeeds because the returned object is a SortedDictionary, which also
            // implements the non-generic IDictionary.
            IDictionary result = evt.ToDictionary() as IDictionary;
            DicUtil.AddStr(result, "src_type", string.Empty);
            DicUtil.AddStr(result, "req_id", string.Empty);
            DicUtil.AddStr(result, "event_id", string.Empty);
            DicUtil.AddStr(result, "launched", string.Empty);
            DicUtil.AddStr(result, "uid", string.Empty);
            DicUtil.AddObj(result, "payload", new Hashtable());

            return result;
        }
    }
}
