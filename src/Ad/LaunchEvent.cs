/*
 * Sends the event id _LAUNCH and marks the event platform-sourced, so its src_type becomes "PC".
 */
using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// ユーザがアプリケーションを起動した時に送信するEvent
    /// </summary>
    [Serializable]
    public class LaunchEvent : AnalyticsEvent
    {
        public LaunchEvent() : base("_LAUNCH")
        {
        }

        protected override bool isPlatformSourced()
        {
            return true;
        }
    }
}
