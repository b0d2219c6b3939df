/*
 * Shared string constants: message identifiers, and the characters that decimal, integer and
 * signed decimal input may contain.
 */
using System.Runtime.InteropServices;


namespace SELBERO.PF.VDM2000IP.General
{
  [ComVisible(false)]
  class GeneralConsts
  {
	public GeneralConsts()
	{
	}
	public const string CMSG_INVALIDPROTOCOLVERSION = "MsgInvalidProtocolVersion";
	public const string CMSG_PROTOCOLNOTSUPPORTED = "MsgProtocolNotSupported";
	public const string CMSG_RESETDTMTODEFAULTS = "MsgResetDtmToDefaults";
	public const string CMSG_DEVICEALREADYATTACHED = "MsgDeviceAlreadyAttached";
	public const string CMSG_SCANDATANOTAVAILABLE = "MsgScanDataNotAvailable";
	/// <summary>
	/// Both '.' and ',' are accepted, so either can serve as the decimal separator.
	/// </summary>
	public static readonly string CVALIDDECCHARS = "01234567890.,";
	public static readonly string CVALIDINTCHARS = "01234567890";
	public static readonly string CVALIDDECCHARSMINUS = "01234567890.,-";
  }
}
