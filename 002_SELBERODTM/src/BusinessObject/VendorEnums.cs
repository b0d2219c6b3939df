using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// This enumeration lists all variables available in the editable extension.
	/// </summary>
	[ComVisible(false)]
	public enum enumExtensionVariable
	{
		/// <summary>
		/// Names the editable extension variables; the order sets each member's integer value, so
		/// keep it unchanged if values are stored or compared.
		/// </summary>
		SlaveAddress,
		FdtTagName,
		TAG = FdtTagName,			// name used by the device DTM
		vtrgEXT_LOCAL = FdtTagName	// name used by the device DTM
	}
	
	/// <summary>
	/// This enum defines the possible handlings of readonly vendor variables to be returned in Edit DT/OnlineParameter dialog
	/// </summary>
	[ComVisible(false)]
	public enum enumReadOnlyHandling
	{
		/// <summary>
		/// Each member states which connection mode makes the dialog read-only.
		/// </summary>
		ReadOnly,					// dialog opens in read-only mode
		ReadWrite,					// dialog opens in read/write mode
		ReadOnlyOffline,			// dialog opens in read-only mode only in offline mode, e.g for "Hart Revision". In online mode in read/write mode
		ReadOnlyOnline,				// dialog opens in read-only mode only in online mode e.g. for current value. In offline mode it opens in read-write mode
		SUPERVISOR_ACCESS,			// commands for the supervisor; handled like read/write
		// names used by the device DTM
		READONLY = ReadOnly,
		NORMAL = ReadWrite,
		NONE = ReadWrite,
		HANDLING_KEEP = ReadWrite
	}
}
