/*
 * Checks that single and multiple device property changes raise XGridUpdate with the platform as
 * source, one name per update and in call order.
 */
using System.Collections.Generic;

using torneTec.PlatformObjects;
using Xunit;

namespace CSMPlatformTests
{
    /// <summary>
    /// Device property changes reaching the XGrid (job 6).
    /// </summary>
    public class DevicePropertyTests
    {
        [Fact]
        public void ChangedNamesReachUpdateAndAnEmptyNameReachesNothing()
        {
            CSMPlatform platform = new CSMPlatform();
            List<string> updates = new List<string>();
            platform.XGridUpdate += delegate(object source, string propertyName)
            {
                Assert.Same(platform, source);
                updates.Add(propertyName);
            };

            platform.OnSingleDevicePropertyChanged("BTR0");
            string[] names = new string[] { "BTR1", "", "CurrentChannel" };
            platform.OnMultipleDevicePropertiesChanged(ref names);
            platform.OnSingleDevicePropertyChanged("");

            // The empty name inside the array and the empty single name add nothing, so three of
            // the five names arrive.
            Assert.Equal(new string[] { "BTR0", "BTR1", "CurrentChannel" }, updates);
        }
    }
}
