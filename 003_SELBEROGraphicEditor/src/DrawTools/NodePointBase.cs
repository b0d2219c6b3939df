namespace SELBERO.GraphicEditor.DrawTools {
	using System.Windows.Forms;
	using System.Drawing;
	using SELBERO.GraphicEditor.Utils;

	/// <summary>
	/// Selected Node Points eines Zeichenobjektes...
	/// </summary>
	public abstract class NodePointBase {

		/// <summary>
		/// Base for editing the node points of one drawing object. Only Finish and OnMouseMove must
		/// be implemented. By default the selection methods return false and change nothing, and
		/// RemoveFromSelection reports a non-empty selection.
		/// </summary>
		protected DrawObjectBase m_Owner;

		/// <summary>
		/// Initiiert das neue Objekt.
		/// </summary>
		/// <param name="owner">Zugehörendes Element.</param>
		public NodePointBase(DrawObjectBase owner) {
			m_Owner = owner;
		}

		/// <summary>
		/// Liefert das zugehörige DrawObject.
		/// </summary>
		/// <value>The drawing object.</value>
		/// Return value references m_Owner.
		public virtual DrawObjectBase DrawObject {
			get { return m_Owner; }
		}

		/// <summary>
		/// Vorgang abzuschließen.
		/// </summary>
		/// <param name="editor">Umfassender editor.</param>
		/// <param name="resetpoints">Node Points reinigen.</param>
		public abstract void Finish(GraphicEditor editor, bool resetpoints);

		/// <summary>
		/// Vorgang abzubrechen.
		/// </summary>
		public virtual void Cancel() { }

		/// <summary>
		/// Eine Taste wird gedrückt.
		/// </summary>
		/// <param name="editor">The editor.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param> 
		public virtual void OnKeyDown(GraphicEditor editor, KeyEventArgs e) { }

		/// <summary>
		/// Die Maustaste wird gedrückt.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		/// <param name="pos">Aktuelle Ortslage.</param>
		public virtual void OnMouseDown(MouseEventArgs e, UnitPoint pos) { m_MouseDownPosition = pos; }

		/// <summary>
		/// UnitPoint.Empty means no mouse-down has been recorded yet. OnMouseDown stores the press
		/// position for subclasses that move points relative to it.
		/// </summary>
		protected UnitPoint m_MouseDownPosition = UnitPoint.Empty;

		/// <summary>
		/// Die Mausposition wird in den Designer verschoben.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		/// <param name="pos">Aktuelle Ortslage.</param>
		public abstract void OnMouseMove(MouseEventArgs e, UnitPoint pos);

		/// <summary>
		/// Frage bzw. ob Node Point unter Cursor liegt.
		/// </summary>
		/// <returns>Ergebnis impliziert ob gemeint.</returns>
		public virtual bool IsSelectedPoint(GraphicEditor editor, UnitPoint mousepoint) { return false; }

		/// <summary>
		/// Node Point hinzufügen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob hinzugefügt.</returns>
		public virtual bool AddToSelection(GraphicEditor editor, UnitPoint mousepoint) { return false; }

		/// <summary>
		/// Node Point entfernen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob rausgelöst.</returns>
		public virtual bool RemoveFromSelection(GraphicEditor editor, UnitPoint mousepoint, out bool selectionempty) { selectionempty = false; return false; }

		/// <summary>
		/// Markierten Node Points löschen.
		/// </summary>
		/// <returns>Ergebnis impliziert ob gelöscht.</returns>
		public virtual bool DeleteSelectedNodes(GraphicEditor editor) { return false; }
	}
}
