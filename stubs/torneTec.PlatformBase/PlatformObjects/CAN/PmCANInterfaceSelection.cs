// Stand-in for the torneTec platform SDK, which can't be had here: the CAN interface selection
// of a platform.
using torneTec.PlatformBase;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The CAN channels available to a platform and the one it uses.
    /// </summary>
    public class PmCANInterfaceSelection : IPmCANInterfaceSelection
    {
        private string[] m_AvailableChannels = new string[0];
        private string m_CurrentChannel = null;

        public PmCANInterfaceSelection(DeviceExtensionBase owner)
        {
        }

        public string[] AvailableChannels
        {
            get
            {
                return m_AvailableChannels;
            }
        }

        /// <summary>
        /// The selected channel, or null when none is present.
        /// </summary>
        public string CurrentChannel
        {
            get
            {
                return m_CurrentChannel;
            }
        }

        /// <summary>
        /// Takes the channels present; keeps the current channel while it is present, else takes
        /// the first.
        /// </summary>
        public void UpdateAvailableChannelsAndCurrentSelection()
        {
            m_AvailableChannels = CANHardware.Channels;
            if (System.Array.IndexOf(m_AvailableChannels, m_CurrentChannel) < 0)
            {
                m_CurrentChannel = m_AvailableChannels.Length > 0 ? m_AvailableChannels[0] : null;
            }
        }

        public override string ToString()
        {
            return m_CurrentChannel ?? "(none)";
        }
    }
}
