/*
 * Sends the event id _RESUME and marks itself platform-sourced, so its src_type is "PC".
 */
using System;

namespace Ixdalor.Ad
{
    /// <summary>
    /// ユーザがアプリケーションを再開した時に送信するEvent
    /// </summary>
    [Serializable]
    public class ResumeEvent : AnalyticsEvent
    {
        public ResumeEvent() : base("_RESUME")
        {
        }

        protected override bool isPlatformSourced()
        {
            return true;
        }
    }
}
