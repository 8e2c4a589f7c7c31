using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdalor.Ad;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.SDK;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    public class AdEventTests : SdkTest
    {
        private static IDictionary Params(Dictionary<string, object> request)
        {
            return DicUtil.GetDic(request, "params");
        }

        [Fact]
        public void LaunchEventOpensTheTrackingUrlOnTheFirstLaunchOnly()
        {
            var helper = new AdEventReporterHelper("user-1");
            Assert.True(new AdEventReporter().IsFirstLaunch());

            helper.SendLaunchEvent();
            RunFrames();
            string expected = ServerUrl + "/track?appId=test-app&duid=" + Platform.Instance.DUID;
            Assert.Equal(new[] { expected }, Application.openedURLs);
            Assert.Contains("sendAdLaunchEvent Success", Output);
            Assert.False(new AdEventReporter().IsFirstLaunch());

            helper.SendLaunchEvent();
            RunFrames();
            Assert.Single(Application.openedURLs);
            var requests = Received("/rpc");
            Assert.Equal("app.fireInstall", requests[0]["method"]);
            Assert.Equal(new object[] { true, false }, requests.Select(r => Params(r)["isFirstLaunch"]));
        }

        [Fact]
        public void LaunchEventWithoutBrowserTrackingOpensNothing()
        {
            new AdEventReporterHelper("user-1").SendLaunchEventWithoutBrowserTracking();
            RunFrames();
            Assert.Contains("sendLaunchEventWithoutBrowserTracking Success", Output);
            Assert.Single(Received("/rpc"));
            Assert.Empty(Application.openedURLs);
        }

        [Fact]
        public void LaunchEventWithFoxShowsTheQuitDialogWithoutThePluginAndConvertsWithIt()
        {
            var helper = new AdEventReporterHelper("user-1");
            Assert.Throws<Exception>(() => helper.SendLaunchEventWithFOX());
            Assert.Contains("AlertDialog [Error] FoxPlugin is not found. (terminate)", Output);
            GameObject.Find(ViewLayerManager.GetFrontViewObjName()).SendMessage(Name.HandleOnAlertDismiss, string.Empty);
            Assert.True(Application.isQuitRequested);

            Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "FoxPlugin.dll"));
            helper.SendLaunchEventWithFOX();
            RunFrames();
            Assert.Contains("[FoxPlugin] sendConversion url=" + ServerUrl + "/track?appId=test-app&duid=" + Platform.Instance.DUID + " idfa=", Output);
            Assert.Contains("sendLaunchEventWithFOX Success", Output);
        }

        [Fact]
        public void ResumeEventFiresInstall()
        {
            new AdEventReporterHelper("user-1").SendResumeEvent();
            RunFrames();
            Assert.Contains("sendResumeEvent Success", Output);
            var request = Received("/rpc").Single();
            Assert.Equal("app.fireInstall", request["method"]);
            Assert.Equal("_RESUME", DicUtil.GetStr(DicUtil.GetDic(Params(request), "analytics"), "event_id", null));
        }

        [Fact]
        public void CustomEventIsSentOnceAndReservedIdsAreRefused()
        {
            var helper = new AdEventReporterHelper("user-1");
            helper.SendCustomEvent("stage1");
            RunFrames();
            helper.SendCustomEvent("stage1");
            helper.SendCustomEvent("");
            helper.SendCustomEvent("_LAUNCH");
            RunFrames();

            var request = Received("/rpc").Single();
            Assert.Equal("app.fireCustomEvent", request["method"]);
            Assert.Equal("stage1", Params(request)["eventId"]);
            Assert.Contains("SendCustomEvent stage1 Success", Output);
            Assert.Contains("SendCustomEvent stage1 has been already sent.", Output);
            Assert.Contains("eventID is empty.", Output);
            Assert.Contains("eventId(_LAUNCH) which starts with '_' is reserved by SDK", Output);
        }

        [Fact]
        public void AnalyticsEventPostsTheUserIdAndPayload()
        {
            var helper = new AdEventReporterHelper("user-7");
            helper.SetPayload(new Dictionary<string, string> { { "level", "3" } });
            helper.SendAnalyticsEvent("stage_clear");
            RunFrames();
            Assert.Contains("SendAnalyticsEvent stage_clear Success", Output);
            var posted = Received("/analytics").Single();
            Assert.Equal("stage_clear", posted["event_id"]);
            Assert.Equal("user-7", posted["uid"]);
            Assert.Equal("3", DicUtil.GetStr(DicUtil.GetDic(posted, "payload"), "level", null));
            Assert.Equal("test-app", posted["app_id"]);
        }

        [Fact]
        public void ClickEventHandsBackTheLandingUrl()
        {
            var data = new AdData { responseData = new SerializableHashtable { { "adType", "banner" }, { "id", "ad9" }, { "campaignId", "c3" }, { "frameId", "A" } } };
            string landingUrl = null;
            new AdEventReporter().SendClickEvent(new ClickEvent(data), url => landingUrl = url, error => Assert.Fail(error.ToString()));
            RunFrames();
            Assert.Equal(ServerUrl + "/landing?adId=ad9&campaignId=c3", landingUrl);
            Assert.Equal("promotion.fireClick", Received("/rpc").Single()["method"]);
        }

        [Fact]
        public void OnTheWindowsOrOsxEditorCallsReturnAtOnce()
        {
            var reporter = new AdEventReporter();
            foreach (var platform in new[] { RuntimePlatform.WindowsEditor, RuntimePlatform.OSXEditor }) {
                Application.platform = platform;
                var answers = new List<string>();
                reporter.SendLaunchEvent(new LaunchEvent(), (browser, url) => answers.Add(browser + url), null);
                reporter.SendCustomEvent(new CustomEvent("c"), () => answers.Add("custom"), null);
                reporter.SendAnalyticsEvent(new AnalyticsEvent("a"), () => answers.Add("analytics"), null);
                reporter.SendClickEvent(new ClickEvent(), url => answers.Add("click" + url), null);
                Assert.Equal(new[] { "False", "custom", "analytics", "click" }, answers);
            }
            RunFrames();
            Assert.DoesNotContain("[AdServer]", Output);
        }

        [Fact]
        public void JsonRpcErrorArrivesAsJsonAdError()
        {
            WriteConfig("", ServerUrl + "/rpc", ServerUrl + "/analytics");
            AdError received = null;
            new AdEventReporter().SendCustomEvent(new CustomEvent("c"), () => Assert.Fail("sent"), error => received = error);
            RunFrames();
            Assert.Equal(AdError.Type.JSON, received.ErrorType);
            Assert.Contains("appId is missing", received.ToString());
        }
    }
}
