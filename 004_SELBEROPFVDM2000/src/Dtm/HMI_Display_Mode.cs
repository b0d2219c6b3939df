namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
	/// The HMI display modes that need the device parameter hmi_static_text_1. The numbers are
	/// the ids of the hmi_display_mode translator in VDM2000IPCmdHMIDisplaySetup (7, 8 and 9).
	/// </summary>
	public enum HMI_Display_Mode
	{
		off_standby = 7,
		output_state = 8,
		measurement_results = 9
	}
}
