// Stand-in for the torneTec platform SDK, which can't be had here: the measurement module's
// configuration, recorded instead of sent to a module.
using System.Collections.Generic;

using torneTec.Common.Automation;

namespace torneTec.MeasurementModuleConfig
{
    public enum OperationType
    {
        OPERATION_TYPE_NONE,
        OPERATION_TYPE_DOWNLOAD,
        OPERATION_TYPE_UPLOAD,
        OPERATION_TYPE_UPDATE,
        OPERATION_TYPE_SWITCH2TARGET
    }

    /// <summary>
    /// Configures the measurement modules by name.
    /// </summary>
    public static class MeasurementModuleConfiguration
    {
        private static readonly Dictionary<string, OperationType> s_Operations = new Dictionary<string, OperationType>();

        /// <summary>
        /// Records the operation for the named module.
        /// </summary>
        public static void ConfigureDaqDevice(string deviceName, OperationType operation, ISimpleProgressProvider progress)
        {
            lock (s_Operations)
            {
                s_Operations[deviceName] = operation;
            }
        }

        /// <summary>
        /// The last operation configured for the named module; throws when it has none.
        /// </summary>
        public static OperationType GetOperation(string deviceName)
        {
            lock (s_Operations)
            {
                return s_Operations[deviceName];
            }
        }
    }
}
