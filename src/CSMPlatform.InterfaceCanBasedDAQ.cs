using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;

using torneTec.PlatformBase;
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformBase.Dynamic;
using torneTec.PlatformObjects.CAN;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformObjects.UITypeEditors;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.PlatformManagementLib;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.PlatformObjects;

namespace torneTec.PlatformObjects
{
    /// <remarks>
    /// This object is referenced from the code of an inherited device extension.
    /// Inherited device extension code should only make a reference to this object and never change 
    /// anything on the object directly.
    /// </remarks>
    public partial class CSMPlatform : ICanBasedDaqConfiguration
    {

        #region ICanBasedDaqConfiguration Members

        /// <summary>
        ///  Is used to provide a simple detailed description. -
        /// uses the Export/import strategy of PlatformBase.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get
            {
                return base.TypeInternal;
            }
        }

        [Browsable(true)]
        public override string ActiveVariableDescriptionInternal
        {
            get
            {
                return base.ActiveVariableDescriptionInternal;
            }
        }

        /// <summary>
        /// Gets a reference to an container of information about the
        /// CAN channel to be used like board number hardware interface etc (static).
        /// </summary>
        /// <returns>(see above)</returns>
        [Browsable(false)]
        public PmCANInterfaceSelection InterfaceSelection //[PRQA S 0809] Gap between accessor and set keyword
        {
            get
            {
                // Goes through the refreshing accessor, so reading this property rescans the
                // available channels.
                return this.GetCANInterfaceSelection();
            }
        }

        /// <summary>
        /// Gets a reference to an container of information about the
        /// CAN channel to be used like board number hardware interface etc (static).
        /// </summary>
        /// <returns>(see above)</returns>

        #region PropertyGrid properties

        [LocalizableDisplayNameAttribute(
            "Property_CANInterfaceSelection_DisplayString",
            "torneTec.PlatformObjects.CAN.Resources.CanResources",
            "torneTec.PlatformBase"
        )]
        [HelpID(50372608)]
        [Editor(typeof(DSCANInterfaceSelectionTypeEditor), typeof(UITypeEditor))]
        [DependencyInvokeBinding("ConnectionState", PlatformManagement.Automation.ConnectionState.Connected)]
        [LocalizableCategoryAttribute(
            "Category_CANInterfaceSelection_DisplayString",
            "torneTec.PlatformObjects.CAN.Resources.CanResources",
            "torneTec.PlatformBase",
            29000
        )]
        [LocalizableDescriptionAttribute(
            "Property_CANInterfaceSelection_Description",
            "torneTec.PlatformObjects.CAN.Resources.CanResources",
            "torneTec.PlatformBase"
        )]
        public PmCANInterfaceSelection InterfaceSelectionForPropertyGrid
        {
            get
            {
                // Also refreshes channels, so each property grid read rescans the hardware.
                return this.GetCANInterfaceSelection();
            }
        }

        [LocalizableCategoryAttribute(
            "Category_CANSettings_DisplayString",
            "torneTec.PlatformObjects.CAN.Resources.CanResources",
            "torneTec.PlatformBase",
            28000
        )]
        public PmCANSettings CANSettings
        {
            get
            {
                return this.m_CANSettings;
            }
        }

        [LocalizableCategoryAttribute(
			"IDS_CATEGORY_DAQSETTINGS"
			, "torneTec.PlatformObjects.CAN.Resources.CanBasedDaqResources"
			, "torneTec.PlatformBase"
			, 27000
        )]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmCANbasedDAQSettings DAQSettings
        {
            get
            {
                return this.m_CANbasedDAQSettings;
            }
        }

        #endregion PropertyGrid properties
		
        #region ICanBasedDaqConfiguration methods (specific implementations)
        public void ConfigureDaqModule(int OperationType)
        {
            // The cast gives null when the feature is missing or of another type, and the next
            // line then throws NullReferenceException.
            ISimpleProgressProvider ipro = this.FeatureManager.GetFeature("ProgressbarProvider") as ISimpleProgressProvider;
            
            ipro.StartNewGlobalProgress("Configuring measurement module",
                                "Start configuration");
            // Progress runs 0 to 100; only the start and end values are set here.
            ipro.Progress(0);

            // Codes that are not listed keep OPERATION_TYPE_NONE, which is still passed on to
            // ConfigureDaqDevice.
            torneTec.MeasurementModuleConfig.OperationType moduletype = torneTec.MeasurementModuleConfig.OperationType.OPERATION_TYPE_NONE;

            // The int from the caller is cast unchecked, so any value is accepted.
            switch ((CANModuleOperationType)OperationType)
            {
                case CANModuleOperationType.DOWNLOAD:
                    moduletype = torneTec.MeasurementModuleConfig.OperationType.OPERATION_TYPE_DOWNLOAD;
                    break;
                case CANModuleOperationType.UPLOAD:
                    moduletype = torneTec.MeasurementModuleConfig.OperationType.OPERATION_TYPE_UPLOAD;
                    break;
                case CANModuleOperationType.UPDATE:
                    moduletype = torneTec.MeasurementModuleConfig.OperationType.OPERATION_TYPE_UPDATE;
                    break;
                case CANModuleOperationType.SWITCH2TARGET:
                    moduletype = torneTec.MeasurementModuleConfig.OperationType.OPERATION_TYPE_SWITCH2TARGET;
                    break;
            }
            // The device is addressed by this platform's Name, so the name must match the
            // configured module.
            try
            {
                MeasurementModuleConfiguration.ConfigureDaqDevice(this.Name, moduletype, ipro);

                ipro.Progress(100);
            }
            finally
            {
                ipro.CloseProgressbar();
            }
        }


        public void UpdateXGridProperty (string InterfacePropertyName)
        {
            // Forwards to the base update with this object as the source.
            base.Update(this, InterfacePropertyName);
        }

        /// <summary>
        /// Converts device properties into interface properties
        /// </summary>
        /// <param name="DevicePropertyName">name of device property to be converted</param>
        /// <returns>interface property name</returns>
        public string DevicePropertyNameToInterfacePropertyName(string DevicePropertyName)
        {
            return DevicePropertyName;
        }

        /// <summary>
        /// Called when a device property has changed.
        /// </summary>
        /// <param name="DevicePropertyName"></param>
        public override int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            string InterfacePropertyName = 
                this.DevicePropertyNameToInterfacePropertyName(DevicePropertyName);
            // An empty name means the device property has no interface counterpart and is skipped.
            if (InterfacePropertyName != "")
            {
                this.UpdateXGridProperty(InterfacePropertyName);
            }
            return 0;
        }

        /// <summary>
        /// Called when device properties have changed.
        /// </summary>
        /// <param name="DevicePropertyNames">list of properties with changed values</param>
        public override int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {
            // Each name is mapped on its own; the ref array is only read, never changed.
            foreach (string DevicePropertyName in DevicePropertyNames)
            {
                string InterfacePropertyName =
                    this.DevicePropertyNameToInterfacePropertyName(DevicePropertyName);
                if (InterfacePropertyName != "")
                {
                    this.UpdateXGridProperty(InterfacePropertyName);
                }
            }
            // Always reports 0, whatever the mapping produced.
            return 0;
        }
        #endregion

        #endregion ICanBasedDaqConfiguration Members
    }
}
