// Stand-in for the torneTec platform SDK, which can't be had here: the CAN wizard pages, kept as
// plain classes that hold what they are given.
namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The bus timing values that the BTR wizard page edits.
    /// </summary>
    public class BTRPropertiesData
    {
        private readonly PmCANSettings m_Settings;
        private readonly byte m_BTR0;
        private readonly byte m_BTR1;

        public BTRPropertiesData(PmCANSettings settings, byte btr0, byte btr1)
        {
            m_Settings = settings;
            m_BTR0 = btr0;
            m_BTR1 = btr1;
        }

        public PmCANSettings Settings
        {
            get
            {
                return m_Settings;
            }
        }

        public byte BTR0
        {
            get
            {
                return m_BTR0;
            }
        }

        public byte BTR1
        {
            get
            {
                return m_BTR1;
            }
        }
    }

    public class DSCANInterfaceSelectionWizardPage
    {
        private readonly PmCANInterfaceSelection m_InterfaceSelection;

        public DSCANInterfaceSelectionWizardPage(PmCANInterfaceSelection interfaceSelection)
        {
            m_InterfaceSelection = interfaceSelection;
        }

        public PmCANInterfaceSelection InterfaceSelection
        {
            get
            {
                return m_InterfaceSelection;
            }
        }
    }

    public class DSCANSettingsBTRWizardPage
    {
        private readonly BTRPropertiesData m_BTRProperties;

        public DSCANSettingsBTRWizardPage(BTRPropertiesData btrProperties)
        {
            m_BTRProperties = btrProperties;
        }

        public BTRPropertiesData BTRProperties
        {
            get
            {
                return m_BTRProperties;
            }
        }
    }
}
