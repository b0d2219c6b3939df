using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Validation
{
	using CWGenericBase;
	using SELBERO.DTM.General;

	/// <summary>
	/// Base of the validation rules read from the device's range file.
	/// </summary>
	[ComVisible(false)]
	internal abstract class ValidationRule : BaseClass
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tracer">tracer</param>
		public ValidationRule(CWTracer tracer) : base (tracer)
		{
		}

		/// <summary>
		/// Performs the validation; a rule may replace datavalue by a corrected value.
		/// </summary>
		/// <returns>True is ok, false if validation failed</returns>
		internal abstract bool Validate(ref object datavalue, Hashtable addvars);

		/// <summary>
		/// The message id shown if the value is invalid, empty if there is none.
		/// </summary>
		internal abstract string MessageId
		{
			get;
		}

		/// <summary>
		/// The message shown if the value is invalid.
		/// </summary>
		internal abstract string GetMessage(CWBaseDTM dtm, string variablename, object oldvalue, object newvalue);
	}
}
