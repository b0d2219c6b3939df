namespace SELBERO.BaseUI
{
	/// <summary>
	/// Whether the user may change a bound control's value: ReadOnly (and its synonyms) locks it.
	/// Names of one meaning share one value.
	/// </summary>
	public enum enumHandling
	{
		ReadWrite = 0, Normal = 0, Enabled = 0, Automatic = 0,
		ReadOnly = 1, Disabled = 1,
		None = 2, HandlingNone = 2,
		enumHandlingWriteValue = 3,
		hdlCommandOnly = 4
	}
}
