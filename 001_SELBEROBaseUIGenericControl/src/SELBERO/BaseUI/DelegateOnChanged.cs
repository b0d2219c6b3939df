namespace SELBERO.BaseUI
{
	/// <summary>
	/// Raised by a bound control when its value is changed by the user (true) or written or discarded (false).
	/// </summary>
	public delegate void DelegateOnChanged(object source, bool changeflag);
}
