// Stand-in for the torneTec platform SDK, which can't be had here: the host side of a device
// extension, with the platform layer's connection and measurement states kept in plain fields.
using System;

using torneTec.Common.InterfaceDefinitions.Common;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformBase.Dynamic;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformBase
{
    /// <summary>
    /// Base of every device extension that the platform host creates.
    /// </summary>
    public abstract class DeviceExtensionBase : IDisposable
    {
        #region member variables
        private string m_Name = "";
        private readonly object m_SyncRoot = new object();
        private readonly FeatureManager m_FeatureManager = new FeatureManager();
        private bool m_Disposed = false;
        private ConnectionState m_ConnectionState = ConnectionState.Disconnected;
        private MeasurementState m_MeasurementState = MeasurementState.Stopped;
        private bool m_OnlineCalibrationRunning = false;
        #endregion // member variables

        /// <summary>
        /// Raised by <see cref="Update"/> with the source and the name of the property that the
        /// host's XGrid has to show again.
        /// </summary>
        public event Action<object, string> XGridUpdate;

        #region identity
        /// <summary>
        /// The name the host gives the platform.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_Name;
            }
        }

        public string UniqueName
        {
            get
            {
                return m_Name;
            }
        }

        public bool IsAssignable
        {
            get
            {
                return false;
            }
        }

        public Capabilities Capabilities
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The stand-in platform layer holds no variable descriptions.
        /// </summary>
        public object VariableDescriptions
        {
            get
            {
                return null;
            }
        }

        public object ActiveVariableDescription
        {
            get
            {
                return null;
            }
        }

        public virtual string TypeInternal
        {
            get
            {
                return Type.ToString();
            }
        }

        public virtual string ActiveVariableDescriptionInternal
        {
            get
            {
                return "";
            }
        }

        public PlatformType Type
        {
            get
            {
                return ProvidedPlatformType;
            }
        }

        public abstract PlatformType ProvidedPlatformType
        {
            get;
        }

        public Guid DeviceGuid
        {
            get
            {
                return GetDeviceGuid();
            }
        }

        public int SubModuleNumber
        {
            get
            {
                return GetSubModuleNumber();
            }
        }

        protected abstract Guid GetDeviceGuid();

        protected abstract int GetSubModuleNumber();
        #endregion // identity

        #region host services
        /// <summary>
        /// The host's own wizard pages, given by name.
        /// </summary>
        public virtual object[] ProvideWizardPages(WizardPurpose Purpose, int commandID)
        {
            return new object[] { "Platform name", "Summary" };
        }

        public FeatureManager FeatureManager
        {
            get
            {
                return m_FeatureManager;
            }
        }

        /// <summary>
        /// The platform-layer device. There is no COM here, so the stand-in has no connection
        /// point container to give.
        /// </summary>
        protected object Device
        {
            get
            {
                return null;
            }
        }

        protected object SyncRoot
        {
            get
            {
                return m_SyncRoot;
            }
        }

        /// <summary>
        /// Invokes the handler, if any, with this platform as the sender.
        /// </summary>
        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return 0;
        }

        /// <summary>
        /// Asks the host's XGrid to show the property again.
        /// </summary>
        protected void Update(object source, string propertyName)
        {
            Action<object, string> handler = XGridUpdate;
            if (handler != null)
            {
                handler(source, propertyName);
            }
        }

        public virtual int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            return 0;
        }

        public virtual int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {
            return 0;
        }
        #endregion // host services

        #region connection and measurement
        public ConnectionState ConnectionState
        {
            get
            {
                return m_ConnectionState;
            }
        }

        public MeasurementState MeasurementState
        {
            get
            {
                return m_MeasurementState;
            }
        }

        /// <summary>
        /// Connects and reports it through the extension's connection callbacks.
        /// </summary>
        public void Connect()
        {
            m_ConnectionState = ConnectionState.Connected;
            IConnectionDeviceEvents events = this as IConnectionDeviceEvents;
            if (events != null)
            {
                events.OnPlatformConnected();
            }
        }

        public void Disconnect()
        {
            m_ConnectionState = ConnectionState.Disconnected;
            IConnectionDeviceEvents events = this as IConnectionDeviceEvents;
            if (events != null)
            {
                events.OnPlatformDisconnected();
            }
        }

        public bool CanStartMeasurement()
        {
            return m_ConnectionState == ConnectionState.Connected && m_MeasurementState == MeasurementState.Stopped;
        }

        public bool CanStopMeasurement()
        {
            return m_MeasurementState == MeasurementState.Running;
        }

        /// <summary>
        /// Starts the measurement where it can start, else reports that starting failed.
        /// </summary>
        public void StartMeasurement()
        {
            IMeasurementDeviceEvents events = this as IMeasurementDeviceEvents;
            if (!CanStartMeasurement())
            {
                if (events != null)
                {
                    events.OnPlatformMeasurementStartingFailed();
                }
                return;
            }
            if (events != null)
            {
                events.OnPlatformMeasurementStarting();
            }
            m_MeasurementState = MeasurementState.Running;
            if (events != null)
            {
                events.OnPlatformMeasurementStarted();
            }
        }

        public void StopMeasurement()
        {
            if (!CanStopMeasurement())
            {
                return;
            }
            m_MeasurementState = MeasurementState.Stopped;
            IMeasurementDeviceEvents events = this as IMeasurementDeviceEvents;
            if (events != null)
            {
                events.OnPlatformMeasurementStopped();
            }
        }

        public bool CanStartOnlineCalibration()
        {
            return m_ConnectionState == ConnectionState.Connected && !m_OnlineCalibrationRunning;
        }

        public bool CanStopOnlineCalibration()
        {
            return m_OnlineCalibrationRunning;
        }

        public void StartOnlineCalibration()
        {
            if (CanStartOnlineCalibration())
            {
                m_OnlineCalibrationRunning = true;
            }
        }

        public void StopOnlineCalibration()
        {
            m_OnlineCalibrationRunning = false;
        }
        #endregion // connection and measurement

        #region IDisposable
        public bool Disposed
        {
            get
            {
                return m_Disposed;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            m_Disposed = true;
        }
        #endregion // IDisposable
    }
}
