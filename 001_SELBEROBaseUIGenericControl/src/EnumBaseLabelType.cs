namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// What a BaseLabel shows of its variable: the wording (Label), the unit, the value or the value
	/// converted by the enumeration table (ValueEnum, also Absolute: 008 shows the search state's text
	/// with it and has its address-mode radio buttons show their entry). Names of one meaning share one value.
	/// </summary>
	public enum EnumBaseLabelType
	{
		Label = 0, Text = 0, Caption = 0, StaticLabelType = 0, LabelVariable = 0, VariableLabel = 0, Normal = 0,
		Unit = 1, LabelTypeNotDefined = 1,
		Value = 2, Numeric = 2, FlexGridValue = 2,
		ValueEnum = 3, valueEnum = 3, EnumValue = 3, EnumEntry = 3, Button = 3, Absolute = 3,
		None = 4,
		NoBackColor = 5,
		Object = 6,
		Invisible = 7,
		All = 8,
		Svg = 9
	}
}
