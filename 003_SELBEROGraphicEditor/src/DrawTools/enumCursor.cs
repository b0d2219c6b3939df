namespace SELBERO.GraphicEditor.DrawTools {

	/// <summary>
	/// Cursors loaded by CursorList; each name is a file Resources.&lt;name&gt;.cur in this assembly.
	/// </summary>
	public enum enumCursor {
		DefaultCursor,
		Normal,
		View,
		Add,
		Edit
	}
}
