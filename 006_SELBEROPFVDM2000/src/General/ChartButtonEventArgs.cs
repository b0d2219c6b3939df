/*
 * Declares the chart-button click delegate and six fixed alignment positions for chart elements.
 */
namespace SELBERO.PF.VDM2000.General
{
	public delegate void ChartButtonClickHandler(object sender, ChartButtonEventArgs e);

	public enum enumChartElementAlignment
	{
		TopLeft = 0,
		TopCenter = 1,
		CenterLeft = 2,
		BottomLeft = 3,
		TopRight = 4,
		BottomRight = 5
	}
}
