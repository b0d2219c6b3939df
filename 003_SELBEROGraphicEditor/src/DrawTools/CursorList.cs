/*
 * Loads mouse cursors lazily from embedded resources and caches one instance for each enum value,
 * so that later requests get the same Cursor.
 */
namespace SELBERO.GraphicEditor.DrawTools {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	public static class CursorList {

		private static Dictionary<enumCursor, Cursor> m_CursorList;

		static CursorList() {
			m_CursorList = new Dictionary<enumCursor, Cursor>();
		}

		public static Cursor GetCursor(enumCursor cursor) {
			Cursor cur = null;
			// The lock makes the lookup and the insert one step, so two callers cannot both add
			// the same key, which would make Add throw.
			lock (m_CursorList) {
				if (m_CursorList.ContainsKey(cursor))
					cur = m_CursorList[cursor];
				else {
					Type t = typeof(GraphicEditor);
					// The resource name comes from the enum name, so a value named Pen loads
					// "Resources.Pen.cur" from GraphicEditor's assembly.
					cur = new Cursor(t, "Resources." + cursor.ToString() + ".cur");
					m_CursorList.Add(cursor, cur);
				}
			}
			return cur;
		}
	}
}
