namespace SELBERO.BaseUI.General
{
	/// <summary>
	/// Writes a value the user entered to a variable; the container of the displays is the writer, found
	/// from a control's parent chain (CToolFunctions.GetVariableWriter).
	/// </summary>
	public interface IBaseVariableWriter
	{
		bool WriteVariable(SDKTYPELIBLib.enumSDKAccessType accesstype, string displayname, string variablename, object newvalue);
	}
}
