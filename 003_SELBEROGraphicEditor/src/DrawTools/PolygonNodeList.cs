namespace SELBERO.GraphicEditor.DrawTools {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using SELBERO.GraphicEditor.Utils;

	/// <summary>
	/// Bearbeitung der Knotenpunkte eines Polygons.
	/// </summary>
	internal class PolygonNodeList : NodePointBase {

		private List<int> m_IndexList;
		private List<UnitPoint> m_OrgPointList;
		private Polygon m_Polygon;

		/// <summary>
		/// Initialisiert das neue Objekt.
		/// </summary>
		/// <param name="polygon">The polygon.</param>
		/// <param name="list">The list.</param>
		public PolygonNodeList(Polygon polygon, List<int> list)
			: base(polygon) {
			m_IndexList = new List<int>();
			m_IndexList.AddRange(list);
			m_Polygon = polygon;
			m_Polygon.SetSelectedPoints(list);
			// Snapshot of the points before editing, used by Cancel and as the old state of the
			// undo command.
			m_OrgPointList = new List<UnitPoint>(m_Polygon.PointList);
		}

		/// <summary>
		/// Point setzen.
		/// </summary>
		/// <param name="index">Index und Punkt gemeint.</param>
		/// <param name="point">Punkt gemeint.</param>
		protected void SetPoint(int index, UnitPoint point, Polygon polygon) {
			// Replaces the point at index: the insert pushes the old point to index + 1, which is
			// then removed. index must be below Count.
			polygon.PointList.Insert(index, point);
			polygon.PointList.RemoveAt(index + 1);
		}

		/// <summary>
		/// Die Mausposition wird in den Designer verschoben.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		/// <param name="pos">Aktuelle Ortslage.</param>
		public override void OnMouseMove(MouseEventArgs e, UnitPoint pos) {
			// Selected points move by the difference to the previous mouse position, which is
			// updated after each call. Example: pressing at (10,10) and moving to (12,13) shifts
			// them by (2,3), and a further move to (13,13) shifts them by (1,0).
			if ((m_IndexList.Count > 0) && (m_MouseDownPosition != UnitPoint.Empty)) {
				double x = pos.X - m_MouseDownPosition.X;
				double y = pos.Y - m_MouseDownPosition.Y;
				List<UnitPoint> list = new List<UnitPoint>();
				for (int i = 0; i < m_Polygon.PointList.Count; i++) {
					UnitPoint point = m_Polygon.PointList[i];
					if (m_IndexList.Contains(i))
						list.Add(new UnitPoint(point.X + x, point.Y + y));
					else
						list.Add(point);
				}
				// A new list is assigned instead of editing the current one in place, so the list
				// held in m_OrgPointList is not altered by moving.
				m_Polygon.PointList = list;
			}
			m_MouseDownPosition = pos;
		}

		/// <summary>
		/// Vorgang abzubrechen.
		/// </summary>
		public override void Cancel() {
			m_Polygon.PointList = m_OrgPointList;
			m_Polygon.SetSelectedPoints(null);
		}

		/// <summary>
		/// Vorgang abzuschließen.
		/// </summary>
		/// <param name="editor">Umfassender editor.</param>
		/// <param name="resetpoints">Node Points reinigen.</param>
		public override void Finish(GraphicEditor editor, bool resetpoints) {
			// If Finish fails, the original points come back. A polygon left without points is
			// removed, and the point change and the removal are passed together in one
			// AddUndoCommand call.
			if (m_Polygon.Finish()) {
				if (m_Polygon.PointList.Count == 0) {
					EditCommandRemove removecmd = new EditCommandRemove();
					removecmd.AddLayerObjects(m_Polygon.Layer, new List<DrawObjectBase>(new DrawObjectBase[] { m_Polygon }));
					editor.Model.AddUndoCommand(new EditCommandPolygonChange(m_Polygon, m_OrgPointList, m_Polygon.PointList), removecmd);
				} else {
					editor.Model.AddUndoCommand(new EditCommandPolygonChange(m_Polygon, m_OrgPointList, m_Polygon.PointList));
					// When the selection stays, the current points become the baseline for the
					// next Finish or Cancel.
					if (!resetpoints)
						m_OrgPointList = new List<UnitPoint>(m_Polygon.PointList);
				}
			} else
				m_Polygon.PointList = m_OrgPointList;
			if (resetpoints)
				m_Polygon.SetSelectedPoints(null);
		}

		/// <summary>
		/// Markierten Node Points löschen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob gelöscht.</returns>
		public override bool DeleteSelectedNodes(GraphicEditor editor) {
			bool dirty = false;
			if (m_IndexList.Count > 0) {
				List<UnitPoint> list = new List<UnitPoint>();
				bool valid = false;
				for (int i = 0; i < m_Polygon.PointList.Count; i++)
					if (!m_IndexList.Contains(i))
						list.Add(m_Polygon.PointList[i]);
				// Below three remaining points, all points are dropped. For example, deleting 3 of
				// 5 leaves 2 and clears the list, and Finish then removes the polygon. Otherwise
				// the rest must pass HitUtil.IsPolarMonotonPolygon, or nothing changes and false
				// is returned.
				if (list.Count < 3) {
					list.Clear();
					valid = true;
				} else if (HitUtil.IsPolarMonotonPolygon(list))
					valid = true;
				if (valid) {
					m_Polygon.PointList = list;
					m_IndexList.Clear();
					dirty = true;
				}
			}
			return dirty;
		}

		/// <summary>
		/// Frage bzw. ob Node Point unter Cursor liegt.
		/// </summary>
		/// <returns>Ergebnis impliziert ob gemeint.</returns>
		public override bool IsSelectedPoint(GraphicEditor editor, UnitPoint mousepoint) {
			bool result = false;
			float tw = Polygon.ThresholdWidth(editor);
			for (int i = 0; i < m_IndexList.Count; i++) {
				UnitPoint point = m_Polygon.PointList[m_IndexList[i]];
				result = HitUtil.CircleHitPoint(point, tw, mousepoint);
				if (result)
					break;
			}
			return result;
		}

		/// <summary>
		/// Node Point entfernen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob rausgelöst.</returns>
		public override bool RemoveFromSelection(GraphicEditor editor, UnitPoint mousepoint, out bool selectionempty) {
			bool result = false;
			float tw = Polygon.ThresholdWidth(editor);
			for (int i = 0; i < m_IndexList.Count; i++) {
				UnitPoint point = m_Polygon.PointList[m_IndexList[i]];
				if (HitUtil.CircleHitPoint(point, tw, mousepoint)) {
					// Leaving the loop right after RemoveAt is needed because the removal shifts
					// later entries. Only the first hit point is deselected.
					m_IndexList.RemoveAt(i);
					m_Polygon.SetSelectedPoints(m_IndexList);
					result = true;
					break;
				}
			}
			selectionempty = m_IndexList.Count == 0;
			return result;
		}

		/// <summary>
		/// Node Point hinzufügen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob hinzugefügt.</returns>
		public override bool AddToSelection(GraphicEditor editor, UnitPoint mousepoint) {
			// A hit on an already selected point returns true without adding anything. Otherwise
			// every unselected point within the threshold is added, not just the first.
			bool result = IsSelectedPoint(editor, mousepoint);
			float tw = Polygon.ThresholdWidth(editor);
			if (!result) {
				for (int i = 0; i < m_Polygon.PointList.Count; i++)
					if (!m_IndexList.Contains(i)) {
						UnitPoint point = m_Polygon.PointList[i];
						if (HitUtil.CircleHitPoint(point, tw, mousepoint)) {
							result = true;
							m_IndexList.Add(i);
						}
					}
				if (result)
					m_Polygon.SetSelectedPoints(m_IndexList);
			}
			return result;
		}
	}
}
