// Plays the platform host, which can't be had here: creates a CSMPlatform and drives it through
// each job as the host would, printing what comes back.
using System;
using System.ComponentModel;
using System.Threading;

using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformBase;
using torneTec.PlatformManagement;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;

namespace Example
{
    internal static class Program
    {
        private static int s_EventCount = 0;

        [STAThread]
        private static void Main()
        {
            #region create and identify (jobs 1 and 2)
            CSMPlatform platform = new CSMPlatform();
            platform.Name = "CSM_1";
            Console.WriteLine("Created platform '{0}' with {1}, {2} and {3}", platform.Name,
                platform.InterfaceSelection.GetType().Name, platform.CANSettings.GetType().Name,
                platform.DAQSettings.GetType().Name);

            DeviceExtensionBase device = platform;
            Console.WriteLine("Device GUID:       {0}", device.DeviceGuid);
            Console.WriteLine("Type:              {0}", device.Type);
            Console.WriteLine("Submodule number:  {0}", device.SubModuleNumber);
            #endregion

            #region wizard pages and property grid (jobs 3 and 4)
            // CANHardware is a process-wide list, so the two channels exist before the platform's
            // selection is first shown.
            CANHardware.Plug("CAN 1");
            CANHardware.Plug("CAN 2");
            PrintWizardPages(platform);
            Console.WriteLine("Property grid:");
            // Passing BrowsableAttribute.Yes keeps only properties a property grid would show;
            // properties without a Browsable attribute count as browsable.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(platform, new Attribute[] { BrowsableAttribute.Yes }))
            {
                Console.WriteLine("  [{0}] {1} = {2}", property.Category, property.DisplayName,
                    property.Converter.ConvertToString(property.GetValue(platform)));
            }
            // Changing BTR0 between the two PrintWizardPages calls lets the second listing show
            // whether the bus timing page reflects the new value.
            platform.CANSettings.BTR0 = 0x01;
            Console.WriteLine("BTR0 set to 0x01 for 250 kbit/s");
            PrintWizardPages(platform);
            Console.WriteLine("Selected channel:  {0} of {1}", platform.InterfaceSelection.CurrentChannel,
                string.Join(", ", platform.InterfaceSelection.AvailableChannels));
            // Unplug removes the name from CANHardware's list, so the next print shows how the
            // selection responds when its current channel disappears.
            CANHardware.Unplug(platform.InterfaceSelection.CurrentChannel);
            Console.WriteLine("Selected channel unplugged; now selected: {0} of {1}", platform.InterfaceSelection.CurrentChannel,
                string.Join(", ", platform.InterfaceSelection.AvailableChannels));
            #endregion

            #region module configuration (job 5)
            // DOWNLOAD is 0 and SWITCH2TARGET is 3; 42 lies outside the four defined values 0 to
            // 3, so the loop also covers an unknown operation code.
            foreach (int code in new int[] { (int)CANModuleOperationType.DOWNLOAD, (int)CANModuleOperationType.SWITCH2TARGET, 42 })
            {
                Console.WriteLine("ConfigureDaqModule({0}):", code);
                platform.ConfigureDaqModule(code);
                // GetOperation reads the entry that ConfigureDaqDevice writes under the module
                // name, so this prints the last operation recorded for "CSM_1"; if none has been
                // recorded, the dictionary indexer throws KeyNotFoundException.
                Console.WriteLine("  module '{0}' configured for {1}", platform.Name, MeasurementModuleConfiguration.GetOperation(platform.Name));
            }
            #endregion

            #region device property changes (job 6)
            // Subscribed before the property-change calls so every Update they cause is printed;
            // the cast expects the source to be the platform itself.
            platform.XGridUpdate += delegate(object source, string propertyName)
            {
                Console.WriteLine("  XGrid update: {0} of '{1}'", propertyName, ((CSMPlatform)source).Name);
            };
            Console.WriteLine("Device reports BTR0 changed:");
            platform.OnSingleDevicePropertyChanged("BTR0");
            // The empty string covers the blank-name case; the array goes by ref, so the callee
            // may replace it.
            string[] changed = new string[] { "BTR1", "", "CurrentChannel" };
            Console.WriteLine("Device reports BTR1, an empty name and CurrentChannel changed:");
            platform.OnMultipleDevicePropertiesChanged(ref changed);
            #endregion

            #region platform events and automation from any thread (jobs 7 and 8)
            // Kept in a variable because each PrintEvent call builds a new delegate with its own
            // closure, so removing a fresh PrintEvent("PlatformPlugged") would not match and would
            // leave this handler subscribed.
            EventHandler<EventArgs> plugged = PrintEvent("PlatformPlugged");
            platform.PlatformConnected += PrintEvent("PlatformConnected");
            platform.PlatformDisconnected += PrintEvent("PlatformDisconnected");
            platform.PlatformPlugged += plugged;
            platform.PlatformUnplugged += PrintEvent("PlatformUnplugged");
            platform.PlatformMeasurementDataLost += PrintEvent("PlatformMeasurementDataLost");
            platform.PlatformMeasurementStarting += PrintEvent("PlatformMeasurementStarting");
            platform.PlatformMeasurementStartingFailed += PrintEvent("PlatformMeasurementStartingFailed");
            platform.PlatformMeasurementStarted += PrintEvent("PlatformMeasurementStarted");
            platform.PlatformMeasurementStopped += PrintEvent("PlatformMeasurementStopped");

            // The thread is created without SetApartmentState, so it runs as MTA, unlike the
            // [STAThread] main thread; Join makes its output finish before the main thread goes
            // on.
            Thread client = new Thread(delegate()
            {
                Automate(platform);
            });
            client.Start();
            client.Join();

            Console.WriteLine("The device reports plugged, data lost and unplugged:");
            // These calls run on the STA main thread, outside an automation call, so the handlers
            // print STA and no automation marker.
            platform.OnPlatformPlugged();
            platform.OnPlatformMeasurementDataLost();
            platform.OnPlatformUnplugged();
            platform.PlatformPlugged -= plugged;
            Console.WriteLine("PlatformPlugged handler removed; the device reports plugged again:");
            // Every PrintEvent handler increments s_EventCount, so the difference counts the
            // handlers that ran for this one call.
            int eventsBefore = s_EventCount;
            platform.OnPlatformPlugged();
            Console.WriteLine("    events fired: {0}", s_EventCount - eventsBefore);
            #endregion

            #region dispose (job 9)
            platform.Dispose();
            Console.WriteLine("Disposed:          {0}", platform.Disposed);
            // Disposing a second time exercises the repeated-call case; Disposed is read again
            // afterwards.
            platform.Dispose();
            Console.WriteLine("Disposed again:    returned at once, still disposed: {0}", platform.Disposed);
            #endregion
        }

