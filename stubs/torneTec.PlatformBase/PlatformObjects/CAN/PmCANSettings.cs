// Stand-in for the torneTec platform SDK, which can't be had here: the CAN settings and the
// CAN-based DAQ settings of a platform.
using torneTec.PlatformBase;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The bus timing registers of the CAN controller; by default 500 kbit/s.
    /// </summary>
    public class PmCANSettings : IPmCANSettings
    {
        private byte m_BTR0 = 0x00;
        private byte m_BTR1 = 0x1C;

        public PmCANSettings(DeviceExtensionBase owner)
        {
        }

        public byte BTR0
        {
            get
            {
                return m_BTR0;
            }
            set
            {
                m_BTR0 = value;
            }
        }

        public byte BTR1
        {
            get
            {
                return m_BTR1;
            }
            set
            {
                m_BTR1 = value;
            }
        }

        public override string ToString()
        {
            return string.Format("BTR0=0x{0:X2} BTR1=0x{1:X2}", m_BTR0, m_BTR1);
        }
    }

    public class PmCANbasedDAQSettings : IPmCANbasedDAQSettings
    {
        public PmCANbasedDAQSettings(DeviceExtensionBase owner)
        {
        }
    }
}
