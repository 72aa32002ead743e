// Stand-in for the torneTec platform SDK, which can't be had here: the platform type and the
// CAN-based DAQ interface of a device extension.
using torneTec.PlatformObjects.CAN;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public enum PlatformType
    {
        Ds_AutomotivePlatformDevice
    }
}

namespace torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ
{
    /// <summary>
    /// The operation codes that a host passes to ConfigureDaqModule.
    /// </summary>
    public enum CANModuleOperationType
    {
        DOWNLOAD,
        UPLOAD,
        UPDATE,
        SWITCH2TARGET
    }

    /// <summary>
    /// Configuration of a CAN-based measurement module.
    /// </summary>
    public interface ICanBasedDaqConfiguration
    {
        string TypeInternal
        {
            get;
        }

        string ActiveVariableDescriptionInternal
        {
            get;
        }

        PmCANInterfaceSelection InterfaceSelection
        {
            get;
        }

        PmCANInterfaceSelection InterfaceSelectionForPropertyGrid
        {
            get;
        }

        PmCANSettings CANSettings
        {
            get;
        }

        PmCANbasedDAQSettings DAQSettings
        {
            get;
        }

        void ConfigureDaqModule(int OperationType);

        void UpdateXGridProperty(string InterfacePropertyName);

        string DevicePropertyNameToInterfacePropertyName(string DevicePropertyName);

        int OnSingleDevicePropertyChanged(string DevicePropertyName);

        int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames);
    }
}
