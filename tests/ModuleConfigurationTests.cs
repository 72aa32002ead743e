/*
 * Checks that each CAN module code given to ConfigureDaqModule reaches
 * MeasurementModuleConfiguration as the matching operation and that an unmatched code reaches it
 * as none. It also checks that the progress bar ends full and closed.
 */
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformObjects;
using Xunit;

namespace CSMPlatformTests
{
    /// <summary>
    /// Configuring the measurement module (job 5).
    /// </summary>
    public class ModuleConfigurationTests
    {
        [Fact]
        public void EachCodeReachesTheModuleAsItsOperationAndTheProgressBarCloses()
        {
            CSMPlatform platform = new CSMPlatform();
            // GetOperation is looked up by platform name, so the name is set first and every check
            // below uses it.
            platform.Name = "configured module";
            ConsoleProgressbar progress = (ConsoleProgressbar)platform.FeatureManager.GetFeature("ProgressbarProvider");

            platform.ConfigureDaqModule((int)CANModuleOperationType.DOWNLOAD);
            Assert.Equal(OperationType.OPERATION_TYPE_DOWNLOAD, MeasurementModuleConfiguration.GetOperation(platform.Name));
            platform.ConfigureDaqModule((int)CANModuleOperationType.UPLOAD);
            Assert.Equal(OperationType.OPERATION_TYPE_UPLOAD, MeasurementModuleConfiguration.GetOperation(platform.Name));
            platform.ConfigureDaqModule((int)CANModuleOperationType.UPDATE);
            Assert.Equal(OperationType.OPERATION_TYPE_UPDATE, MeasurementModuleConfiguration.GetOperation(platform.Name));
            platform.ConfigureDaqModule((int)CANModuleOperationType.SWITCH2TARGET);
            Assert.Equal(OperationType.OPERATION_TYPE_SWITCH2TARGET, MeasurementModuleConfiguration.GetOperation(platform.Name));
            // 42 is expected to match none of the four codes, so the module gets
            // OPERATION_TYPE_NONE.
            platform.ConfigureDaqModule(42);
            Assert.Equal(OperationType.OPERATION_TYPE_NONE, MeasurementModuleConfiguration.GetOperation(platform.Name));

            // Checked after the unmatched code as well, so even that call must leave the bar at
            // 100 and closed.
            Assert.Equal(100, progress.Percent);
            Assert.False(progress.IsOpen);
        }
    }
}
