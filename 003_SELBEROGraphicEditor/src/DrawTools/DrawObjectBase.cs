namespace SELBERO.GraphicEditor.DrawTools {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Xml.Serialization;
	using SELBERO.GraphicEditor.Layers;
	using SELBERO.GraphicEditor.Utils;

	/// <summary>
	/// Die Basisklasse für alle Zeichenobjekte.
	/// </summary>
	public abstract class DrawObjectBase {

		/// <summary>
		/// Der eindeutige Name des Polygon-Objektes, der in den persistierten Daten verwendet wird.
		/// </summary>
		public const string CDRAWOBJECT_POLYGON = "polygon";

		private float m_width;
		private Color m_color;
		private DrawingLayer m_Layer;

		/// <summary>
		/// Each value is a separate bit, so several flags combine in m_flag.
		/// </summary>
		private enum eFlags {
			selected = 1,
			highlighted = 2,
			useLayerWidth = 4,
			useLayerColor = 8
		}

		/// <summary>
		/// 4 ^ 8 gives 12, the same as OR because the bits do not overlap. A new object takes its
		/// width and colour from its layer and starts unselected and not highlighted.
		/// </summary>
		private int m_flag = (int)(eFlags.useLayerWidth ^ eFlags.useLayerColor);
		private bool m_Visible = true;

		/// <summary>
		/// Konstruktor für DrawObjectBase.
		/// </summary>
		protected DrawObjectBase() {
		}

		/// <summary>
		/// Der Name des Zeichenobjektes, eindeutig in persistierten Daten.
		/// </summary>
		public abstract string Id { get; }

		private bool GetFlag(eFlags flag) {
			// Any set bit of the requested flag counts. The flag values are small positive bits,
			// so the masked result is never negative.
			return (m_flag & (int)flag) > 0;
		}

		private void SetFlag(eFlags flag, bool enable) {
			if (enable)
				m_flag |= (int)flag;
			else
				m_flag &= ~(int)flag;
		}

		/// <summary>
		/// Ist das Objekt ausgewählt?
		/// </summary>
		public virtual bool Selected {
			get { return GetFlag(eFlags.selected); }
			set { SetFlag(eFlags.selected, value); }
		}

		/// <summary>
		/// Das Objekt ist markiert (zum Hinweis, dass es unter der Maus liegt).
		/// </summary>
		public virtual bool Highlighted {
			get { return GetFlag(eFlags.highlighted); }
			set { SetFlag(eFlags.highlighted, value); }
		}

		/// <summary>
		/// Ist das Objekt sichtbar?
		/// </summary>
		public bool Visible {
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		/// <summary>
		/// Wird ausgelöst, wenn sich die Daten des Zeichenobjektes ändern.
		/// </summary>
		public event EventHandler DataChanged;

		/// <summary>
		/// Absendung von <code>DataChanged</code>.
		/// </summary>
		protected void OnDataChanged() {
			// Raised synchronously. Without subscribers nothing happens.
			if (DataChanged != null)
				DataChanged(this, new EventArgs());
		}

		/// <summary>
		/// Verbesserung mittels <code>SnapPoint</code> ist zugelassen.
		/// </summary>
		public virtual bool IsEnhanceable { get { return true; } }

		/// <summary>
		/// Zeigt an, ob das Objekt gültig ist.
		/// </summary>
		public virtual bool IsValid { get { return true; } }

		/// <summary>
		/// Ist die Strichbreite benutzt vom Layer?
		/// </summary>
		[XmlSerializable]
		public bool UseLayerWidth {
			get { return GetFlag(eFlags.useLayerWidth); }
			set { SetFlag(eFlags.useLayerWidth, value); }
		}

		/// <summary>
		/// Wird die Zeichenfarbe vom Layer benutzt?
		/// </summary>
		[XmlSerializable]
		public bool UseLayerColor {
			get { return GetFlag(eFlags.useLayerColor); }
			set { SetFlag(eFlags.useLayerColor, value); }
		}

		/// <summary>
		/// Die Strichbreite des Objektes, bzw. kommt aus dem Layer.
		/// </summary>
		[XmlSerializable]
		public float Width {
			// The layer's width wins only when a layer is assigned and UseLayerWidth is set. The
			// setter always writes the object's own width, so a value set here may differ from the
			// value read back.
			get { return (Layer != null && UseLayerWidth) ? Layer.Width : m_width; }
			set {
				m_width = value;
			}
		}

		/// <summary>
		/// Die Zeichenfarbe des Objektes, bzw. kommt aus dem Layer.
		/// </summary>
		[XmlSerializable]
		public Color Color {
			// The layer's colour is returned under the same rule as Width, with a layer assigned
			// and UseLayerColor set. Otherwise the object's own colour is returned.
			get { return (Layer != null && UseLayerColor) ? Layer.Color : m_color; }
			set {
				m_color = value;
			}
		}

		/// <summary>
		/// Ermitteln bzw. einstellen des Layers, ob das Objekt gehört.
		/// </summary>
		/// <value>The layer.</value>
		public DrawingLayer Layer {
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		/// <summary>
		/// Zeichnet die Objekt interne.
		/// </summary>
		/// <param name="graphics">Das <code>Graphics</code> Objekt des Controls.</param>
		/// <param name="unitrect">The dirty region.</param>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		protected abstract void Draw(GraphicEditor editor, Graphics graphics, RectangleF unitrect);

		/// <summary>
		/// Zeichnet die Objekt interne wenn die Objekt sichtbar ist.
		/// </summary>
		/// <param name="graphics">Das <code>Graphics</code> Objekt des Controls.</param>
		/// <param name="unitrect">The dirty region.</param>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		public void DrawObject(GraphicEditor editor, Graphics graphics, RectangleF unitrect) {
			DrawObject(editor, graphics, unitrect, false);
		}

		/// <summary>
		/// Zeichnet die Objekt interne wenn die Objekt sichtbar ist.
		/// </summary>
		/// <param name="graphics">Das <code>Graphics</code> Objekt des Controls.</param>
		/// <param name="unitrect">The dirty region.</param>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		/// <param name="resetselected">Wird nicht ausgewertet.</param>
		public void DrawObject(GraphicEditor editor, Graphics graphics, RectangleF unitrect, bool resetselected) {
			// Draw is reached here only for visible objects. resetselected is not read.
			if (m_Visible)
				Draw(editor, graphics, unitrect);
		}

		/// <summary>
		/// Liefert eine Kopie des Zeichenobjektes.
		/// </summary>
		/// <returns>Das neue Zweichenobjekt.</returns>
		public abstract DrawObjectBase Clone();

		/// <summary>
		/// Übernimmt die Grunddaten eines anderen Zeichenobjektes.
		/// </summary>
		/// <param name="acopy">Das Objekt, dessen Daten übernommen werden.</param>
		protected virtual void Copy(DrawObjectBase acopy) {
			// This copies the backing fields rather than the Width and Color getters. A copy
			// therefore keeps following the layer when its flags say so, instead of freezing the
			// layer's current values. The layer reference is shared, not duplicated.
			m_width = acopy.m_width;
			m_color = acopy.m_color;
			m_Layer = acopy.m_Layer;
			m_flag = acopy.m_flag;
			m_Visible = acopy.m_Visible;
		}

		/// <summary>
		/// Verschiebt das Objekt.
		/// </summary>
		/// <param name="offset">Ortskorrelation.</param>
		public abstract void Move(UnitPoint offset);

		/// <summary>
		/// Der Startpunkt, der beim Zeichnen wiederholt wird.
		/// </summary>
		public abstract UnitPoint RepeatStartingPoint { get; }

		/// <summary>
		/// Liefert ein Rechteck um die Objekt.
		/// </summary>
		/// <returns>Das <code>RectangleF</code>-Objekt</returns>
		/// <param name="editor">The editor.</param>
		public abstract RectangleF GetBoundingRect(GraphicEditor editor);

		/// <summary>
		/// Prüft, ob das Objekt im Rechteck liegt.
		/// </summary>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		/// <param name="rect">Das Rechteck.</param>
		/// <param name="anyPoint">Genügt ein einzelner Punkt im Rechteck.</param>
		public abstract bool ObjectInRectangle(GraphicEditor editor, UnitRectangle rect, bool anyPoint);

		/// <summary>
		/// Prüft, ob der Punkt auf dem Objekt liegt.
		/// </summary>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		/// <param name="point">Der Punkt.</param>
		public abstract bool PointInObject(GraphicEditor editor, UnitPoint point);

		/// <summary>
		/// Schließt die Erstellung des Objektes ab.
		/// </summary>
		/// <returns>Den Erfolg der neugeschaffenen Finish-Methode anzeigen.</returns>
		public virtual bool Finish() { return true; }

		/// <summary>
		/// Liefert ein Zeichenobjekt aus persistierten Daten.
		/// </summary>
		public virtual DrawObjectBase Clone(string persistentdata) { return null; }

		/// <summary>
		/// Liefert die datenpersistenten Daten des Zeichenobjektes.
		/// </summary>
		/// <returns>Die persistierten Daten.</returns>
		public virtual string GetPersistentData() { return Id; }

		/// <summary>
		/// Liefert die datenpersistenten Daten des Zeichenobjektes ohne Validität.
		/// </summary>
		/// <returns>Die persistierten Daten.</returns>
		public virtual string GetPersistentDataIgnoreValidity() { return Id; }

		/// <summary>
		/// Neues Zeichenobjekt bereit für Erstellung.
		/// </summary>
		/// <param name="point">Erster Punkt.</param>
		/// <param name="layer">Laufender layer.</param>
		/// <param name="snap">Fangpunkt.</param>
		public virtual void InitializeFromModel(UnitPoint point, DrawingLayer layer, SnapPointBase snap) {
			// layer must not be null. Width and Color store the layer's values as the object's own
			// fallback. The flags are left unchanged, so an object set to use layer values keeps
			// following later layer changes.
			Width = layer.Width;
			Color = layer.Color;
			Selected = true;
			Layer = layer;
		}

		/// <summary>
		/// Eine Taste wird gedrückt.
		/// </summary>
		/// <param name="editor">The editor.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param> 
		public virtual void OnKeyDown(GraphicEditor editor, KeyEventArgs e) { }

		/// <summary>
		/// Beginnt das Hinzufügen von Punkten.
		/// </summary>
		/// <param name="point">Aktuelle Ortslage.</param>
		public virtual bool StartAddPoints(UnitPoint point) { return true; }

		/// <summary>
		/// Die Maustaste wird gedrückt.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		/// <param name="point">Aktuelle Ortslage.</param>
		/// <param name="snappoint">Zusätzlicher  Fangpunkt.</param>
		/// <returns>Von MouseDown zurück geben.</returns>
		public virtual enumDrawObjectMouseDown OnMouseDown(GraphicEditor editor, MouseEventArgs e, UnitPoint point, SnapPointBase snappoint) { return enumDrawObjectMouseDown.Done; }

		/// <summary>
		/// Die Maustaste wurde gelöst.
		/// </summary>
		/// <param name="point">Aktuelle Ortslage.</param>
		/// <param name="snappoint">Zusätzlicher  Fangpunkt.</param>
		public virtual void OnMouseUp(GraphicEditor editor, UnitPoint point, SnapPointBase snappoint) { }

		/// <summary>
		/// Die Mausposition wird in den Designer verschoben.
		/// </summary>
		/// <param name="point">Aktuelle Ortslage.</param>		
		public virtual void OnMouseMove(GraphicEditor editor, UnitPoint point) { }

		/// <summary>
		/// Die Maus verlässt den Designer.
		/// </summary>
		public virtual void OnMouseLeave(GraphicEditor editor) { }

		/// <summary>
		/// Der Benutzer möchte ein Knotpunkt (node point) ändern, Erstellung des Knotpunkts bedarfsweise.
		/// </summary>
		/// <param name="point">Ausgangspunkt.</param>
		/// <param name="rect">Umringt rechteck.</param>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		public virtual NodePointBase NodePoint(GraphicEditor editor, UnitPoint point, UnitRectangle rect) { return null; }

		/// <summary>
		/// Der Benutzer möchte mindestens ein Knotpunkt (node point) ändern, falls zum Zeichenobjekt gehörig.
		/// </summary>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		public virtual NodePointBase NodePointAll(GraphicEditor editor) { return null; }

		/// <summary>
		/// Der Benutzer möchte unmarkiert verbleibende Knotpunkt (node point) ändern, falls zum Zeichenobjekt gehörig.
		/// </summary>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		public virtual NodePointBase NodePointUnselected(GraphicEditor editor) { return null; }

		/// <summary>
		/// Der Benutzer möchte ein Fangpunkt (snap point) benutzen, falls zum Zeichenobjekt gehörig.
		/// </summary>
		/// <param name="point">Ausgangspunkt.</param>
		/// <param name="editor">Der umfassende <code>GraphicEditor</code>.</param>
		public virtual SnapPointBase SnapPoint(GraphicEditor editor, UnitPoint point, List<DrawObjectBase> otherobj, Type[] runningsnaptypes, Type usersnaptype) { return null; }

		/// <summary>
		/// Zeigt an, ob das Zeichenobjekt gelöscht ist.
		/// </summary>
		/// <returns>True falls Zeichenobjekt obsolt.</returns>
		public virtual bool IsDeleted() { return false; }

		/// <summary>
		/// Sucht in der Liste ein anderes Zeichenobjekt des angegebenen Typs.
		/// </summary>
		/// <param name="caller">Desjenige der die Anruf erlassend.</param>
		/// <param name="list">Liste der Zeichenunterlagen die einsehen.</param>
		/// <param name="type">Art des Dokumentobjektes nachgespürt zu werden.</param>
		public static DrawObjectBase FindObjectTypeInList(DrawObjectBase caller, List<DrawObjectBase> list, Type type) {
			// Returns the first object in list order whose runtime type is exactly type.
			// Subclasses do not match, and the caller is skipped by reference. Returns null for an
			// empty list or when nothing matches.
			foreach (DrawObjectBase drawobj in list) {
				if ((!Object.ReferenceEquals(caller, drawobj)) && (drawobj.GetType() == type)) {
					return drawobj;
				}
			}
			return null;
		}

		/// <summary>
		/// Zeichnet einen Node Point.
		/// </summary>
		/// <param name="graphics">Die Graphic Schnittstelle.</param>
		/// <param name="nodepoint">Nodepoint.</param>
		protected static void DrawNode(GraphicEditor editor, Graphics graphics, UnitPoint nodepoint) {
			DrawNode(editor, graphics, nodepoint, false, false);
		}

		/// <summary>
		/// Zeichnet einen Node Point.
		/// </summary>
		/// <param name="graphics">Die Graphic Schnittstelle.</param>
		/// <param name="nodepoint">Nodepoint.</param>
		/// <param name="newnode">Neugeschaffen Knot gezeichnet.</param>
		protected static void DrawNode(GraphicEditor editor, Graphics graphics, UnitPoint nodepoint, bool highlight, bool newnode) {
			// A new node uses NewNodeBrush when the editor provides one, otherwise the highlighted
			// or normal brush. With no brush nothing is drawn.
			Brush brush = null;
			if (newnode)
				brush = editor.NewNodeBrush;
			if (brush == null)
				brush = highlight ? editor.HighlightedNodeBrush : editor.NodeBrush;
			if (brush != null) {
				// inflate is 4 times width, or 5 times when highlighted. With width 0.5, a normal
				// node gives a 4 by 4 white square holding a 3 by 3 coloured one, and a
				// highlighted node gives 5 by 5 holding 4 by 4.
				float width = (float)editor.ToUnit(1f);
				float inflate = width * (highlight ? 5 : 4);
				RectangleF r = new RectangleF(nodepoint.Point.X, nodepoint.Point.Y, 0, 0);
				r.Inflate(inflate, inflate);
				// White is filled first and the brush square goes on top, shrunk by width on each
				// side. This leaves a white frame one width wide around the node.
				graphics.FillRectangle(Brushes.White, r);
				r.Inflate(-width, -width);
				graphics.FillRectangle(brush, r);
			}
		}

	}
}
