using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// 任意のEvent ID・Payloadを使ったEvent
    /// </summary>
    [Serializable]
    public class CustomEvent : AnalyticsEvent
    {
        /// <summary>
        /// CustomEventクラスのコンストラクタ
        /// </summary>
        /// <param name="eventId">Event ID</param>
        public CustomEvent(string eventId) : base(eventId)
        {
        }

        /// <summary>
        /// For XML deserialization; every inherited field stays unset.
        /// </summary>
        internal CustomEvent()
        {
        }
    }
}
