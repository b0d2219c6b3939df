/*
 * Shared string constants: character sets for decimal, integer and signed decimal text, and fixed
 * identifiers for upload, download, connection, reset, reboot, temperature-range and timeout
 * messages.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace SELBERO.PF.VDM2000.General
{
    [ComVisible(false)]
    class GeneralConsts
    {
        /// <summary>
        /// The decimal sets accept both '.' and ',' as separators; only the last set adds '-'.
        /// </summary>
        public static readonly string CVALIDDECCHARS = "01234567890.,";
        public static readonly string CVALIDINTCHARS = "01234567890";
        public static readonly string CVALIDDECCHARSMINUS = "01234567890.,-";
        public const string CMSG_UPLOADERROR = "MsgUploadError";
        public const string CMSG_DOWNLOADERROR = "MsgDownloadError";
        public const string CMSG_READFODERROR = "MsgReadFODError";
        public const string CMSG_CONNECTERROR = "MsgConnectError";
        public const string CMSG_RESTOREFACTORYSETTINGS = "MsgRestoreFactorySettings";
        public const string CMSG_RESTOREFACTORYSETTINGSFAIL = "MsgRestoreFactorySettingsFail";
        public const string CMSG_RESETDTMTODEFAULTS = "MsgResetDtmToDefaults";
        public const string CMSG_TEMPERATURERANGE = "MsgOutOfRangeTemperature";
        public const string CMSG_REBOOTDEVICE = "MsgRebootDevice";
        public const string CMSG_REBOOTDEVICEFAIL = "MsgRebootDeviceFail";
        public const string CMSG_COMMTIMEOUT = "MsgCommunicationTimeout";
    }
}
