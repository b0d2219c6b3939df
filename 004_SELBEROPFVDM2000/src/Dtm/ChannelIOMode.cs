namespace SELBERO.PF.VDM2000.Dtm
{
	/// <summary>
	/// Values of VarChannelIOMode1 to 4 as VDM2000IPCmdIq stores them: 0 disabled, 1 input, 2
	/// output. Only an output carries the logic signal built from the channel's inputs.
	/// </summary>
	public enum ChannelIOMode
	{
		LogicSignal = 2
	}
}