        /// <summary>
        /// Goes through IPmCSMPlatform as an automation client on its own thread would.
        /// </summary>
        private static void Automate(IPmCSMPlatform automation)
        {
            // GetApartmentState reports MTA on this thread because Main starts it without choosing
            // an apartment.
            Console.WriteLine("Automation client on an {0} thread:", Thread.CurrentThread.GetApartmentState());
            Console.WriteLine("  Name = {0}", automation.Name);
            Console.WriteLine("  ConnectionState = {0}", automation.ConnectionState);
            Console.WriteLine("  StartMeasurement while disconnected:");
            // This runs before Connect, so ConnectionState is still Disconnected and
            // DeviceExtensionBase's CanStartMeasurement check would be false.
            automation.StartMeasurement();
            Console.WriteLine("  Connect:");
            automation.Connect();
            Console.WriteLine("  ConnectionState = {0}", automation.ConnectionState);
            Console.WriteLine("  CanStartMeasurement = {0}", automation.CanStartMeasurement());
            Console.WriteLine("  StartMeasurement:");
            automation.StartMeasurement();
            Console.WriteLine("  MeasurementState = {0}", automation.MeasurementState);
            Console.WriteLine("  StopMeasurement:");
            automation.StopMeasurement();
            Console.WriteLine("  MeasurementState = {0}", automation.MeasurementState);
            // In DeviceExtensionBase online calibration needs Connected and not already running;
            // StopOnlineCalibration clears the running flag whatever its state.
            Console.WriteLine("  CanStartOnlineCalibration = {0}", automation.CanStartOnlineCalibration());
            automation.StartOnlineCalibration();
            Console.WriteLine("  StartOnlineCalibration, then CanStopOnlineCalibration = {0}", automation.CanStopOnlineCalibration());
            automation.StopOnlineCalibration();
            Console.WriteLine("  StopOnlineCalibration, then CanStopOnlineCalibration = {0}", automation.CanStopOnlineCalibration());
            Console.WriteLine("  Disconnect:");
            // Disconnect comes last so the printed ConnectionState shows the return to
            // Disconnected after the measurement and calibration steps.
            automation.Disconnect();
            Console.WriteLine("  ConnectionState = {0}", automation.ConnectionState);
        }

        private static EventHandler<EventArgs> PrintEvent(string eventName)
        {
            return delegate(object sender, EventArgs e)
            {
                // Interlocked is used because handlers can run on the client thread, the main
                // thread or other threads started during automation calls.
                Interlocked.Increment(ref s_EventCount);
                // AutomationFlag.IsSet is thread-static, so it reports only whether the thread
                // running this handler is inside an automation call.
                Console.WriteLine("    event {0} on an {1} thread{2}", eventName, Thread.CurrentThread.GetApartmentState(),
                    AutomationFlag.IsSet ? ", automation call" : "");
            };
        }

        private static void PrintWizardPages(CSMPlatform platform)
        {
            Console.WriteLine("Wizard pages:");
            // Purpose and command ID 0 are passed to the platform's own page list;
            // DeviceExtensionBase's default list is just two name strings.
            foreach (object page in platform.ProvideWizardPages(WizardPurpose.NmmcTransmission4INmmcTransmission5, 0))
            {
                // An as-cast gives null on a type mismatch, so at most one of the two variables is
                // non-null and the chain below picks the page kind.
                DSCANInterfaceSelectionWizardPage selectionPage = page as DSCANInterfaceSelectionWizardPage;
                DSCANSettingsBTRWizardPage btrPage = page as DSCANSettingsBTRWizardPage;
                if (selectionPage != null)
                {
                    Console.WriteLine("  CAN interface selection: {0}", selectionPage.InterfaceSelection);
                }
                else if (btrPage != null)
                {
                    // X2 prints two uppercase hex digits, so a BTR0 of 1 shows as 0x01.
                    Console.WriteLine("  CAN bus timing: BTR0=0x{0:X2} BTR1=0x{1:X2}", btrPage.BTRProperties.BTR0, btrPage.BTRProperties.BTR1);
                }
                else
                {
                    // Pages that are neither CAN page, such as plain name strings, print through
                    // ToString.
                    Console.WriteLine("  {0}", page);
                }
            }
        }
    }
}
