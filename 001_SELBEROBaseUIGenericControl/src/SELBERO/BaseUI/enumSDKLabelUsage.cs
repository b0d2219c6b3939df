namespace SELBERO.BaseUI
{
	/// <summary>
	/// What a bound control does with the texts of its variable from the label module: Text shows the
	/// wording, Tooltip makes it the control's tooltip, None uses no text. Names of one meaning share one value.
	/// </summary>
	[System.Flags]
	public enum enumSDKLabelUsage
	{
		None = 0, SDKLabelUsageOff = 0, SDKLABEL_USAGE_NOTHING = 0,
		Text = 0x1, enumSDKLabelUsageName = 0x1,
		Tooltip = 0x2,
		Enum = 0x4,
		SetEnabled = 0x8,
		SetVisible = 0x10,
		SetImages = 0x20,
		SetTexts = 0x40,
		SetNumericValue = 0x80,
		SetTextValue = 0x100,
		SetValueColor = 0x200,
		UseEnabledColor = 0x400,
		UseVisibility = 0x800,
		UseValue = 0x1000,
		Client = 0x2000,
		KeepVarLabel = 0x4000,
		lblCommandAsLabel = 0x8000
	}
}
