/*
 * Checks that each platform callback raises its own event once and that a removed handler stays
 * silent. It also checks that automation calls made from a thread-pool (MTA) thread raise their
 * events on an STA thread with AutomationFlag set. Handlers append to a shared list, so the list
 * order is the order in which the events fired.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using Xunit;

namespace CSMPlatformTests
{
    /// <summary>
    /// Platform events and the automation interface from any thread (jobs 7 and 8).
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// Each call makes a new delegate over its own captured name, so two calls never yield
        /// equal handlers; that is why the test keeps the plugged handler in a variable, to remove
        /// it later.
        /// </summary>
        private static EventHandler<EventArgs> Record(List<string> fired, string eventName)
        {
            return delegate(object sender, EventArgs e)
            {
                fired.Add(eventName);
            };
        }

        [Fact]
        public void EachCallbackFiresItsEventAndARemovedHandlerDoesNot()
        {
            CSMPlatform platform = new CSMPlatform();
            List<string> fired = new List<string>();
            EventHandler<EventArgs> plugged = Record(fired, "Plugged");
            platform.PlatformConnected += Record(fired, "Connected");
            platform.PlatformDisconnected += Record(fired, "Disconnected");
            platform.PlatformPlugged += plugged;
            platform.PlatformUnplugged += Record(fired, "Unplugged");
            platform.PlatformMeasurementDataLost += Record(fired, "DataLost");
            platform.PlatformMeasurementStarting += Record(fired, "Starting");
            platform.PlatformMeasurementStartingFailed += Record(fired, "StartingFailed");
            platform.PlatformMeasurementStarted += Record(fired, "Started");
            platform.PlatformMeasurementStopped += Record(fired, "Stopped");

            platform.OnPlatformConnected();
            platform.OnPlatformDisconnected();
            platform.OnPlatformPlugged();
            platform.OnPlatformUnplugged();
            platform.OnPlatformMeasurementDataLost();
            platform.OnPlatformMeasurementStarting();
            platform.OnPlatformMeasurementStartingFailed();
            platform.OnPlatformMeasurementStarted();
            platform.OnPlatformMeasurementStopped();
            platform.PlatformPlugged -= plugged;
            // With its only handler removed, this second plugged callback adds nothing, so Plugged
            // appears once in the list below.
            platform.OnPlatformPlugged();

            Assert.Equal(new string[] { "Connected", "Disconnected", "Plugged", "Unplugged", "DataLost",
                "Starting", "StartingFailed", "Started", "Stopped" }, fired);
        }

        [Fact]
        public async Task AutomationCallsFromAnMTAThreadRunOnAnSTAThreadAsAutomationCalls()
        {
            CSMPlatform platform = new CSMPlatform();
            IPmCSMPlatform automation = platform;
            List<string> fired = new List<string>();
            platform.PlatformMeasurementStartingFailed += Record(fired, "StartingFailed");
            platform.PlatformConnected += delegate(object sender, EventArgs e)
            {
                // The handler asserts where it runs, so it fails unless Connect reaches it on an
                // STA thread flagged as an automation call.
                Assert.Equal(ApartmentState.STA, Thread.CurrentThread.GetApartmentState());
                Assert.True(AutomationFlag.IsSet);
                fired.Add("Connected");
            };

            await Task.Run(delegate()
            {
                Assert.Equal(ApartmentState.MTA, Thread.CurrentThread.GetApartmentState());
                // Called before Connect; the expected list at the end shows that it raises
                // StartingFailed, ahead of Connected.
                automation.StartMeasurement();
                automation.Connect();
                // Read right after Connect returns, so the connection must already be complete by
                // then.
                Assert.Equal(ConnectionState.Connected, automation.ConnectionState);
            });

            Assert.Equal(new string[] { "StartingFailed", "Connected" }, fired);
        }
    }
}
