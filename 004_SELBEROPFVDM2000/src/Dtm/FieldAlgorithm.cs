namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
	/// The same values of VarFieldAlgorithm1 to 4 as Field_Algorithm, named after the caption the
	/// field evaluation page shows: EdgeLength1 (gap size) is PRESENCE, LongDist (object size) is
	/// TRIGGER.
	/// </summary>
	public enum FieldAlgorithm
	{
		EdgeLength1 = 1,
		LongDist = 2
	}
}
