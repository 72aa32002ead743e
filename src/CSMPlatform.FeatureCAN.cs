using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

using torneTec;
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformBase;
using torneTec.PlatformBase.Dynamic;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.InterfaceDefinitions.ModelDescription;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.PlatformManagementLib;

#pragma warning disable 1591

namespace torneTec.PlatformObjects
{
    /// <remarks>
    /// This object is referenced from the code of an inherited device extension.
    /// Inherited device extension code should only make a reference to this object and never change 
    /// anything on the object directly.
    /// </remarks>
    public partial class CSMPlatform //PRQA S 3306
    {
        #region Additional Constructor
        /// <summary>
        /// An additional explicitly declared constructor is needed in the case of CANbased DAQ implementation.
        /// Initialization that has to be done after creation of the CSMPlatform object can no longer
        /// be done in the constructor of CSMPlatform because the aggregates hadn't been created yet. They
        /// will be created when the torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ is accessed.
        /// </summary>
        public CSMPlatform()
        {
            // Field initializers leave this null, so on construction the block always runs and
            // builds all three aggregates together.
            if (null == m_CANSettings)
            {
                m_CANInterfaceSelection = new PmCANInterfaceSelection(this);
                // Each aggregate receives this platform as its owner.
                m_CANSettings = new torneTec.PlatformObjects.CAN.PmCANSettings(this);
                m_CANbasedDAQSettings = new torneTec.PlatformObjects.CAN.PmCANbasedDAQSettings(this);
            }
            // Subscription only happens when Device is a COM connection point container; otherwise
            // no events arrive from this source.
            IConnectionPointContainer pcpContainer = Device as IConnectionPointContainer;
            if (pcpContainer != null)
            {
                Guid guid = typeof(ICanBasedDaqConfiguration).GUID;
                // Asks for the connection point keyed by the ICanBasedDaqConfiguration interface
                // GUID; the out value may stay null.
                pcpContainer.FindConnectionPoint(ref guid, out m_ConnectionPointInterface);
                if (m_ConnectionPointInterface != null)
                {
                    // Registers this object as the sink; the returned cookie is required to
                    // unadvise later.
                    m_ConnectionPointInterface.Advise(this, out m_iConnectionPointCookie);  // PRQA S 3066
                }
            }
            
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls, including the one from the finalizer, return at once.
            if (Disposed) //PRQA S 3415
            {
                return;
            }
            bool gotlock = false;
            
            object lockobj = SyncRoot;
            
            try
            {
                // The ref-bool Enter overload records whether the lock was really taken, so
                // finally releases it only then.
                Monitor.Enter(lockobj, ref gotlock);
                // unsubscribe from connection point
                if (disposing && m_ConnectionPointInterface != null)
                {
                    // Unadvise comes before the release, because the cookie is only valid while
                    // the connection point reference is held.
                    m_ConnectionPointInterface.Unadvise(m_iConnectionPointCookie);
                    // Drops the runtime callable wrapper's reference so the COM object is not kept
                    // alive until finalization.
                    Marshal.ReleaseComObject(m_ConnectionPointInterface);
                    m_ConnectionPointInterface = null;
                }
                
                // Dispose DeviceExtensionBase
                base.Dispose(disposing);
            }
            finally
            {
                if (gotlock)
                {
                    Monitor.Exit(lockobj);

                }
            }
            
        }

        ~CSMPlatform()
        {
            // Runs on the finalizer thread; the disposing flag the parameterless Dispose passes
            // decides whether the COM unsubscribe is attempted.
            Dispose();
        }

        protected override Guid GetDeviceGuid()
        {
            // Fixed identity for this device type; changing it would break matching with
            // configurations that hold the old value.
            return new Guid("B79F4841-21A9-40fc-BCC6-92F913E68557");
        }

        [Browsable(false)]
        public override PlatformType ProvidedPlatformType
        {
            get
            {
                return PlatformType.Ds_AutomotivePlatformDevice;
            }
        }
        
        protected override int GetSubModuleNumber()
        {
            // Selects the submodule library number that the base uses for this CAN module.
            return (int)DeviceNumber.DS_MM_MMCAN_LIBNUM;
        }

        #region CanBasedDAQ implementation

        /// <summary>
        /// Returns an <see cref="torneTec.PlatformObjects.CAN.PmCANInterfaceSelection"/> object.
        /// </summary>
        /// <returns></returns>
        private PmCANInterfaceSelection GetCANInterfaceSelection()
        {
            // Refreshes the channel list and current selection on every access, so callers always
            // see present hardware.
            m_CANInterfaceSelection.UpdateAvailableChannelsAndCurrentSelection();
            return m_CANInterfaceSelection;
        }

        /// <summary>
        /// Informs the container about the available wizard pages.
        /// </summary>
        /// <param name="Purpose">
        /// The purpose tells the inherited object what the wizard observer of
        /// the requesting container implements. This means that there's a reference
        /// on a transmission object. If the container is a torneTec container
        /// the possible value will be ..._NmmcTransmission4INmmcTransmission5.
        /// </param>
        /// <param name="commandID">
        /// The Command ID Tells the inherited object which user intention is available.
        /// if for example the actions always requeires an initial wizard page
        /// because the user cannot decide between different actions this
        /// parameter makes the wizard model more flexible.
        /// </param>
        /// <returns></returns>
        public override object[] ProvideWizardPages(
           WizardPurpose Purpose,
           int commandID)
        {
            object[] basePages = base.ProvideWizardPages(Purpose, commandID); //CSMPlatformBase
            // Two extra slots: the CAN interface selection page and the bit timing page come
            // first, then the base pages in order.
            object[] allPages = new object[basePages.Length + 2];
            DSCANInterfaceSelectionWizardPage canInterfaceSelWizPage = new DSCANInterfaceSelectionWizardPage(m_CANInterfaceSelection);
            // The BTR page gets a fresh data object from the current BTR0 and BTR1 values on each
            // call.
            DSCANSettingsBTRWizardPage btrWizPage = new DSCANSettingsBTRWizardPage(new BTRPropertiesData(m_CANSettings, m_CANSettings.BTR0, m_CANSettings.BTR1));
            allPages[0] = canInterfaceSelWizPage;
            allPages[1] = btrWizPage;
            for (int i = 2; i < allPages.Length; i++)
            {
                // Shifts the base pages by two; with 3 base pages, allPages has 5 slots and base
                // index 0 lands in slot 2.
                allPages[i] = basePages[i - 2];
            }
            return allPages;
        }
        #endregion
    }
}
#pragma warning restore
