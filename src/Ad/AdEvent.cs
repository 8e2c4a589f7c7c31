/*
 * Base ad event holding only an ID; the internal parameterless constructor leaves EventId null for
 * the assembly to set later.
 */
using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// 広告Eventの基底クラス
    /// </summary>
    [Serializable]
    public class AdEvent
    {
        /// <summary> Event ID </summary>
        public string EventId { get; internal set; }

        public AdEvent(string eventId)
        {
            EventId = eventId;
        }

        internal AdEvent()
        {
        }
    }
}
