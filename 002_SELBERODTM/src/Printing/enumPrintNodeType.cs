using CWGenericBase;

namespace SELBERO.DTM.Printing
{
	/// <summary>
	/// Print Tree node type
	/// </summary>
	public enum enumPrintNodeType
	{
		/// <summary>
		/// Levels of the print tree: root menu, nested menus, then variables as leaves.
		/// </summary>
		RootMenu, Menu, Variable,
		/// <summary>
		/// A node without children, i.e. a variable.
		/// </summary>
		Leaf = Variable
	}
}
