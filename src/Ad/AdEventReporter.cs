/*
 * Reports install, resume, custom, analytics, click and billing events for the SDK, and keeps a
 * local queue of events that failed to send. Launch, resume, custom and click events go out as
 * IxdalorJsonRpcClient calls to app.fireInstall, app.fireCustomEvent and promotion.fireClick.
 * Plain analytics and billing events are posted as JSON with HttpClient to the analytics URL.
 * SharedPreferences record whether a launch has been reported and whether each custom event id was
 * sent. EnqueueUnsentEvent puts failed events into a static ObjectStorage queue, and
 * TryToResendQueuedEvents later replays them one at a time, starting each next send from the
 * previous send's callback.
 */
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.SDK;
using UnityEngine;
using Ixdalor.Core.SDK.Request;
using Ixdalor.Core.Base.Util;
using System.Collections;
using System.Collections.Generic;
using System;
using Ixdalor.Core.Base.Net;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Config;
using System.IO;

namespace Ixdalor.Ad {
[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
public class AdEventReporter
{
    /// <summary>
    /// Stored as 1 once a first launch has been reported successfully; IsFirstLaunch treats a
    /// stored 0 as a first launch.
    /// </summary>
    private const string SENT_LAUNCH_EVENT_KEY_NAME = "sentLaunchEvents";
    /// <summary>
    /// Joined with an event id, e.g. "sentCustomEvents.level5", to form that event's sent-flag key.
    /// </summary>
    private const string SENT_CUSTOM_EVENT_PREFIX = "sentCustomEvents.";

    /// <summary>
    /// Name of the ObjectStorage that holds queued unsent events, keyed by RequestId.
    /// </summary>
    internal const string RESENT_ADEVENT_PREF_NAME = "resentAdEvents";
    /// <summary>
    /// Upper bound on queued events; EnqueueUnsentEvent drops the earliest events above this count.
    /// </summary>
    private const int MAX_QUEUE_SIZE = 100;
    /// <summary>
    /// Key name sent with the GetLaunchUrl command, together with this store's preference name.
    /// </summary>
    internal const string LAUNCH_URL_PREFS_KEY_NAME = "launch_url";
    /// <summary>
    /// Every reporter instance opens a store with the same name, "AdEventReporter"; the launch flag
    /// and the custom event flags are kept here.
    /// </summary>
    private SharedPreferences pref = new SharedPreferences("AdEventReporter");

	public AdEventReporter()
	{
	}

	/**
	 * send launch event
	 *
	 * onSuccess : (boolean isBrowserAdTrackingNeeded, string browserAdTrackingURL)
	 * onError   : (AdError error)
	 */
    public void SendLaunchEvent(LaunchEvent launchEvent,
            System.Action<bool, string> onSuccess,
            Action<AdError> onError) {


        // Wraps the caller's callback: on a first launch it first persists the sent flag, then
        // reads result.trackingUrl and result.isLaunchBrowser, with defaults of an empty string
        // and false.
        Action<bool, Dictionary<string, object>> sendLaunchSuccess =
            delegate(bool isFirstLaunch, Dictionary<string, object> response) {

            // The flag is written only when the send that just succeeded was the first launch, so
            // later launches leave it unchanged.
            if (isFirstLaunch) {
                pref.SetInt(SENT_LAUNCH_EVENT_KEY_NAME, 1);
                pref.Save();
            } 

            if(onSuccess != null) {
                // nestedlist is comming from server with typeof System.Collections.Generic.Dictionary<string,System.Object>
                // this is not able to cast to IDictionary<string,object>

                // following code is certain to work
                IDictionary result = DicUtil.GetDic(response, "result");
                string trackingUrl = DicUtil.GetStr(result, "trackingUrl", string.Empty);
                bool isLaunchBrowser = DicUtil.GetBool(result, "isLaunchBrowser", false);
                MLog.df("isLaunchBrowser:{0} trackingUrl:{1}", isLaunchBrowser, trackingUrl);

                onSuccess(isLaunchBrowser, trackingUrl);
            }
        };

        // for Launch and Resume, we have to call "app.fireInstall" API and check "isFirstLaunch" flag
        SendLaunchOrResumeEvent(launchEvent, sendLaunchSuccess, onError);
    }

    /**
     * send resume event
     */
    public void SendAnalyticsEvent(ResumeEvent resumeEvent,
                              Action onSuccess,
                              Action<AdError> onError) {

        // Resume success ignores both the first-launch value and the server response and never
        // writes the sent-launch flag, so resumes alone keep IsFirstLaunch returning true.
        Action<bool, Dictionary<string, object>> sendResumeSuccess =
            delegate(bool isFirstLaunch, Dictionary<string, object> response) {

            if (onSuccess != null) {
                onSuccess();
            }
        };

        SendLaunchOrResumeEvent(resumeEvent, sendResumeSuccess, onError);
    }

    /*
     * internal subroutine for both of sendLaunchEvent and sendResumeEvent
     */
    private void SendLaunchOrResumeEvent(AnalyticsEvent launchEvent,
            System.Action<bool,Dictionary<string,object>> onSuccess,
            Action<AdError> onError) {

        // Read once before the request, so the same value goes into the request body, the
        // analytics payload and the success callback.
        bool _isFirstLaunch = IsFirstLaunch();

        MLog.i("isFirstLaunch = " + _isFirstLaunch);

        // overwrite given "LaunchUrl" from native side (if available)
        if (Runtime.IsRunnableInUnityEditor()) {
            // Only a non-empty URL from the native GetLaunchUrl command replaces the event's
            // LaunchUrl; an empty result keeps whatever the event already carried.
            string launchUrl = this.getLaunchUrl();
            if (!string.IsNullOrEmpty(launchUrl))
            {
                launchEvent.LaunchUrl = launchUrl;
            }
        }

        //return immediately if the code runs in Unity-editor on Windows or OSX.
        if (!Runtime.IsRunnableInUnityEditor()) {
            // When Runtime.IsRunnableInUnityEditor() returns false, success is reported at once
            // with an empty response and no request is made; for a launch this still runs the
            // first-launch flag update.
            onSuccess(_isFirstLaunch, new Dictionary<string,object>());
            return;
        }

        // SortedDictionary keeps the parameters in key order, e.g. analytics, appId, deviceType,
        // duid, isFirstLaunch.
        var fireInstallRequestDic = new SortedDictionary<string, object> () {
            { "appId", Platform.Instance.AppId },
            { "duid", Platform.Instance.DUID },
            { "deviceType", Platform.Instance.DeviceType },
            { "isFirstLaunch", _isFirstLaunch},
            { "analytics", launchEvent.ToDictionary(_isFirstLaunch) }
        };

        // iOS requests also carry the IDFA and the bundle version.
        if (Runtime.IsIOS()) {
            fireInstallRequestDic.Add("idfa", Platform.Instance.IDFA);
            fireInstallRequestDic.Add("bundleVersion", Platform.Instance.BundleVersion);
        }

        var ajsClient = new IxdalorJsonRpcClient();
        // The raw response is handed on; each wrapper decides which fields to read.
        ajsClient.OnSuccess += delegate(Dictionary<string, object> response) {
            onSuccess(_isFirstLaunch, response);
        };
        // HTTP failures are converted to AdError; with no onError the failure is dropped.
        ajsClient.OnError += delegate(HttpError error) {
            if (onError != null) {
                onError(AdError.CreateAdError(error));
            }
        };
        ajsClient.CallMethod(URLConfig.PF_API_DOMAIN_SSL_URL_v203, "app.fireInstall", fireInstallRequestDic);
    }

    /**
	 * check sendLaunchEvent has been already sent
	 * return true: isFirstLaunch
	 */
    internal bool IsFirstLaunch() {
        var _isFirstLaunch = false;
        int sent = pref.GetInt(SENT_LAUNCH_EVENT_KEY_NAME);

        // Any stored value other than 0 counts as already launched.
        if (sent == 0) {
            _isFirstLaunch = true;
        }
        return _isFirstLaunch;
    }


    public void SendCustomEvent(CustomEvent customEvent,
                               Action onSuccess,
                               Action<AdError> onError) {
        var eventId = customEvent.EventId;
        // Ids that are empty or start with '_' are reported through onError and nothing is sent.
        if (!CheckEventId(eventId, onError)) {
            return;
        }

        // return immediately if the code run in Unity-editor on Windows or OSX.
        if (!Runtime.IsRunnableInUnityEditor())	{
            // Same short-circuit as the launch path: success is reported without a request and
            // without recording the sent flag.
            onSuccess();
            return;
        }

        // Unlike fireInstall, this request has no deviceType, and on iOS it adds the UIID next to
        // the IDFA.
        SortedDictionary<string, object> requestData = new SortedDictionary<string, object>() {
            { "appId", Platform.Instance.AppId },
            { "duid", Platform.Instance.DUID },
            { "eventId", eventId },
            { "analytics", customEvent.ToDictionary() }
        };

        if (Runtime.IsIOS())
        {
            requestData.Add("idfa", Platform.Instance.IDFA);
            requestData.Add("uiid", Platform.Instance.UIID);
        }

        var ajsClient = new IxdalorJsonRpcClient();
        ajsClient.OnSuccess += delegate(Dictionary<string, object> response) {
            // The per-id sent flag is written only after the server accepts the event, so after a
            // failed send IsCustomEventSent stays false.
            pref.SetInt(SENT_CUSTOM_EVENT_PREFIX + eventId, 1);
            pref.Save();

            if (onSuccess != null) {
                onSuccess();
            }
        };

        ajsClient.OnError += delegate(HttpError error) {
            if (onError != null) {
                onError(AdError.CreateAdError(error));
            }
        };
        ajsClient.CallMethod(URLConfig.PF_API_DOMAIN_SSL_URL_v203, "app.fireCustomEvent", requestData);
    }


    /**
     * check sendCustomEvent has been already sent
	 * return :isSent
	 */
    public bool IsCustomEventSent(CustomEvent customEvent) {
        // Only emptiness is checked here; an id with a leading '_' is looked up normally, but
        // SendCustomEvent never records one.
        if (string.IsNullOrEmpty(customEvent.EventId)) {
            var errmsg = "eventID is empty.";
            MLog.w(errmsg);
            return false;
        }

        var sentFlag = pref.GetInt(SENT_CUSTOM_EVENT_PREFIX + customEvent.EventId);
        // Only an exact stored 1 counts as sent.
        bool isSent = sentFlag == 1;
        return isSent;
    }

    /**
     * send analytics event
     */
    public void SendAnalyticsEvent(AnalyticsEvent analyticsEvent,
                              Action onSuccess,
                              Action<AdError> onError) {
        // A ResumeEvent is rerouted through the launch/resume path, so it goes to app.fireInstall
        // rather than the analytics URL; the cast selects the ResumeEvent overload.
        if (analyticsEvent is ResumeEvent) {
            SendAnalyticsEvent((ResumeEvent)analyticsEvent, onSuccess, onError);
            return;
        }

        // Other subclasses, such as CustomEvent or BillingEvent, raise ArgumentException and must
        // use their own methods; only exact AnalyticsEvent instances continue.
        if (analyticsEvent != null && analyticsEvent.GetType() != typeof(AnalyticsEvent)) {
            throw new ArgumentException("please call proper method: " + analyticsEvent.GetType());
        }

        if (!CheckEventId(analyticsEvent.EventId, onError)) {
            return;
        }

        // return immediately if the code run in Unity-editor on Windows or OSX.
        if (!Runtime.IsRunnableInUnityEditor())	{
            onSuccess();
            return;
        }

        // Platform is initialized before the HTTP post; the JSON-RPC paths in this class do not
        // call this.
        Platform.Initialize();

        HttpClient client = HttpClient.Create();
        client.OnSuccess += delegate(int code, string content) {
            if(onSuccess != null) {
                onSuccess();
            }
        };
        client.OnError += delegate(int code, string content) {
            if (onError != null) {
                onError(AdError.CreateAdError(new HttpError(code, content)));
            }
        };

        // The body carries the first-launch state as it is at send time.
        client.PostJSON(URLConfig.ANALYTICS_URL, analyticsEvent.ToDictionary(IsFirstLaunch()));
    }

    /**
     *	oneSuccess : lanuchUrl
     *  onError   : AdError
     */
    public void SendClickEvent(ClickEvent clickEvent, 
                               Action<string> onSuccess, 
                               Action<AdError> onError) {

        //return immediately if the code run in Unity-editor on Windows or OSX.
        if (!Runtime.IsRunnableInUnityEditor())	{
            // The short-circuit hands back an empty URL, the same value callers get when the
            // server result has no url.
            onSuccess(String.Empty);
            return;
        }

        // Ad fields come from the click event's values, while analytics gets the default field set
        // rather than data from the click event.
        var requestDic = new SortedDictionary<string, object> () {
            { "adType", clickEvent.GetValue("adType") },
            { "adId", clickEvent.GetValue("id") },
            { "appId", Platform.Instance.AppId },
            { "campaignId", clickEvent.GetValue("campaignId") },
            { "frameId", clickEvent.GetValue("frameId") },
            { "duid", Platform.Instance.DUID },
            { "deviceType", Platform.Instance.DeviceType },
            { "analytics", AnalyticsEvent.GetDefaultAnalyticsFields()}
        };

        if (Runtime.IsIOS()) {
            requestDic.Add("idfa", Platform.Instance.IDFA);
        }

        // for Resend AdEvent
        var trackingId = clickEvent.GetValue("trackingId");
        // A trackingId is sent only when present and non-empty.
        if (!string.IsNullOrEmpty(trackingId)) {
            requestDic.Add("trackingId", trackingId);
        }

        var ajsClient = new IxdalorJsonRpcClient();
        ajsClient.OnSuccess += delegate(Dictionary<string, object> response) {
            // nestedlist is comming from server with typeof System.Collections.Generic.Dictionary<string,System.Object>
            // this is not able to cast to IDictionary<string,object>

            // following code is certain to work
            IDictionary result = DicUtil.GetDic(response, "result");
            // Defaults to an empty string when result.url is missing.
            string url = DicUtil.GetStr(result, "url", string.Empty);
            onSuccess(url);
        };
        ajsClient.OnError += delegate(HttpError error) {
            if (onError != null) {
                onError(AdError.CreateAdError(error));
            }
        };
        ajsClient.CallMethod(URLConfig.PF_API_DOMAIN_SSL_URL_v203, "promotion.fireClick", requestDic);
    }
        
    /**
	 * register BillingProduct  to Internal Database.
	 *
	 *
	 * onSuccess: ()
	 * onError  : (Error error)
	 */
    public void RegisterBillingProduct(BillingProduct billingProduct,
                                      Action onSuccess,
                                      Action<AdError> onError) {
        // A product without an id is rejected before anything is stored.
        if (string.IsNullOrEmpty(billingProduct.ProductId)) {
            if (onError != null) {
                onError(AdError.CreateInternalSDKError("ProductId is null."));
            }
            return;
        }

        // store to local storage
        try {
            // Products are stored under their ProductId in the "AdBillingProduct" storage and
            // committed immediately.
            var store = ObjectStorage.GetInstance("AdBillingProduct");
            store.Store(billingProduct.ProductId, billingProduct);
            store.Commit();

        } catch (System.Exception e) {
            MLog.ex(e);
            if (onError != null) {
                onError(AdError.CreateInternalSDKError(e.ToString()));
            }
        }

        if (onSuccess != null) {
            onSuccess();
        }

        return;
    }

    /**
     * send billing event
     */
    public void SendBillingEvent(BillingEvent billingEvent,
                              Action onSuccess,
                              Action<AdError> onError) {

        // return immediately if the code run in Unity-editor on Windows or OSX.
        if (!Runtime.IsRunnableInUnityEditor())	{
            onSuccess();
            return;
        }

        Platform.Initialize();

        HttpClient client = HttpClient.Create();
        client.OnSuccess += delegate(int code, string content) {
            if(onSuccess != null) {
                onSuccess();
            }
        };
        client.OnError += delegate(int code, string content) {
            if (onError != null) {
                onError(AdError.CreateAdError(new HttpError(code, content)));
            }
        };

        // Unlike the analytics path, the billing payload takes no first-launch value.
        IDictionary<string, object> dic = billingEvent.ToDictionary();
        client.PostJSON(URLConfig.ANALYTICS_URL, dic);
    }

    /**
     * Resend AdEvent which failed to send due to network exception.
     *
     *
     */
    public static void EnqueueUnsentEvent(AdEvent adEvent) {

        // Launch and click events are refused by exact type; any other event must be an
        // AnalyticsEvent, or the cast below throws InvalidCastException.
        if (adEvent.GetType() == typeof(LaunchEvent) || adEvent.GetType() == typeof(ClickEvent)) {
            MLog.e(adEvent.GetType() + " cannot be resent.");
            return;
        }

        AnalyticsEvent analyticsEvent = (AnalyticsEvent)adEvent;

        // store to local storage
        var store = ObjectStorage.GetInstance(RESENT_ADEVENT_PREF_NAME);
        // RequestId is the storage key, which ResendEvent later uses to remove the entry.
        store.Store(analyticsEvent.RequestId, adEvent);
        store.Commit();

        // fix max queue size
        int allCount = store.CountAll();
        // Trimming runs only once the store holds more than 100: with 103 stored, the three with
        // the smallest CreatedTs are removed and the rest committed.
        if (allCount > MAX_QUEUE_SIZE) {
            List<AnalyticsEvent> all = store.LoadAll<AnalyticsEvent>();
            // sort by earliest events
            all.Sort(delegate(AnalyticsEvent a, AnalyticsEvent b) {
                // Ascending by CreatedTs, so index 0 is the earliest event; the difference is
                // narrowed to int for the comparison result.
                return (int)(a.CreatedTs - b.CreatedTs);
            });

            // remove excess events. (top is the earliest event)
            int removeExcessCount = allCount - MAX_QUEUE_SIZE;
            for (int i = 0; i < removeExcessCount; i++) {
                store.Remove(all[i].RequestId);
                MLog.df("Removed AdEvent EnqueuedTime={0}", all[i].CreatedTs);
            }
            store.Commit();
        }

    }


    /// <summary>
    /// Static guard shared by all callers; set when a resend pass starts and cleared only after
    /// that pass's final callback.
    /// </summary>
    private static bool isRunningResendQueue = false;

    /// <summary>
    /// Per-event outcome handed to the completion callback: isSuccess and the event, plus the
    /// AdError when the send failed.
    /// </summary>
    public class ResentEventResult {
        public bool isSuccess;
        public AdEvent adEvent;
        public AdError adError;

        internal ResentEventResult(bool isSuccess, AdEvent adEvent, AdError adError) {
            this.isSuccess = isSuccess;
            this.adEvent = adEvent;
            this.adError = adError;
        }
    }

    /**
     * Try to resend event (in LIFO order)
     * this is NOT thread(s)-safe and must be called in single thread
     *
     * @param onEventResendComplete : List<ResentEventResult> 
     */
    public static void TryToResendQueuedEvents(Action<List<ResentEventResult>> onEventResendComplete)
    {
        // Without a completion callback nothing is done, and the queue is left untouched.
        if (onEventResendComplete == null) {
            MLog.w("Could not invoke TryToResendQueuedEvents because the onEventResendComplete was null.");
            return;
        }
        
        List<ResentEventResult> eventResults = new List<ResentEventResult>();

        // The offline and already-running cases still invoke the callback, with an empty result
        // list.
        if (!Runtime.IsNetworkAvailable())
        {
            MLog.i("Could not invoke TryToResendQueuedEvents because the network was not reachable.");
            onEventResendComplete(eventResults);
            return;
        }

        if (isRunningResendQueue) {
            MLog.i("Could not invoke TryToResendQueuedEvents because TryToResendQueuedEvents is running.");
            onEventResendComplete(eventResults);
            return;
        }
        // From here the guard is cleared either in the empty-queue branch below or after the last
        // event in ResendEvent.
        isRunningResendQueue = true;

        var store = ObjectStorage.GetInstance(RESENT_ADEVENT_PREF_NAME);
        var resendQueueList =  store.LoadAll<AnalyticsEvent>();

        MLog.i("ResendQueuedSize=" + resendQueueList.Count);
        if (resendQueueList.Count == 0) {
            isRunningResendQueue = false;
            onEventResendComplete(eventResults);
            return;
        }

        // sort
        resendQueueList.Sort(delegate(AnalyticsEvent a, AnalyticsEvent b) {
            // Sends go out earliest CreatedTs first.
            return (int)(a.CreatedTs - b.CreatedTs);
        });

        IEnumerator<AnalyticsEvent> resendIterator = resendQueueList.GetEnumerator();
        // The list is non-empty here, so this always lands on the first element.
        resendIterator.MoveNext();

        // Returns after starting the first send; the remaining events are sent from each send's
        // callback, not from a loop here.
        ResendEvent(resendIterator, store, eventResults, onEventResendComplete);

    }

    /// <summary>
    /// Sends e.Current, and from its success or error callback advances the enumerator and
    /// recurses, so events go out strictly one after another. After the last event the storage is
    /// released and the caller's callback receives all results. Only then is isRunningResendQueue
    /// cleared, so a TryToResendQueuedEvents call made inside that callback is turned away as still
    /// running.
    /// </summary>
    private static void ResendEvent(IEnumerator<AnalyticsEvent> e, ObjectStorage storage, List<ResentEventResult> eventResults, System.Action<List<ResentEventResult>> onEventResendComplete)
    {
        AnalyticsEvent adEvent = e.Current;
        MLog.ifo("Resend Start {0} RequestId:{1}", adEvent.GetType().Name, adEvent.RequestId);

        Action resendSuccess = delegate ()
        {
            MLog.ifo("Resend Success {0} RequestId:{1}", adEvent.GetType().Name, adEvent.RequestId);
            // A resent event leaves the queue and is committed at once, before the next event is
            // tried.
            storage.Remove(adEvent.RequestId);
            storage.Commit();
            eventResults.Add(new ResentEventResult(true, adEvent, null));

            if (e.MoveNext()) {
                ResendEvent(e, storage, eventResults, onEventResendComplete);
            }
            else {
                storage.Release();
                onEventResendComplete(eventResults);
                //terminates 
                isRunningResendQueue = false;
            }
        };

        Action<AdError> resendError = delegate(AdError error) {
            
            MLog.ifo("Resend Error {0} RequestId:{1} {2}", adEvent.GetType().Name, adEvent.RequestId, error);
            //purge queue when JSON error received, otherwise continues to store to queue.
            if (error.ErrorType == AdError.Type.JSON) {
                storage.Remove(adEvent.RequestId);
                storage.Commit();
            }

            eventResults.Add(new ResentEventResult(false, adEvent, error));
            if (e.MoveNext()) {
                ResendEvent(e, storage, eventResults, onEventResendComplete);
            }
            else {
                storage.Release();
                onEventResendComplete(eventResults);
                //terminates 
                isRunningResendQueue = false;
            }
        };

        // A fresh reporter is used for each event; its preference store has the same name as every
        // other reporter's.
        AdEventReporter reporter = new AdEventReporter();

        Type eventType = adEvent.GetType();

        //eventResends
        if (eventType == typeof(ResumeEvent)) {
            reporter.SendAnalyticsEvent((ResumeEvent)adEvent, resendSuccess, resendError);
        }
        else if (eventType == typeof(CustomEvent)) {
            reporter.SendCustomEvent((CustomEvent)adEvent, resendSuccess, resendError);
        }
        else if (adEvent is BillingEvent) {
            reporter.SendBillingEvent((BillingEvent)adEvent, resendSuccess, resendError);
        }
        else if (eventType == typeof(AnalyticsEvent)) {
            reporter.SendAnalyticsEvent(adEvent, resendSuccess, resendError);
        }
        else {
            // Unsupported types are only logged; neither callback runs for them.
            MLog.ef("Not supported re-send adEvent:{0}", adEvent.GetType().Name);
        }
    }
    
    /* CustomEvent validation */
    private bool CheckEventId(string eventId, System.Action<AdError> onError) {
        // An empty id is reported as an HttpError with UnkownErrorCode, wrapped in an AdError; the
        // caller stops on false.
        if (string.IsNullOrEmpty(eventId)) {
            var errmsg = "eventID is empty.";
            MLog.w(errmsg);
            if (onError != null) {
                onError(AdError.CreateAdError(new HttpError((int)HttpError.ErrorCode.UnkownErrorCode, errmsg)));
            }
            return false;
        }

        // Ids starting with '_', e.g. "_install", are refused the same way.
        if (eventId.StartsWith("_")) {
            var errmsg = "eventId(" + eventId + ") which starts with '_' is reserved by SDK";
            MLog.w(errmsg);
            if (onError != null) {
                onError(AdError.CreateAdError(new HttpError((int)HttpError.ErrorCode.UnkownErrorCode, errmsg)));
            }
            return false;
        }

        return true;
    }
    /* CustomEvent validation */

    /**
     * Launches target Uri with external browser
     */
    public void LaunchExternalBrowser(string url) {
        // Hands the URL to Unity's Application.OpenURL.
        Application.OpenURL(url);
    }

    /**
     * Get LaunchURL
     * @return : if not found return empty string for Consistency behavior with Android - iOS 
     */
    private string getLaunchUrl() {
        // An empty string is returned whenever the command does not report SUCCESS.
        string launchUrl = string.Empty;

        // The command carries this store's preference name and the launch_url key name along with
        // the GetLaunchUrl request.
        var command = new Command(Name.CmdExtraProtocol);
        command.AddParam(Name.preferenceName, this.pref.GetPreferenceName());
        command.AddParam(Name.launchUrlKeyName, AdEventReporter.LAUNCH_URL_PREFS_KEY_NAME);

        CommandResult result = command.Execute(Name.GetLaunchUrl);
        if (result.retCode == CommandResult.SUCCESS) {
            MLog.ifo("launch url: {0}", result.retValue);
            launchUrl = result.retValue;
        }
        return launchUrl;
    }
}
}
