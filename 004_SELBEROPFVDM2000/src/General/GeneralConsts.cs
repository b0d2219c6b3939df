/*
 * Shared constants for input checks and messages. Three strings list the characters allowed in
 * integer, decimal and signed decimal entries; the decimal sets accept both '.' and ','. The CMSG_
 * values are message keys, not the displayed text.
 */
namespace SELBERO.PF.VDM2000.General
{
    // Konstante zur Mehrsprachigkeit
    [System.Runtime.InteropServices.ComVisible(false)]
     internal class GeneralConsts
    {
        public static readonly string CVALIDDECCHARS = "01234567890.,";
        public static readonly string CVALIDINTCHARS = "01234567890";
        public static readonly string CVALIDDECCHARSMINUS = "01234567890.,-";
        /// <summary>
        /// Each value is the key of a message, not the text shown to the user.
        /// </summary>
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
