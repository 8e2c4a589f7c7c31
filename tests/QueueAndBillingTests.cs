using System.Collections.Generic;
using System.Linq;
using Ixdalor.Ad;
using Ixdalor.Core.Base.Util;
using UnityEngine;
using Xunit;

namespace Ixdalor.Tests
{
    public class QueueAndBillingTests : SdkTest
    {
        private static ObjectStorage Queue()
        {
            return ObjectStorage.GetInstance(AdEventReporter.RESENT_ADEVENT_PREF_NAME);
        }

        private static List<AdEventReporter.ResentEventResult> Resend()
        {
            List<AdEventReporter.ResentEventResult> results = null;
            AdEventReporter.TryToResendQueuedEvents(r => results = r);
            RunFrames();
            return results;
        }

        [Fact]
        public void BillingEventsCarryTheRegisteredProduct()
        {
            var reporter = new AdEventReporter();
            reporter.RegisterBillingProduct(new IABBillingProduct("gem", 120m, "JPY", "JPY 120"), null, null);
            reporter.RegisterBillingProduct(new IAPBillingProduct("coin", 1.99m, "USD", "USD 1.99"), null, null);
            ObjectStorage.GetInstance(BillingProduct.BILLING_PRODUCT_PREF_NAME).Release();
            int sent = 0;
            reporter.SendBillingEvent(new IABBillingEvent("order-1", "gem"), () => sent++, null);
            reporter.SendBillingEvent(new IAPBillingEvent("tx-1", "coin", 2), () => sent++, null);
            reporter.SendBillingEvent(new IABBillingEvent("order-2", "unknown"), () => sent++, null);
            RunFrames();

            Assert.Equal(3, sent);
            var posted = Received("/analytics").ToDictionary(p => (string)p["billing_product_id"]);
            Assert.Equal(new object[] { "IAB", "order-1", 1L, 120L, "JPY", "JPY 120" }, Billing(posted["gem"]));
            Assert.Equal(new object[] { "IAP", "tx-1", 2L, 1.99, "USD", "USD 1.99" }, Billing(posted["coin"]));
            Assert.Equal(new object[] { "IAB", "order-2", 1L, 0L, null, "" }, Billing(posted["unknown"]));
        }

        private static object[] Billing(Dictionary<string, object> posted)
        {
            return new[] { "billing_method", "billing_transaction_id", "billing_quantity", "billing_price", "billing_price_locale", "billing_formatted_price" }
                .Select(key => posted[key]).ToArray();
        }

        [Fact]
        public void FailedEventsAreQueuedAndKeptForTheNextRun()
        {
            WriteConfig("test-app", ClosedUrl() + "/rpc", ClosedUrl() + "/analytics");
            var helper = new AdEventReporterHelper("user-1");
            helper.SendResumeEvent();
            helper.SendCustomEvent("custom1");
            helper.SendAnalyticsEvent("analytics1");
            RunFrames();

            Queue().Release();
            var queued = Queue().LoadAll<AnalyticsEvent>();
            Assert.Equal(new[] { "_RESUME", "analytics1", "custom1" }, queued.Select(e => e.EventId).OrderBy(id => id));
            Assert.IsType<ResumeEvent>(queued.Single(e => e.EventId == "_RESUME"));
            Assert.IsType<CustomEvent>(queued.Single(e => e.EventId == "custom1"));
            Assert.Equal("user-1", queued.Single(e => e.EventId == "analytics1").UserId);
        }

        [Fact]
        public void LaunchAndClickAreRefusedAndTheEarliestIsDroppedPastOneHundred()
        {
            AdEventReporter.EnqueueUnsentEvent(new LaunchEvent());
            AdEventReporter.EnqueueUnsentEvent(new ClickEvent(new AdData()));
            Assert.Equal(0, Queue().CountAll());

            var events = Enumerable.Range(0, 101).Select(i => new AnalyticsEvent("e" + i) { CreatedTs = 1000 + i }).ToList();
            foreach (var e in events.AsEnumerable().Reverse()) {
                AdEventReporter.EnqueueUnsentEvent(e);
            }
            Assert.Equal(100, Queue().CountAll());
            Assert.Null(Queue().Load<AnalyticsEvent>(events[0].RequestId));
            Assert.NotNull(Queue().Load<AnalyticsEvent>(events[1].RequestId));
        }

        [Fact]
        public void ResendGoesOldestFirstAndDropsSentAndJsonErrorsOnly()
        {
            AdEventReporter.EnqueueUnsentEvent(new AnalyticsEvent("newer") { CreatedTs = 2000 });
            AdEventReporter.EnqueueUnsentEvent(new ResumeEvent() { CreatedTs = 1000 });
            AdEventReporter.EnqueueUnsentEvent(new IABBillingEvent("order-1", "gem") { CreatedTs = 3000 });

            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Empty(Resend());
            Assert.Equal(3, Queue().CountAll());
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

            WriteConfig("", ServerUrl + "/rpc", ClosedUrl() + "/analytics");
            var results = Resend();
            Assert.Equal(new[] { "_RESUME", "newer", "_BILLING" }, results.Select(r => ((AnalyticsEvent)r.adEvent).EventId));
            Assert.Equal(new[] { AdError.Type.JSON, AdError.Type.NETWORK_ERROR, AdError.Type.NETWORK_ERROR }, results.Select(r => r.adError.ErrorType));
            Assert.Equal(2, Queue().CountAll());

            WriteConfig("test-app", ServerUrl + "/rpc", ServerUrl + "/analytics");
            results = Resend();
            Assert.True(results.All(r => r.isSuccess));
            Assert.Equal(new[] { "newer", "_BILLING" }, Received("/analytics").Select(p => p["event_id"]));
            Assert.Equal(0, Queue().CountAll());
            Assert.Empty(Resend());
        }
    }
}
