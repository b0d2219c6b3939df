/*
 * Draws a FixedSingle border itself, as a one-pixel rectangle in BorderColor, and passes every
 * other border style to the base panel. The style asked for is stored separately from the base
 * property, so the base panel draws no border of its own when FixedSingle is chosen.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELBERO.BaseUI.GenericControl
{
	public class BasePanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Style as requested; it differs from base.BorderStyle only for FixedSingle, where the
		/// base gets None.
		/// </summary>
		private BorderStyle m_BorderStyle;
		private System.Drawing.Color m_BorderColor = System.Drawing.Color.Black;

		public BasePanel()
		{
			// Repaints on resize so the drawn border follows the new size.
			this.SetStyle(ControlStyles.ResizeRedraw, true );
		}

		[DefaultValue(BorderStyle.None)]
		public new BorderStyle BorderStyle
		{
			get
			{
				return this.m_BorderStyle;
			}
			set
			{
				if (this.m_BorderStyle != value)
				{
					this.m_BorderStyle = value;
					if(this.m_BorderStyle == BorderStyle.FixedSingle)
					{
						base.BorderStyle = BorderStyle.None;
					}
					else
					{
						base.BorderStyle = this.m_BorderStyle;
					}
					this.Invalidate();
				}
			}
		}

		[DefaultValue(typeof(System.Drawing.Color), "Black")]
		public System.Drawing.Color BorderColor
		{
			get
			{
				return this.m_BorderColor;
			}
			set
			{
				if (this.m_BorderColor != value)
				{
					this.m_BorderColor = value;
					this.Invalidate();
				}
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			if(this.m_BorderStyle == BorderStyle.FixedSingle)
			{
				using (Pen connectorPen = new Pen(this.m_BorderColor))
				{
					// One less than the client size, because a one-pixel pen covers width + 1
					// pixels. A 100×50 client gets a rectangle ending at x 99 and y 49, its last
					// pixels.
					e.Graphics.DrawRectangle(connectorPen,0,0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
				}
			}
		}
	}
}
