using CWGenericBase;

namespace SELBERO.DTM.Cmds
{
	/// <summary>
	/// This delegate is invoked after a command has been executed.
	/// </summary>
	/// <param name="source">IntfbasecCmdReadDataset</param>
	/// <param name="success">true, if succeeded</param>
	public delegate void DelegateOnCmdReadResponse(object source, bool success);
	
}
