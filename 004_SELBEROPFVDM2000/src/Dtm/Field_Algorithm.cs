namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
	/// Values of VarFieldAlgorithm1 to 4. Their default 0 selects no algorithm, which
	/// FieldAlgorithm_Changed treats like any other unknown value.
	/// </summary>
	public enum Field_Algorithm
	{
		PRESENCE = 1,
		TRIGGER = 2
	}
}
