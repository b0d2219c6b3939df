namespace SELBERO.BaseUI
{
	/// <summary>
	/// When a bound control writes the value the user entered. Names of one meaning share one value.
	/// </summary>
	public enum enumWriteValueMode
	{
		/// <summary>The container's DefaultWriteValueMode decides.</summary>
		UseContainerSetting = 0,
		// Written as soon as the user has finished the input.
		AutoWrite = 1, WriteValueModeAutoWrite = 1,
		WriteValueAccept = 2,
		Immediate = 3, Immediately = 3, Direct = 3,
		ByChange = 4, ValueChanged = 4,
		ValueEveryUpdate = 5,
		Value = 6,
		Text = 7,
		Separate = 8,
		OnlyOneModeVariable = 9,
		ReadWrite = 10,
		Unspecified = 11,
		WriteValueTaskListIndex = 12,
		enumWriteValueModeWriteOnly = 13,
		enumWriteValueModeUndefined = 14,
		all = 15,
		/// <summary>Kept until the container writes the values of its displays (WriteValues).</summary>
		Manual = 20, wvmManual = 20,
		/// <summary>Never written.</summary>
		None = 30, Disabled = 30, DoNotWriteValue = 30
	}
}
