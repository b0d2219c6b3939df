/*
 * Holds fixed string values for the VDM2000IP protocol: command names, a protocol identifier and
 * name, a language scope and two message keys, with no behaviour or state of its own.
 */
namespace SELBERO.PROTOCOL.VDM2000IP
{
    using SELBERO.PROTOCOL;


    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible(false) keeps this class hidden from COM clients even if the assembly itself is
    /// exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public class VDM2000IPConsts
    {
        /// <summary>
        /// As const fields, these values are copied into calling assemblies at compile time, so
        /// changing one needs every user recompiled. Only the two scan-data commands lack the cmd/
        /// prefix.
        /// </summary>
        public const string CCMD_REQUESTSCANDATA = "tcprequest_scandata";
        public const string CCMD_STOPSCANDATA = "tcpstop_scandata";
        public const string CCMD_LISTPARAMETER = "cmd/list_parameters";
        public const string CCMD_GETPARAMETER = "cmd/get_parameter";
        public const string CCMD_SETPARAMETER = "cmd/set_parameter";
        public const string CCMD_FACTORYRESET = "cmd/factory_reset";
        public const string CCMD_RESETPARAMETER = "cmd/reset_parameter";
        public const string CCMD_GETPROTOCOLINFO = "cmd/get_protocol_info";
        public const string CCMD_GETIQ = "cmd/get_iq_parameter";
        public const string CCMD_GETPROTECTIVEFIELD = "cmd/get_field_config";
        public const string CCMD_SETPROTECTIVEFIELD = "cmd/set_field_config";
        public const string CCMD_REBOOTDEVICE = "cmd/reboot_device";
        public const string CCMD_GETAPPDATA = "cmd/get_app_data";
        public const string CCMD_SETAPPDATA = "cmd/set_app_data";

        /// <summary>
        /// Identifier in GUID text form, kept apart from the short name below.
        /// </summary>
        public const string CPROT_VDM2000IP_ID = "2E87769A-CA08-40BD-B40A-3E61D4DF46E3";
        public const string CPROT_VDM2000IP_NAME = "PFSDP";

        public const string CLANG_SCOPE = "VDM2000IPCommunication";

        /// <summary>
        /// Message keys rather than message text, both following the pattern Msg plus a
        /// description.
        /// </summary>
        public const string CMSG_DEVICENOTCOMPATIBLE = "MsgDeviceNotCompatible";
        public const string CMSG_DEVICEVALIDATEERROR = "MsgDeviceValidateError";

    };

}
