/*
 * Declares the COM-visible member set that automation clients use on a CSMPlatform: three CAN
 * configuration objects, naming and state properties, and paired Can/Start/Stop methods for
 * measurement and online calibration. Every property is read-only, so a client can inspect state
 * and trigger actions but cannot rename the platform or replace its settings objects. Apart from
 * the three settings properties, each member has the same name and signature as a public member of
 * DeviceExtensionBase.
 */
using System.Runtime.InteropServices;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.Common.InterfaceDefinitions.Common;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// COM default interface of <see cref="CSMPlatform"/>. Every member may be called from any
    /// thread: the platform marshals the call onto an STA thread and runs it as an automation call.
    /// </summary>
    [ComVisible(true)]
    public interface IPmCSMPlatform
    {
        #region properties
        /// <summary>
        /// These three return the IPm interfaces rather than the Pm classes that
        /// ICanBasedDaqConfiguration exposes, so COM clients see only interface types.
        /// </summary>
        IPmCANInterfaceSelection InterfaceSelection
        {
            get;
        }

        IPmCANSettings CANSettings
        {
            get;
        }

        IPmCANbasedDAQSettings DAQSettings
        {
            get;
        }

        string Name
        {
            get;
        }

        string DisplayName
        {
            get;
        }

        string UniqueName
        {
            get;
        }

        bool IsAssignable
        {
            get;
        }

        ConnectionState ConnectionState
        {
            get;
        }

        Capabilities Capabilities
        {
            get;
        }

        PlatformType Type
        {
            get;
        }

        MeasurementState MeasurementState
        {
            get;
        }

        object VariableDescriptions
        {
            get;
        }

        object ActiveVariableDescription
        {
            get;
        }
        #endregion // properties

        #region methods
        /// <summary>
        /// DeviceExtensionBase answers true here only while Connected with the measurement Stopped;
        /// its StartMeasurement repeats the check itself.
        /// </summary>
        bool CanStartMeasurement();

        bool CanStopMeasurement();

        void StartMeasurement();

        void StopMeasurement();

        void Connect();

        void Disconnect();

        bool CanStartOnlineCalibration();

        bool CanStopOnlineCalibration();

        void StartOnlineCalibration();

        void StopOnlineCalibration();
        #endregion // methods
    }
}
