/*
 * Checks that a new platform hands out the same interface selection, CAN settings and DAQ settings
 * objects on every read. It also checks that the host sees the platform's fixed identity through
 * DeviceExtensionBase, and that a second Dispose returns while another thread holds the platform's
 * lock.
 */
using System;
using System.Threading;

using torneTec.Common.InterfaceDefinitions.ModelDescription;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformBase;
using torneTec.PlatformObjects;
using Xunit;

namespace CSMPlatformTests
{
    /// <summary>
    /// Creating, identifying and disposing a platform (jobs 1, 2 and 9).
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void NewPlatformHandsOutItsThreeAggregates()
        {
            CSMPlatform platform = new CSMPlatform();

            Assert.NotNull(platform.InterfaceSelection);
            Assert.NotNull(platform.CANSettings);
            Assert.NotNull(platform.DAQSettings);
            // The grid property returns the very same object, not a copy.
            Assert.Same(platform.InterfaceSelection, platform.InterfaceSelectionForPropertyGrid);
            Assert.Same(platform.CANSettings, platform.CANSettings);
            Assert.Same(platform.DAQSettings, platform.DAQSettings);
        }

        [Fact]
        public void HostReadsTheDeviceIdentity()
        {
            DeviceExtensionBase device = new CSMPlatform();

            Assert.Equal(new Guid("B79F4841-21A9-40fc-BCC6-92F913E68557"), device.DeviceGuid);
            Assert.Equal(PlatformType.Ds_AutomotivePlatformDevice, device.Type);
            Assert.Equal((int)DeviceNumber.DS_MM_MMCAN_LIBNUM, device.SubModuleNumber);
        }

        /// <summary>
        /// A device extension derived from CSMPlatform, as the host loads them.
        /// </summary>
        private sealed class DerivedPlatform : CSMPlatform
        {
            /// <summary>
            /// Exposes the protected SyncRoot so the test can hold the lock that Dispose would
            /// take.
            /// </summary>
            public object Lock
            {
                get
                {
                    return SyncRoot;
                }
            }
        }

        [Fact]
        public void SecondDisposeReturnsAtOnceWithoutTakingTheLock()
        {
            DerivedPlatform platform = new DerivedPlatform();
            platform.Dispose();
            Assert.True(platform.Disposed);

            using (ManualResetEventSlim locked = new ManualResetEventSlim(), release = new ManualResetEventSlim())
            {
                // The holder takes the lock, signals, and keeps the lock until release is set, so
                // the second Dispose runs while the lock is held.
                Thread holder = new Thread(delegate()
                {
                    lock (platform.Lock)
                    {
                        locked.Set();
                        release.Wait();
                    }
                });
                holder.Start();
                locked.Wait();
                try
                {
                    Thread second = new Thread(platform.Dispose);
                    second.Start();
                    // Join returns false after five seconds if Dispose is still waiting for the
                    // lock; the test requires Dispose to finish within that time.
                    Assert.True(second.Join(5000));
                }
                finally
                {
                    // Release is set in finally so the holder leaves the lock even when the join
                    // check fails.
                    release.Set();
                }
            }
        }
    }
}
