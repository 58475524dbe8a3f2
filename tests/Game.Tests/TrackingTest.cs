/*
 * Checks what the shared test Log records from the tracking layer: the event names Tracking calls
 * send to the Flurry agent, that only errors pass with no session open, and how Countly events are
 * emitted.
 */
using Xunit;

namespace Game.Tests
{
    public class TrackingTest : EngineTest
    {
        [Fact]
        public void AnOpenSessionSendsEventsUnderTheNamesItsCommentsGive()
        {
            Tracking.InitTraking();
            Tracking.StartTraking();
            Tracking.TrackGameFinish(true);
            Tracking.TrackPlaySymbolEvent(3, "A");
            // The event name depends on the argument: 2 gives mg2_next_letter and 4 gives
            // mg4_next_trace.
            Tracking.TrackClickNextButtonEvent(2);
            Tracking.TrackClickNextButtonEvent(4);
            Tracking.TrackClickBackButtonFromSymbolEvent(5);
            Tracking.TrackEventOneParam("level", "id", "4");
            Tracking.StartTimedEvent("menu");
            Tracking.FinishTimedEvent("menu");

            // Keeping only lines with the FlurryAgent.log prefix drops other log output, and
            // Assert.Equal compares the sequences in order.
            Assert.Equal(new[] {
                "FlurryAgent.logEvent game_finish_won {}", "FlurryAgent.logEvent mg3_play_A {}", "FlurryAgent.logEvent mg2_next_letter {}",
                "FlurryAgent.logEvent mg4_next_trace {}", "FlurryAgent.logEvent mg5_star_button {}", "FlurryAgent.logEvent level {id=4}",
                "FlurryAgent.logEvent menu {} timed", "FlurryAgent.logEventEndTimed menu" }, Log.FindAll(l => l.StartsWith("FlurryAgent.log")));
        }

        [Fact]
        public void WithNoSessionOpenOnlyErrorsAreSent()
        {
            Tracking.StartTraking();
            // Stopping right after starting leaves no session open, so the next two events are
            // dropped while the error still goes out.
            Tracking.StopTracking();
            Tracking.TrackEvent("menu");
            Tracking.TrackPlaySymbolEvent(3, "A");
            Tracking.TrackError("load", "no file");

            Assert.Equal(new[] { "FlurryAgent.logError load: no file" }, Log.FindAll(l => l.StartsWith("FlurryAgent.log")));
        }

        [Fact]
        public void CountlyEventsCountOneWithTheirSumAndSegmentation()
        {
            CountlyAgent.Instance.init("key", "http://host");
            CountlyAgent.Instance.logEvent("open");
            CountlyAgent.Instance.logEvent("buy", 2);
            // Each call reports count 1, the number becomes sum (0 when omitted), and the
            // name-value pair becomes level=5 segmentation.
            CountlyAgent.Instance.logEvent("buy", 3, "level", "5");

            Assert.Equal(new[] {
                "CountlyManager.Init key at http://host",
                "CountlyManager.Emit open count=1 sum=0 segmentation= to http://host for key",
                "CountlyManager.Emit buy count=1 sum=2 segmentation= to http://host for key",
                "CountlyManager.Emit buy count=1 sum=3 segmentation=level=5 to http://host for key" }, Log);
        }
    }
}
