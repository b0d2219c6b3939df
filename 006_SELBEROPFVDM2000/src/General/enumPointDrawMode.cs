/*
 * Selects how points are drawn: alone, joined, or joined without long lines.
 */
namespace SELBERO.PF.VDM2000.General
{
	public enum enumPointDrawMode
	{
		OnlyPoints = 0,
		ConnectPoints = 1,
		ConnectPointsSuppressLongLines = 2
	}
}
