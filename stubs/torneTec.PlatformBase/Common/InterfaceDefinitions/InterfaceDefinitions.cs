// Stand-in for the torneTec platform SDK, which can't be had here: the common platform types and
// the event interfaces between the platform layer, a device extension and the host.
using System;

namespace torneTec.Common.InterfaceDefinitions.Common
{
    /// <summary>
    /// What a platform can do; the stand-in platform names no capability.
    /// </summary>
    [Flags]
    public enum Capabilities
    {
    }

    public enum MeasurementState
    {
        Stopped,
        Running
    }
}

namespace torneTec.Common.InterfaceDefinitions.ModelDescription
{
    public enum DeviceNumber
    {
        DS_MM_MMCAN_LIBNUM = 17
    }
}

namespace torneTec.Common.InterfaceDefinitions.PlatformManagementLib
{
    public interface IPlatformMeasurement
    {
        bool CanStartMeasurement();

        bool CanStopMeasurement();

        void StartMeasurement();

        void StopMeasurement();
    }

    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;

        event EventHandler<EventArgs> PlatformDisconnected;

        event EventHandler<EventArgs> PlatformPlugged;

        event EventHandler<EventArgs> PlatformUnplugged;
    }

    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;

        event EventHandler<EventArgs> PlatformMeasurementStarted;

        event EventHandler<EventArgs> PlatformMeasurementStarting;

        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;

        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    /// <summary>
    /// Connection callbacks of the platform layer's device.
    /// </summary>
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();

        int OnPlatformDisconnected();

        int OnPlatformPlugged();

        int OnPlatformUnplugged();
    }

    /// <summary>
    /// Measurement callbacks of the platform layer's device.
    /// </summary>
    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();

        int OnPlatformMeasurementStarted();

        int OnPlatformMeasurementStarting();

        int OnPlatformMeasurementStartingFailed();

        int OnPlatformMeasurementStopped();
    }
}
