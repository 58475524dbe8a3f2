/*
 * Checks PurchaseUtil's purchase and restore flows: which callback answers, how many of an item
 * are owned, and which tracking event is logged. Buy and Restore record each callback as a word in
 * answers, so the order and count of replies can be compared. Unibiller.AnswerInTest sets how the
 * store answers the requests that follow.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using TYPE = PurchaseUtil.TYPE_PURCHASE;

namespace Game.Tests
{
    public class PurchaseTest : EngineTest
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with an empty
        /// list.
        /// </summary>
        readonly List<string> answers = new List<string>();

        void Buy(TYPE type)
        {
            PurchaseUtil.Instance.Purchase(type, () => answers.Add("paid"), () => answers.Add("error"), () => answers.Add("cancelled"));
        }

        void Restore(TYPE type)
        {
            PurchaseUtil.Instance.restoreTransaction(type, () => answers.Add("restored"), () => answers.Add("error"));
        }

        [Fact]
        public void APurchaseAfterTheStartAsksTheStoreWhichAnswersUnpaid()
        {
            new GameObject("AppStart", typeof(AppStart));
            // One frame lets AppStart set up the store and tracking. With no answer set, the store
            // replies Unpaid, which reaches the error callback and logs a failed event.
            Engine.Step();

            Buy(TYPE.LEVEL_5);

            Assert.Equal(new[] { "error" }, answers);
            Assert.Contains("Unibiller.initiatePurchase rg.preschool.level_5: Unpaid", Log);
            Assert.Contains("FlurryAgent.logEvent ub_purchase_LEVEL_5_failed {}", Log);
            Assert.Equal(0, PurchaseUtil.Instance.GetPurchaseCount(TYPE.LEVEL_5));
        }

        [Fact]
        public void APaidPurchaseIsOwnedAndACancelledOneOnlyCancels()
        {
            Tracking.StartTraking();
            PurchaseUtil.Instance.InitUnibill();

            // Tracking and billing are started directly here, without AppStart. The paid item
            // counts as owned, while the cancelled one stays at 0 and reaches only the cancel
            // callback.
            Unibiller.AnswerInTest(Unibiller.StandInAnswer.Pay);
            Buy(TYPE.LEVEL_8);
            Unibiller.AnswerInTest(Unibiller.StandInAnswer.Cancel);
            Buy(TYPE.LEVEL_ALL);

            Assert.Equal(new[] { "paid", "cancelled" }, answers);
            Assert.Equal(1, PurchaseUtil.Instance.GetPurchaseCount(TYPE.LEVEL_8));
            Assert.Equal(0, PurchaseUtil.Instance.GetPurchaseCount(TYPE.LEVEL_ALL));
            Assert.Equal(new[] { "FlurryAgent.logEvent ub_purchase_LEVEL_8_success {}", "FlurryAgent.logEvent ub_purchase_LEVEL_ALL_canceled {}" },
                Log.FindAll(l => l.StartsWith("FlurryAgent.logEvent")));
        }

        [Fact]
        public void ARestoreFailsUnpaidAndSucceedsWhenTheStorePays()
        {
            Tracking.StartTraking();
            PurchaseUtil.Instance.InitUnibill();

            // The first restore runs with no answer set and fails. Only after Pay does the same
            // restore succeed.
            Restore(TYPE.LEVEL_ALL);
            Unibiller.AnswerInTest(Unibiller.StandInAnswer.Pay);
            Restore(TYPE.LEVEL_ALL);

            Assert.Equal(new[] { "error", "restored" }, answers);
            Assert.Equal(new[] { "FlurryAgent.logEvent ub_restore_LEVEL_ALL_failed {}", "FlurryAgent.logEvent ub_restore_LEVEL_ALL_success {}" },
                Log.FindAll(l => l.StartsWith("FlurryAgent.logEvent")));
        }
    }
}
