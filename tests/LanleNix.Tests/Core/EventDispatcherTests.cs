/*
 * Drives EventDispatcher with listeners that log each delivery as name, key and first parameter
 * into a shared list, and that can stop the event or call back into the dispatcher while it runs.
 * The tests cover priority order, consumption, the queue that DispatchEvent empties, and attach
 * and detach requests deferred to UpdateTree. They also cover changes made mid-dispatch, duplicate
 * attaches, and how TCLSVersion answers a custom version string.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace LanleNix.Tests.Core
{
    public class EventDispatcherTests
    {
        private class Listener : IEventListener
        {
            public readonly string name;
            public readonly int priority;
            public readonly List<string> log;
            public bool consume;
            /// <summary>
            /// Runs after the delivery is logged and before the result returns, so a test can
            /// change the dispatcher from inside a dispatch.
            /// </summary>
            public Action<uint> onFire;

            public Listener(string name, int priority, List<string> log)
            {
                this.name = name;
                this.priority = priority;
                this.log = log;
            }

            public void AttachEvent() { }
            public void DetachEvent() { }

            public bool OnFireEvent(uint key, object param1, object param2)
            {
                // A null param1 concatenates as empty, giving entries such as "first:1:".
                log.Add(name + ":" + key + ":" + param1);
                if (onFire != null)
                    onFire(key);
                return consume;
            }

            public int GetListenerPriority(uint eventKey)
            {
                return priority;
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty dispatcher
        /// and log.
        /// </summary>
        private readonly EventDispatcher dispatcher = new EventDispatcher();
        private readonly List<string> log = new List<string>();

        [Fact]
        public void DeliversAKeyToItsListenersOnlyHighestPriorityFirst()
        {
            Listener low = new Listener("low", -1, log);
            Listener common = new Listener("common", 0, log);
            Listener high = new Listener("high", 50, log);
            Listener other = new Listener("other", 0, log);
            dispatcher.AttachListenerNow(low, DownloadEventDefs.Local_Error);
            dispatcher.AttachListenerNow(common, DownloadEventDefs.Local_Error);
            dispatcher.AttachListenerNow(high, DownloadEventDefs.Local_Error);
            dispatcher.AttachListenerNow(other, DownloadEventDefs.Local_Success);

            // param1 is 7; "other" listens on another key and stays silent, while the rest run
            // from priority 50 down to -1.
            dispatcher.FireSynchorEvent(DownloadEventDefs.Local_Error, 7, 1u);

            Assert.Equal(new[] { "high:5156:7", "common:5156:7", "low:5156:7" }, log);
        }

        [Fact]
        public void AListenerThatConsumesTheEventStopsTheLowerOnes()
        {
            Listener first = new Listener("first", 1, log);
            Listener second = new Listener("second", 0, log);
            first.consume = true;
            dispatcher.AttachListenerNow(second, 1u);
            // first is attached after second, so its lead comes from its higher priority, not from
            // attach order.
            dispatcher.AttachListenerNow(first, 1u);

            dispatcher.FireSynchorEvent(1u);

            Assert.Equal(new[] { "first:1:" }, log);
        }

        [Fact]
        public void AsynchorEventsWaitForDispatchEventAndThoseFiredThenForTheNextOne()
        {
            Listener listener = new Listener("l", 0, log);
            // Firing key 2 from inside key 1's delivery queues an event while DispatchEvent is
            // running.
            listener.onFire = delegate(uint key) { if (key == 1u) dispatcher.FireAsynchorEvent(2u, "later"); };
            dispatcher.AttachListenerNow(listener, 1u);
            dispatcher.AttachListenerNow(listener, 2u);

            dispatcher.FireAsynchorEvent(1u, "a");
            dispatcher.FireAsynchorEvent(2u, "b");
            Assert.Empty(log);

            dispatcher.DispatchEvent();
            // Only the two events queued before the call are delivered; "later", queued during it,
            // waits for the next DispatchEvent.
            Assert.Equal(new[] { "l:1:a", "l:2:b" }, log);

            dispatcher.DispatchEvent();
            Assert.Equal(new[] { "l:1:a", "l:2:b", "l:2:later" }, log);
        }

        [Fact]
        public void NextChangesWaitForUpdateTreeAndDetachNowDropsAPendingAttach()
        {
            Listener next = new Listener("next", 0, log);
            Listener dropped = new Listener("dropped", 0, log);
            dispatcher.AttachListenerNext(next, 1u);
            dispatcher.AttachListenerNext(dropped, 1u);
            // Detaching now cancels dropped's pending attach, so UpdateTree adds only next.
            dispatcher.DetachListenerNow(dropped, 1u);

            dispatcher.FireSynchorEvent(1u);
            Assert.Empty(log);
            Assert.False(dispatcher.ListenerAttached(next, 1u));

            dispatcher.UpdateTree();
            dispatcher.FireSynchorEvent(1u);
            Assert.Equal(new[] { "next:1:" }, log);

            dispatcher.DetachListenerNext(next, 1u);
            dispatcher.FireSynchorEvent(1u);
            dispatcher.UpdateTree();
            dispatcher.FireSynchorEvent(1u);
            // After DetachListenerNext the listener still hears one more event, until UpdateTree
            // applies the detach.
            Assert.Equal(new[] { "next:1:", "next:1:" }, log);
        }

        [Fact]
        public void ListenersDetachedDuringADispatchAreSkippedAndThoseAttachedWaitForTheNextEvent()
        {
            Listener closer = new Listener("closer", 1, log);
            Listener closed = new Listener("closed", 0, log);
            Listener late = new Listener("late", 0, log);
            // closer, at priority 1, runs first: closed is detached before its turn and skipped,
            // and late is attached but only heard on the next fire, where closer's repeated attach
            // of late is a duplicate that adds no second delivery.
            closer.onFire = delegate(uint key)
            {
                dispatcher.DetachListenerNow(closed, key);
                dispatcher.AttachListenerNow(late, key);
            };
            dispatcher.AttachListenerNow(closer, 1u);
            dispatcher.AttachListenerNow(closed, 1u);

            dispatcher.FireSynchorEvent(1u);
            Assert.Equal(new[] { "closer:1:" }, log);

            dispatcher.FireSynchorEvent(1u);
            Assert.Equal(new[] { "closer:1:", "closer:1:", "late:1:" }, log);
        }

        [Fact]
        public void AListenerIsAttachedToAKeyOnce()
        {
            Listener listener = new Listener("l", 0, log);
            dispatcher.AttachListenerNow(listener, 1u);
            // The second attach of the same listener to the same key is ignored, so one delivery
            // follows.
            dispatcher.AttachListenerNow(listener, 1u);

            dispatcher.FireSynchorEvent(1u);

            Assert.True(dispatcher.ListenerAttached(listener, 1u));
            Assert.Equal(new[] { "l:1:" }, log);
        }

        [Fact]
        public void AVersionCustomInfoThatMapsToNothingCallsNoConfigBackAndAFilledOneDoes()
        {
            UnityEngine.GameObject go = new UnityEngine.GameObject("TCLSVersion");
            TCLSVersion version = go.AddComponent<TCLSVersion>();
            TCLSVersion.HandleGetConfig handle = delegate(bool ok, string review, string url) { log.Add(ok + ":" + review + ":" + url); };
            // The private callback field is set through reflection so OnFireEvent has a handler to
            // call.
            typeof(TCLSVersion).GetField("handleGetConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(version, handle);

            // An empty custom string maps to no config, returns true and calls nothing back; only
            // the filled JSON's review and URL values reach the log.
            Assert.True(version.OnFireEvent(DownloadEventDefs.Version_CustomStr, "", null));
            version.OnFireEvent(DownloadEventDefs.Version_CustomStr, "{\"appleReview\":\"1.2\",\"configUrlNew\":\"http://cdn\"}", null);

            Assert.Equal(new[] { "True:1.2:http://cdn" }, log);
            UnityEngine.Object.Destroy(go);
        }
    }
}
