/*
 * Holds the label scope and message keys that DeviceComm passes to ToolFunctions.GetLabel for read
 * and write errors.
 */
using System.Runtime.InteropServices;

namespace SELBERO.DTM
{
    [ComVisible(false)]
    internal class Consts
    {
        public const string CLANG_SCOPE = "FdtBase";

        public const string CMSG_DEVICENOTCOMPATIBLE = "MsgDeviceNotCompatible";

        public const string CMSG_WRITEERROR = "MsgWriteError";

        public const string CMSG_READERROR = "MsgReadError";
    }
}
