/*
 * Checks that a platform offers the CAN interface selection page and the BTR page, both built on
 * its own objects, ahead of two base pages. It also checks that the interface selection follows
 * the channels in CANHardware and that the property grid shows resource texts. The second test
 * changes CANHardware, which any platform reads, so it removes the channels again in a finally
 * block.
 */
using System.ComponentModel;

using torneTec.PlatformManagement;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;
using Xunit;

namespace CSMPlatformTests
{
    /// <summary>
    /// Wizard pages and the CAN settings in the property grid (jobs 3 and 4).
    /// </summary>
    public class CANTests
    {
        [Fact]
        public void WizardPagesAreTheCANPagesThenTheBasePages()
        {
            CSMPlatform platform = new CSMPlatform();
            // Both values differ from the PmCANSettings defaults 0x00 and 0x1C, so the checks
            // below show that the page got the current settings.
            platform.CANSettings.BTR0 = 0x01;
            platform.CANSettings.BTR1 = 0x2F;

            object[] pages = platform.ProvideWizardPages(WizardPurpose.NmmcTransmission4INmmcTransmission5, 0);

            Assert.Equal(4, pages.Length);
            Assert.Same(platform.InterfaceSelection, Assert.IsType<DSCANInterfaceSelectionWizardPage>(pages[0]).InterfaceSelection);
            BTRPropertiesData btr = Assert.IsType<DSCANSettingsBTRWizardPage>(pages[1]).BTRProperties;
            Assert.Same(platform.CANSettings, btr.Settings);
            Assert.Equal(0x01, btr.BTR0);
            Assert.Equal(0x2F, btr.BTR1);
            Assert.Equal(new object[] { "Platform name", "Summary" }, new object[] { pages[2], pages[3] });
        }

        [Fact]
        public void InterfaceSelectionRescansAndTheGridTextsComeFromTheResources()
        {
            CSMPlatform platform = new CSMPlatform();
            CANHardware.Plug("test CAN 1");
            CANHardware.Plug("test CAN 2");
            try
            {
                // Traced through UpdateAvailableChannelsAndCurrentSelection: no channel was
                // current, so the first of the two is taken. After CAN 1 is unplugged it is gone
                // and CAN 2, now first, is taken; with none left the current channel becomes null.
                Assert.Equal("test CAN 1", platform.InterfaceSelection.CurrentChannel);
                CANHardware.Unplug("test CAN 1");
                Assert.Equal("test CAN 2", platform.InterfaceSelectionForPropertyGrid.CurrentChannel);
            }
            finally
            {
                CANHardware.Unplug("test CAN 1");
                CANHardware.Unplug("test CAN 2");
            }
            Assert.Null(platform.InterfaceSelection.CurrentChannel);

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(platform);
            Assert.Equal("CAN Interface", properties["InterfaceSelectionForPropertyGrid"].Category);
            Assert.Equal("Interface selection", properties["InterfaceSelectionForPropertyGrid"].DisplayName);
            Assert.Equal("DAQ Settings", properties["DAQSettings"].Category);
        }
    }
}
