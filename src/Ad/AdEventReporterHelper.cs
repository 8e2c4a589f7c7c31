/*
 * Wraps AdEventReporter with fire-and-forget calls that build events, attach a stored user id and
 * payload, and log the outcome. Each helper owns one reporter, created in the constructor, and
 * every launch, resume, analytics and custom event goes through it. Failed resume, analytics and
 * custom events are put into the shared unsent queue, and TryToResendQueuedEvents replays that
 * queue and logs success and error counts. One launch variant opens the server's tracking URL in a
 * browser and another ignores it. The FOX variant passes the URL to a plugin component found by
 * name and invoked by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Ixdalor.Core.SDK;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Ui;
using Ixdalor.Core.Base.Net;


namespace Ixdalor.Ad {
[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
public class AdEventReporterHelper {

    /// <summary>
    /// Component name passed to AddComponent when looking up the plugin.
    /// </summary>
    private const string foxModuleName = "FoxPlugin";

    private AdEventReporter reporter;

    /// <summary>
    /// Null means no payload is attached; otherwise it is set on each event this helper builds,
    /// except custom events.
    /// </summary>
    private SerializableHashtable payload;

    public AdEventReporterHelper(string userId)
    {
        reporter = new AdEventReporter();
        UserId = userId;
    }

    public string UserId { get; private set; }

    /// <summary>
    /// A null dictionary clears the stored payload; a non-null one is wrapped in a new
    /// SerializableHashtable.
    /// </summary>
    public void SetPayload(Dictionary<string, string> payload)
    {
        if (payload == null) {
            this.payload = null;
        } else {
            this.payload = new SerializableHashtable(payload);
        }
    }

    public void SendLaunchEvent()
    {
        var launchEvent = new LaunchEvent();
        AddUserIdAndPayload(launchEvent);

        reporter.SendLaunchEvent(launchEvent,
            delegate(bool isBrowserAdTrackingNeeded, string browserAdTrackingURL) {

                MLog.ifo("isBrowser:{0}, TrackingURL:{1}", isBrowserAdTrackingNeeded, browserAdTrackingURL);

                // The browser is opened only when the server response asks for it.
                if (isBrowserAdTrackingNeeded) {
                    reporter.LaunchExternalBrowser(browserAdTrackingURL);
                }

                MLog.i("sendAdLaunchEvent Success");
            },
            delegate(AdError error) {

                MLog.e("sendAdLaunchEvent Error: " + error);
        });
    }

    /// <summary>
    /// Sends the same launch event but drops the server's browser-tracking result.
    /// </summary>
    public void SendLaunchEventWithoutBrowserTracking()
    {
        var launchEvent = new LaunchEvent();
        AddUserIdAndPayload(launchEvent);

        reporter.SendLaunchEvent(launchEvent,
            delegate(bool isBrowserAdTrackingNeeded, string browserAdTrackingURL) {

                MLog.i("sendLaunchEventWithoutBrowserTracking Success");
            },
            delegate(AdError error) {

                MLog.e("sendLaunchEventWithoutBrowserTracking Error: " + error);
        });
    }

    public void SendLaunchEventWithFOX()
    {
        GameObject foxObject = new GameObject();
        // The component is looked up by name; a null result shows the quit dialog and then throws.
        Component foxComponent = foxObject.AddComponent(foxModuleName);
        if(foxComponent == null)
        {
            this.ShowQuitDialog("FoxPlugin is not found.");
            throw new Exception("FoxPlugin is not found.");
        }

        foxComponent.name = "foxObject" + foxComponent.GetHashCode();
        // Only the Type is kept; the later sendConversion call is static, so it does not need the
        // GameObject destroyed below.
        Type foxType = foxComponent.GetType();


        //This GameObject shouldn't exit forever because it does not be needed anymore.  
        GameObject.DestroyObject(foxComponent.gameObject);

        var launchEvent = new LaunchEvent();
        AddUserIdAndPayload(launchEvent);

        reporter.SendLaunchEvent(launchEvent,
            delegate(bool isBrowserAdTrackingNeeded, string browserAdTrackingURL) {

                MLog.ifo("isBrowser:{0}, TrackingURL:{1}", isBrowserAdTrackingNeeded, browserAdTrackingURL);

                try {
                    MethodInfo method = foxType.GetMethod("sendConversion", new Type[]{typeof(String), typeof(String)});
                    // Calls the static sendConversion(string, string) with the tracking URL and
                    // the IDFA; a missing method or a failing call shows the quit dialog and
                    // throws from inside the success callback.
                    method.Invoke(null, new String[]{browserAdTrackingURL, Platform.Instance.IDFA});
                }
                catch(Exception) {

                    this.ShowQuitDialog("FoxPlugin is not compatible.");
                    throw new Exception("FoxPlugin is not compatible.");
                }

                MLog.i("sendLaunchEventWithFOX Success");
            },
            delegate(AdError error) {

                MLog.e("sendLaunchEventWithFOX Error: " + error);
        });
    }

    public void SendResumeEvent()
    {
        var resumeEvent = new ResumeEvent();
        AddUserIdAndPayload(resumeEvent);

        reporter.SendAnalyticsEvent(resumeEvent, 
            delegate() {
                MLog.i("sendResumeEvent Success");
            },
            delegate(AdError error) {
                MLog.e("sendResumeEvent Error:" + error);
                //enqueue Unsent Event
                AdEventReporter.EnqueueUnsentEvent(resumeEvent);
            }
        );
    }

    public void SendCustomEvent(string eventId)
    {

        // Unlike the other senders, this one attaches no UserId or payload to the event.
        var customEvent = new CustomEvent(eventId);

        // The send is skipped when this id's sent flag is already 1.
        if (!reporter.IsCustomEventSent(customEvent)) {

            reporter.SendCustomEvent(customEvent,
                delegate() {
                    MLog.i("SendCustomEvent " + eventId + " Success");
                },
                delegate(AdError error) {
                    MLog.e("SendCustomEvent " + eventId + " Error:" + error);
                    //enqueue Unsent Event
                    AdEventReporter.EnqueueUnsentEvent(customEvent);
            });
        }
        else {
            MLog.e("SendCustomEvent " + eventId + " has been already sent.");
        }
    }

    /*Analytics Event API*/
    public void SendAnalyticsEvent(string eventId) {

        // A plain AnalyticsEvent, so the reporter posts it to the analytics URL rather than
        // rerouting or rejecting it.
        var someEvent = new AnalyticsEvent(eventId);
        AddUserIdAndPayload(someEvent);

        reporter.SendAnalyticsEvent(someEvent,
                                   delegate() {
            MLog.i("SendAnalyticsEvent " + eventId + " Success");
        },
        delegate(AdError error) {
            MLog.e("SendAnalyticsEvent " + eventId + " Error:" + error);
            //enqueue Unsent Event
            AdEventReporter.EnqueueUnsentEvent(someEvent);
        });
        
    }
    /*Analytics Event API*/
    
    public void TryToResendQueuedEvents()
    {
        // The callback also runs with an empty list when offline or when a pass is already
        // running, and that case is logged here as empty.
        AdEventReporter.TryToResendQueuedEvents(delegate(List<AdEventReporter.ResentEventResult> resentEventResults) {
            
            if(resentEventResults.Count == 0) {
                MLog.i("resentEventResults is empty.");
                return;
            }
            
            int successCount = 0;
            int errorCount = 0;
            
            foreach(AdEventReporter.ResentEventResult result in resentEventResults) {
                if(result.isSuccess) {
                    MLog.ifo("Resend Success. AdEvent:{0}", result.adEvent);
                    successCount++;
                }
                else {
                    MLog.ifo("Resend Error.   AdEvent:{0}, AdError:{1}", result.adEvent, result.adError);
                    errorCount++;
                }
            }
            
            MLog.ifo("ResentEventResult successCount={0}, errorCount={1} ", successCount, errorCount);
        });
    }

    /// <summary>
    /// Fields are overwritten only with non-null values, so an unset UserId or payload leaves the
    /// event's own values.
    /// </summary>
    private void AddUserIdAndPayload(AnalyticsEvent targetEvent)
    {
        if (targetEvent == null) {
            MLog.e("AddUserIdAndPayload's argument is null");
            return;
        }

        if (this.UserId != null) {
            targetEvent.UserId = this.UserId;
        }

        if (this.payload != null) {
            targetEvent.Payload = this.payload;
        }
    }

    /// <summary>
    /// Dismissing the dialog quits the application.
    /// </summary>
    private void ShowQuitDialog(string err_msg)
    {
        AlertDialog.GetInstance()
            .SetTitle("Error")
            .SetMessage(err_msg)
            .SetOkLabel("terminate")
            .SetOnDismiss(delegate (AlertDialog dialog, string message) {
                Application.Quit();
            }).ShowAlert();
    }
}
}
