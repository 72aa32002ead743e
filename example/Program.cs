// Plays the platform host, which can't be had here: creates a CSMPlatform and drives it through
// each job as the host would, printing what comes back.
using System;

using torneTec.PlatformBase;
using torneTec.PlatformObjects;

namespace Example
{
    internal static class Program
    {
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

            #region dispose (job 9)
            platform.Dispose();
            Console.WriteLine("Disposed:          {0}", platform.Disposed);
            platform.Dispose();
            Console.WriteLine("Disposed again:    returned at once, still disposed: {0}", platform.Disposed);
            #endregion
        }
    }
}
