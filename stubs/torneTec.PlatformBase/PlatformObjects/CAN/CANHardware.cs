// Stand-in for the torneTec platform SDK, which can't be had here: the CAN channels present on
// this machine, filled by the host instead of found on CAN hardware.
using System.Collections.Generic;

namespace torneTec.PlatformObjects.CAN
{
    public static class CANHardware
    {
        private static readonly List<string> s_Channels = new List<string>();

        public static void Plug(string channel)
        {
            lock (s_Channels)
            {
                s_Channels.Add(channel);
            }
        }

        public static void Unplug(string channel)
        {
            lock (s_Channels)
            {
                s_Channels.Remove(channel);
            }
        }

        /// <summary>
        /// The channels present now, in the order they came.
        /// </summary>
        public static string[] Channels
        {
            get
            {
                lock (s_Channels)
                {
                    return s_Channels.ToArray();
                }
            }
        }
    }
}
