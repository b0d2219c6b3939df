using CWGenericBase;
using SELBERO.DTM.General;
using System;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// This delegate is called whenever validate of all data is finished.
	/// </summary>
	/// <param name="source">CWComValidate</param>
	/// <param name="success">All valid (no information about warnings/errors!</param>
	public delegate void DelegateValidateFinished(Object source, bool success);

}
