namespace SELBERO.BaseUI
{
	/// <summary>
	/// A control bound to one SDK variable by its name.
	/// </summary>
	public interface IBaseVariable
	{
		/// <summary>
		/// The handling of the variable reported by the SDK sets Handling; switched off, the code sets it.
		/// </summary>
		bool UseHandling { get; set; }

		/// <summary>
		/// A function can be written for specified command values.
		/// </summary>
		enumHandling Handling { get; set; }

		/// <summary>
		/// Notify that the inner value has changed.
		/// </summary>
		event DelegateOnChanged OnChanged;

		bool ValidateVariable();

		string VariableName { get; set; }

		SDKTYPELIBLib.enumSDKAccessType AccessType { get; set; }

		bool ShowToBeWrittenState { get; set; }

		enumSDKLabelUsage LabelUsage { get; set; }

		enumWriteValueMode WriteValueMode { get; set; }

		bool WriteValue();

		/// <summary>
		/// A valid value is needed for executing the container function WriteShownValues.
		/// </summary>
		bool UseValidity { get; set; }

		/// <summary>
		/// Discard the changes made to this variable.
		/// </summary>
		bool DiscardUnsavedChanges();

		/// <summary>
		/// Returns the gui value of the variable, used in the automatic write function.
		/// </summary>
		bool GetValue(ref object value);

		bool SetValue(object value);
	}
}
