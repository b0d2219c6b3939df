using System.Runtime.InteropServices;

namespace SELBERO.PF.VDM2000.Cmds
{
    /// <summary>
    /// HMI display mode ids that depend on the static text feature. They equal the ids of the
    /// hmi_display_mode translator in VDM2000IPCmdHMIDisplaySetup.
    /// </summary>
    [ComVisible(false)]
    public enum FSCVDM2000IPNumberHmiDisplay
    {
        CVDM2000IPHMIDISPLAYAPPBITMAP = 7,
        CVDM2000IPHMIDISPLAYAPPTEXT = 8,
        CVDM2000IPHMIDISPLAYSTATICTEXT = 9
    }
}
