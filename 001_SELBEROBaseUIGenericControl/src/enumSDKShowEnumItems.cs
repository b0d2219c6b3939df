namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Which enumeration items a combo box offers. Names of one meaning share one value.
	/// </summary>
	[System.Flags]
	public enum enumSDKShowEnumItems
	{
		Normal = 0,
		Enabled = 0x1,
		Visible = 0x2,
		CanBeWritten = 0x4,
		CanBeWrittenAndSorted = 0x8,
		ShowFrontClassEnumItemsOnly = 0x10,
		ShowCurrentlyGenerateableEnumItemsOnly = 0x20,
		ShowLabel = 0x40, EnumItemsNames = 0x40,
		ShowValueAndLabel = 0x80, BothValueAndText = 0x80, NumberAndEnumText = 0x80,
		Attribute = 0x100,
		true_false_value = 0x200
	}
}
