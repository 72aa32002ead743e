// Stand-in for the torneTec platform SDK, which can't be had here: the wizard purpose and the
// automation types of platform management.
namespace torneTec.PlatformManagement
{
    /// <summary>
    /// What the wizard observer of the requesting container implements.
    /// </summary>
    public enum WizardPurpose
    {
        NmmcTransmission4INmmcTransmission5
    }
}

namespace torneTec.PlatformManagement.Automation
{
    public enum ConnectionState
    {
        Disconnected,
        Connected
    }

    public interface IPmCANInterfaceSelection
    {
    }

    public interface IPmCANSettings
    {
    }

    public interface IPmCANbasedDAQSettings
    {
    }
}
