/*
 * Draws line segments for connector-style layouts: a horizontal line through the vertical centre,
 * and optionally vertical segments at the right edge from the centre up and/or down. Every
 * property setter invalidates, so a change is repainted at once. Painting is fully custom and
 * double buffered. The nested designer lets the control be resized only from its left and right
 * edges.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace SELBERO.BaseUI.GenericControl
{
	[Designer(typeof(BaseLine.BaseLineDesigner))]
	public class BaseLine : System.Windows.Forms.Control
	{
		/// <summary>
		/// Pen width in pixels, used for all three segments.
		/// </summary>
		private float m_LineWidth = 1.0F;
		private System.Drawing.Color m_LineColor = SystemColors.ControlText;
		private bool m_DrawHorizontalCenterLine = true;
		private bool m_DrawRightTopVerticalCenterLine;
		private bool m_DrawRightBottomVerticalCenterLine;
		private System.ComponentModel.Container components;

		public BaseLine()
		{
			// With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint.
			// ResizeRedraw is needed because every segment's position depends on the current size.
			SetStyle(ControlStyles.UserPaint|
				ControlStyles.AllPaintingInWmPaint|
				ControlStyles.ResizeRedraw|
				ControlStyles.DoubleBuffer,true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region designer loading functions

		[Category("Appearance")]
		[Description("Line width in pixel")]
		[DefaultValue(1)]
		public float LineWidth
		{
			get { return m_LineWidth; }
			set
			{
				m_LineWidth = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Line color")]
		[DefaultValue(typeof(Color), "ControlText")]
		public System.Drawing.Color LineColor
		{
			get { return m_LineColor; }
			set
			{
				m_LineColor = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Draw horizontal center line")]
		[DefaultValue(true)]
		public bool DrawHorizontalCenterLine
		{
			get { return m_DrawHorizontalCenterLine; }
			set
			{
				m_DrawHorizontalCenterLine = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Draw right top vertical center line")]
		[DefaultValue(false)]
		public bool DrawRightTopVerticalCenterLine
		{
			get { return m_DrawRightTopVerticalCenterLine; }
			set
			{
				m_DrawRightTopVerticalCenterLine = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Draw right bottom vertical center line")]
		[DefaultValue(false)]
		public bool DrawRightBottomVerticalCenterLine
		{
			get { return m_DrawRightBottomVerticalCenterLine; }
			set
			{
				m_DrawRightBottomVerticalCenterLine = value;
				Invalidate();
			}
		}
	
		#endregion designer loading functions

		/// <summary>
		/// Size given to a newly created instance: 50 wide, 20 high.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(50, 20); }
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			using (Pen p = new Pen(m_LineColor, m_LineWidth))
			{
				// Centre in floating point, so odd heights are not rounded (height 20 gives 10,
				// height 21 gives 10.5).
				float vertCenter = this.Height / 2.0f;
				// Inset by half the pen width so a thick vertical line stays fully inside the
				// control; width 50 with line width 4 gives x = 48.
				float rightX = Width - m_LineWidth / 2.0f;

				if (DrawHorizontalCenterLine)
				{
					// The horizontal line spans the full width from x = 0.
					pe.Graphics.DrawLine(p, new PointF(0, vertCenter), new PointF(Width, vertCenter));
				}
				if (DrawRightTopVerticalCenterLine)
				{
					pe.Graphics.DrawLine(p, new PointF(rightX, vertCenter), new PointF(rightX, 0));
				}
				if (DrawRightBottomVerticalCenterLine)
				{
					pe.Graphics.DrawLine(p, new PointF(rightX, vertCenter), new PointF(rightX, Height));
				}
			}
		}

		/// <summary>
		/// Leaves out the top and bottom sizing handles, so in the designer only the width can be
		/// dragged.
		/// </summary>
		internal class BaseLineDesigner : ControlDesigner
		{
			public override System.Windows.Forms.Design.SelectionRules SelectionRules
			{
				get
				{
					return SelectionRules.Visible | SelectionRules.Moveable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
				}
			}
		}
	}
}
