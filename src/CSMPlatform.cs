using torneTec.InterfaceDefinitions;
using torneTec.InterfaceDefinitions.PlatformManagement;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.ComponentModel.Design;
using torneTec.PlatformBase;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformBase.Dynamic;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformManagement;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.Common;
using torneTec.Common.InterfaceDefinitions.PlatformManagementLib;


#pragma warning disable 1591

namespace torneTec.PlatformObjects
{
    /// <devdoc>
    /// The CSMPlatform class is a concrete class used as a base class for new device extensions.
    /// It provides all the basic aspects for a device extension, like access to the ds platform layer 
    /// and covers the implementation of basic interfaces, like CanBasedDAQ.
    /// </devdoc>
    /// <remarks>
    /// This object is referenced from the code of an inherited device extension.
    /// Inherited device extension code should only make a reference to this object and never change 
    /// anything on the object directly.
    /// </remarks>
    [ComDefaultInterface(typeof(IPmCSMPlatform))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public partial class CSMPlatform : DeviceExtensionBase, IPmCSMPlatform, ICanBasedDaqConfiguration, IPlatformMeasurement, IConnectionEvents, IMeasurementEvents, IConnectionDeviceEvents, IMeasurementDeviceEvents
    {
        #region member variables
        /// <summary>
        /// Created in the constructor and never replaced, so every getter and wizard page below
        /// shares these three instances.
        /// </summary>
        private PmCANSettings m_CANSettings = null;
        private PmCANInterfaceSelection m_CANInterfaceSelection = null;
        private PmCANbasedDAQSettings m_CANbasedDAQSettings = null;

        // connection point members for the event interface
        private IConnectionPoint m_ConnectionPointInterface = null;
        /// <summary>
        /// Cookie returned by Advise; Dispose passes it back to Unadvise, so it must stay unchanged
        /// while the connection point is held.
        /// </summary>
        private int m_iConnectionPointCookie = 0;

        // backing fields of the platform events
        private EventHandler<EventArgs> m_platformConnected;
        /// <summary>
        /// Each backing field is swapped only by the lock-free add/remove loops below and read once
        /// per fire, so handlers can be attached from any thread.
        /// </summary>
        private EventHandler<EventArgs> m_platformDisconnected;
        private EventHandler<EventArgs> m_platformPlugged;
        private EventHandler<EventArgs> m_platformUnplugged;
        private EventHandler<EventArgs> m_platformMeasurementDataLost;
        private EventHandler<EventArgs> m_platformMeasurementStarted;
        private EventHandler<EventArgs> m_platformMeasurementStarting;
        private EventHandler<EventArgs> m_platformMeasurementStartingFailed;
        private EventHandler<EventArgs> m_platformMeasurementStopped;

        // STAInvoker instance to access automation methods from STA context
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion // member variables

        #region IPmCSMPlatform Members
        /// <summary>
        /// STA thread-safe access to non-COM InterfaceSelection property.
        /// </summary>
        IPmCANInterfaceSelection IPmCSMPlatform.InterfaceSelection
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-enters this same explicit member through the invoker, so the second pass
                    // runs in STA context and takes the else branch instead of recursing again.
                    STAInvoker.STACallWrapper<IPmCANInterfaceSelection> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).InterfaceSelection;
                    };
                    // Blocks until the STA call returns and hands its result back to the calling
                    // thread.
                    return m_STAInvoker.Call<IPmCANInterfaceSelection>(func);
                }
                else
                {

                    // The flag is set only for the duration of the read and is reset on dispose,
                    // even if the getter throws.
                    using (new AutomationFlag(true))
                    {
                        // Calls the public class property, not this explicit implementation, so
                        // there is no recursion here.
                        return InterfaceSelection;
                    }
                }
            }
        }

        /// <summary>
        /// STA thread-safe access to non-COM CANSettings property.
        /// </summary>
        IPmCANSettings IPmCSMPlatform.CANSettings
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same STA round trip as InterfaceSelection: the delegate calls back into this
                    // member, which then runs the else branch on the STA thread.
                    STAInvoker.STACallWrapper<IPmCANSettings> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).CANSettings;
                    };
                    return m_STAInvoker.Call<IPmCANSettings>(func);
                }
                else
                {

                    // The automation flag wraps only the property read and is released when the
                    // using block ends.
                    using (new AutomationFlag(true))
                    {
                        return CANSettings;
                    }
                }
            }
        }

        /// <summary>
        /// STA thread-safe access to non-COM CANbasedDAQSettings.
        /// </summary>
        IPmCANbasedDAQSettings IPmCSMPlatform.DAQSettings
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals the read onto the STA thread; the nested call finds InvokeRequired
                    // false and reads directly.
                    STAInvoker.STACallWrapper<IPmCANbasedDAQSettings> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).DAQSettings;
                    };
                    return m_STAInvoker.Call<IPmCANbasedDAQSettings>(func);
                }
                else
                {

                    // Returns the shared DAQ settings instance inside the automation scope.
                    using (new AutomationFlag(true))
                    {
                        return DAQSettings;
                    }
                }
            }
        }

        /// <summary>
        /// STA thread-safe access to non-COM Name property.
        /// </summary>
        string IPmCSMPlatform.Name
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same re-entry pattern; strings come back from the STA thread through the
                    // invoker's generic Call.
                    STAInvoker.STACallWrapper<string> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).Name;
                    };
                    return m_STAInvoker.Call<string>(func);
                }
                else
                {

                    using (new AutomationFlag(true))
                    {
                        // base.Name is used explicitly so the call cannot bind back to this
                        // explicit interface member.
                        return base.Name;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM DisplayName property.
        /// </summary>
        string IPmCSMPlatform.DisplayName
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-enters this member on the STA thread, where the else branch does the
                    // actual read.
                    STAInvoker.STACallWrapper<string> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).DisplayName;
                    };
                    return m_STAInvoker.Call<string>(func);
                }
                else
                {

                    // The automation scope covers only the DisplayName read.
                    using (new AutomationFlag(true))
                    {
                        return DisplayName;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM UniqueName property.
        /// </summary>
        string IPmCSMPlatform.UniqueName
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals through the invoker when the caller is not in STA context.
                    STAInvoker.STACallWrapper<string> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).UniqueName;
                    };
                    return m_STAInvoker.Call<string>(func);
                }
                else
                {

                    // The flag is reset when the using block exits, also on exceptions.
                    using (new AutomationFlag(true))
                    {
                        return UniqueName;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM IsAssignable property.
        /// </summary>
        bool IPmCSMPlatform.IsAssignable
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Value-type results such as bool pass through the same generic Call as
                    // reference results.
                    STAInvoker.STACallWrapper<bool> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).IsAssignable;
                    };
                    return m_STAInvoker.Call<bool>(func);
                }
                else
                {

                    // Reads IsAssignable with the automation flag set.
                    using (new AutomationFlag(true))
                    {
                        return IsAssignable;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM ConnectionState property.
        /// </summary>
        torneTec.PlatformManagement.Automation.ConnectionState IPmCSMPlatform.ConnectionState
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // The fully qualified enum name keeps this ConnectionState type apart from the
                    // member of the same name.
                    STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ConnectionState> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).ConnectionState;
                    };
                    // Returns the enum value read on the STA thread.
                    return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.ConnectionState>(func);
                }
                else
                {

                    using (new AutomationFlag(true))
                    {
                        // Binds to the class property, not this explicit interface member.
                        return ConnectionState;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM Capabilities property.
        /// </summary>
        Capabilities IPmCSMPlatform.Capabilities
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same STA round trip as the other getters.
                    STAInvoker.STACallWrapper<Capabilities> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).Capabilities;
                    };
                    return m_STAInvoker.Call<Capabilities>(func);
                }
                else
                {

                    // The automation scope covers only the Capabilities read.
                    using (new AutomationFlag(true))
                    {
                        return Capabilities;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM Type property.
        /// </summary>
        PlatformType IPmCSMPlatform.Type
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals the Type read onto the STA thread when needed.
                    STAInvoker.STACallWrapper<PlatformType> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).Type;
                    };
                    return m_STAInvoker.Call<PlatformType>(func);
                }
                else
                {

                    // Returns the class Type property inside the automation scope.
                    using (new AutomationFlag(true))
                    {
                        return Type;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM MeasurementState property.
        /// </summary>
        MeasurementState IPmCSMPlatform.MeasurementState
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // The state is read on the STA thread, so it can be stale by the time the
                    // caller sees it.
                    STAInvoker.STACallWrapper<MeasurementState> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).MeasurementState;
                    };
                    return m_STAInvoker.Call<MeasurementState>(func);
                }
                else
                {

                    // Reads MeasurementState with the automation flag set.
                    using (new AutomationFlag(true))
                    {
                        return MeasurementState;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM VariableDescriptions property.
        /// </summary>
        object IPmCSMPlatform.VariableDescriptions
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Returned as object so it can pass the COM boundary without a typed
                    // interface.
                    STAInvoker.STACallWrapper<object> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).VariableDescriptions;
                    };
                    return m_STAInvoker.Call<object>(func);
                }
                else
                {

                    // The automation scope covers only this read.
                    using (new AutomationFlag(true))
                    {
                        return VariableDescriptions;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM ActiveVariableDescription property.
        /// </summary>
        object IPmCSMPlatform.ActiveVariableDescription
        {
            get
            {
                // use STA invoker, if not in STA context
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same re-entry pattern as VariableDescriptions.
                    STAInvoker.STACallWrapper<object> func = delegate()
                    {
                        return ((IPmCSMPlatform)this).ActiveVariableDescription;
                    };
                    return m_STAInvoker.Call<object>(func);
                }
                else
                {

                    // The flag is released when the using block exits.
                    using (new AutomationFlag(true))
                    {
                        return ActiveVariableDescription;
                    }
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM CanStartMeasurement method.
        /// </summary>
        bool IPmCSMPlatform.CanStartMeasurement()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Query methods follow the same pattern as the getters: the delegate re-enters
                // this member on the STA thread.
                STAInvoker.STACallWrapper<bool> func = delegate()
                {
                    return ((IPmCSMPlatform)this).CanStartMeasurement();
                };
                return m_STAInvoker.Call<bool>(func);
            }
            else
            {

                // Calls the class method with the automation flag set.
                using (new AutomationFlag(true))
                {
                    return CanStartMeasurement();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM CanStopMeasurement method.
        /// </summary>
        bool IPmCSMPlatform.CanStopMeasurement()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Marshals the query when the caller is not in STA context.
                STAInvoker.STACallWrapper<bool> func = delegate()
                {
                    return ((IPmCSMPlatform)this).CanStopMeasurement();
                };
                return m_STAInvoker.Call<bool>(func);
            }
            else
            {

                // The flag covers only the call.
                using (new AutomationFlag(true))
                {
                    return CanStopMeasurement();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM StartMeasurement method.
        /// </summary>
        void IPmCSMPlatform.StartMeasurement()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Void operations use the STACallWrapperVoid overload; the call still blocks until
                // the STA side has finished.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).StartMeasurement();
                };
                // Exceptions thrown on the STA side come back through the invoker, as the invoker
                // implements it.
                m_STAInvoker.Call(act);
            }
            else
            {

                // Start runs with the automation flag set, so the base can tell an automation call
                // from a UI action.
                using (new AutomationFlag(true))
                {
                    StartMeasurement();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM StopMeasurement method.
        /// </summary>
        void IPmCSMPlatform.StopMeasurement()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Same void re-entry pattern as StartMeasurement.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).StopMeasurement();
                };
                m_STAInvoker.Call(act);
            }
            else
            {

                // Stop runs inside the automation scope.
                using (new AutomationFlag(true))
                {
                    StopMeasurement();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM Connect method.
        /// </summary>
        void IPmCSMPlatform.Connect()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // The delegate re-enters this member on the STA thread.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).Connect();
                };
                m_STAInvoker.Call(act);
            }
            else
            {

                // Connect runs with the automation flag set for its whole duration.
                using (new AutomationFlag(true))
                {
                    Connect(); //PRQA S 3100
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM Disconnect method.
        /// </summary>
        void IPmCSMPlatform.Disconnect()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Marshals Disconnect onto the STA thread when needed.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).Disconnect();
                };
                m_STAInvoker.Call(act);
            }
            else
            {

                // The flag is released when the using block exits, also if Disconnect throws.
                using (new AutomationFlag(true))
                {
                    Disconnect();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM CanStartOnlineCalibration method.
        /// </summary>
        bool IPmCSMPlatform.CanStartOnlineCalibration()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Calibration queries follow the same STA pattern as the measurement queries.
                STAInvoker.STACallWrapper<bool> func = delegate()
                {
                    return ((IPmCSMPlatform)this).CanStartOnlineCalibration();
                };
                return m_STAInvoker.Call<bool>(func);
            }
            else
            {

                // Calls the class method with the automation flag set.
                using (new AutomationFlag(true))
                {
                    return CanStartOnlineCalibration();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM CanStopOnlineCalibration method.
        /// </summary>
        bool IPmCSMPlatform.CanStopOnlineCalibration()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // The delegate re-enters this member on the STA thread.
                STAInvoker.STACallWrapper<bool> func = delegate()
                {
                    return ((IPmCSMPlatform)this).CanStopOnlineCalibration();
                };
                return m_STAInvoker.Call<bool>(func);
            }
            else
            {

                // The flag covers only the query.
                using (new AutomationFlag(true))
                {
                    return CanStopOnlineCalibration();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM StartOnlineCalibration method.
        /// </summary>
        void IPmCSMPlatform.StartOnlineCalibration()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Void re-entry on the STA thread, then the direct call in the else branch.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).StartOnlineCalibration();
                };
                m_STAInvoker.Call(act);
            }
            else
            {

                // Start runs inside the automation scope.
                using (new AutomationFlag(true))
                {
                    StartOnlineCalibration();
                }
            }
        }
        /// <summary>
        /// STA thread-safe access to non-COM StopOnlineCalibration method.
        /// </summary>
        void IPmCSMPlatform.StopOnlineCalibration()
        {
            // use STA invoker, if not in STA context
            if (m_STAInvoker.InvokeRequired)
            {
                // Marshals the stop call when not in STA context.
                STAInvoker.STACallWrapperVoid act = delegate()
                {
                    ((IPmCSMPlatform)this).StopOnlineCalibration();
                };
                m_STAInvoker.Call(act);
            }
            else
            {

                // The flag is reset after the call ends.
                using (new AutomationFlag(true))
                {
                    StopOnlineCalibration();
                }
            }
        }

        #endregion // IPmCSMPlatform Members

    }
}
#pragma warning restore
