// Stand-in for the torneTec platform SDK, which can't be had here: the property grid's editor of
// the CAN interface selection, which the stand-in host never opens.
using System.Drawing.Design;

namespace torneTec.PlatformObjects.UITypeEditors
{
    public class DSCANInterfaceSelectionTypeEditor : UITypeEditor
    {
    }
}
