/*
 * Lays out and draws nested chart elements on a graphics-editor display area. Each element has a
 * position, an alignment and children; the static `Draw` shifts an element by its parent's size
 * according to its alignment, then `DrawElement` paints it and recurses into its children.
 * Concrete elements are a frame border, an image loaded from embedded resources, and a button that
 * adds a pressed image, mouse and shortcut-key handling, and timer-driven repeat clicks. Two more
 * elements complete the set: a grid of axes, polar and cartesian lines plus a rotated device
 * arrow, and a scale bar labelled with the area's raster width in millimetres.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CWBaseDefinitions;
using CWGenericBase;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.GraphicEditor.Interfaces;
using SELBERO.DTM.General;
using SELBERO.PF.VDM2000.Dtm;

#pragma warning disable 169

namespace SELBERO.PF.VDM2000.General
{
	/// <summary>
	/// Width and Height are protected so that subclasses can set them. The base never assigns them,
	/// so they stay 0 unless a subclass does (image size, legend width).
	/// </summary>
	[ComVisible(false)]
	public abstract class ChartBaseElement : BaseClass
	{
		private int m_X;
		private int m_Y;
		protected int m_Width;
		protected int m_Height;
		private bool m_Visible = true;
		private enumChartElementAlignment m_ChartElementAlignment;
		/// <summary>
		/// Children are drawn relative to this element's position. DrawElement casts each entry to
		/// ChartBaseElement, so only such elements may be added.
		/// </summary>
		private ArrayList m_SubControls;

		public ChartBaseElement(int x, int y):base(null)
		{
			m_X = x;
			m_Y = y;
			m_SubControls = new ArrayList();
		}

		public int X
		{
			get
			{
				return m_X;
			}
			set
			{
				m_X = value;
			}
		}

		public int Y
		{
			get
			{
				return m_Y;
			}
			set
			{
				m_Y = value;
			}
		}

		public int Width 
		{ 
			get 
			{ 
				return m_Width; 
			}   
		}

		public int Height 
		{ 
			get 
			{ 
				return m_Height; 
			}  
		}

		public bool Visible 
		{ 
			get 
			{ 
				return m_Visible; 
			} 
			set 
			{
				m_Visible = value;
			}
		}

		public enumChartElementAlignment ChartElementAlignment
		{
			get 
			{
				return m_ChartElementAlignment;
			}
			set
			{
				m_ChartElementAlignment = value;
			}
		}

		public ArrayList SubElements
		{
			get
			{
				return m_SubControls;
			}
		}

		/// <summary>
		/// The position is the element's X/Y plus an offset chosen by alignment from the parent's
		/// size. For example, with width 200, height 100 and ctrl at (5,5), BottomRight gives
		/// (205,105), and CenterLeft with ctrl.Height 20 gives y = 5 + 40 = 45. TopLeft, and any
		/// alignment not listed, adds nothing. An invisible element skips its children as well.
		/// </summary>
		public static void Draw(IModelDisplayArea area, Graphics gr, int refx, int refy, int width, int height, ChartBaseElement ctrl)
		{
			if(ctrl.Visible)
			{
				int locx = ctrl.X;
				int locy = ctrl.Y;
				
				switch(ctrl.ChartElementAlignment)
				{
					case(enumChartElementAlignment.TopRight):
						locx += width;
						break;
					case(enumChartElementAlignment.TopCenter):
						locx += (width / 2);
						break;
					case(enumChartElementAlignment.CenterLeft):
						locy += (height - ctrl.Height) / 2;
						break;
					case(enumChartElementAlignment.BottomLeft):
						locy += height;
						break;
					case(enumChartElementAlignment.BottomRight):
						locx += width;
						locy += height;
						break;
                }

				ctrl.DrawElement(area, gr, refx + locx, refy + locy);
			}
		}

		/// <summary>
		/// This element's drawn position becomes the reference origin for its children, and its own
		/// Width/Height become their alignment size.
		/// </summary>
		public virtual void DrawElement(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			Draw(area, gr, x, y);

			foreach (ChartBaseElement ctrl in m_SubControls)
			{
				Draw(area, gr, x, y, Width, Height, ctrl);
			}
		}


		protected abstract void Draw(IModelDisplayArea area, Graphics gr, int x, int y);

	}


	[ComVisible(false)]
	public class ChartBorder : ChartBaseElement
	{
		/// <summary>
		/// A border has size 0 and BottomRight alignment, so the parent's width and height are
		/// added to its (0,0) before Draw. Draw then treats x,y as a size rather than a position.
		/// </summary>
		public ChartBorder() : base(0, 0)
		{
			this.ChartElementAlignment = enumChartElementAlignment.BottomRight;
		}

		protected override bool Dispose(bool disposing)
		{
			return true;
		}

		protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			//draw Border
			Pen pen1 = new Pen(Color.Black);
			// For example, a root 300x200 with reference (0,0) draws a rectangle from (0,0) with
			// width 299 and height 199. A nonzero reference origin would enlarge it by that
			// amount.
			gr.DrawRectangle(pen1, 0,0, x-1, y-1);
			pen1.Dispose();
		}
	}


	[ComVisible(false)]
	public class ChartImage : ChartBaseElement
	{
		private Image m_Image;

		public ChartImage(int x, int y, string imagename, enumChartElementAlignment chartelementalignment)
			: base(x,y)
		{

			//load image from resources
			Assembly ass = Assembly.GetExecutingAssembly();
			// Images are looked up under a fixed resource namespace prefix. A name with no
			// matching resource gives a null stream, and the Bitmap cannot be built.
			using (System.IO.Stream stm = ass.GetManifestResourceStream("SELBERO.PF.VDM2000.Images." + imagename))
			{
				m_Image = new Bitmap(stm);
			}

			// The element takes the bitmap's size, which alignment and ChartButton's hit rectangle
			// depend on.
			m_Width = m_Image.Width;
			m_Height = m_Image.Height; 

			this.ChartElementAlignment = chartelementalignment;
		}


		public ChartImage(int x, int y, string imagename):this(x, y, imagename, enumChartElementAlignment.TopLeft)
		{
		}


		/// <summary>
		/// The bitmap is disposed only on explicit disposal, but the reference is dropped either
		/// way.
		/// </summary>
		protected override bool Dispose(bool disposing)
		{
			if (disposing)
				if (m_Image != null)
				 m_Image.Dispose(); 

			m_Image = null;
			
			return true;
		}


		public Image Image { get { return m_Image; } }


		protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			//draw image
			gr.DrawImageUnscaled(m_Image, x, y);
		}

	}



	[ComVisible(false)]
	public class ChartButton : ChartImage
	{
		public event ChartButtonClickHandler Click;

		private Image m_ButtonClickImage;
		private Rectangle m_ButtonRect = Rectangle.Empty;
		private bool m_ButtonClicked;
		private bool m_KeyDown;
		private Timer m_LongClickElapsedTimer;
		private Timer m_LongKeyDownElapsedTimer;
		private bool m_ClickSend;
		private Keys[] m_ShortcutKeys;


		public ChartButton(int x, int y, string imagename, string imageclickname, params Keys[] shortcutkeys):base(x, y, imagename)
		{
			//load click image from resources
			Assembly ass = Assembly.GetExecutingAssembly();
			m_ShortcutKeys = shortcutkeys;

			using (System.IO.Stream stm = ass.GetManifestResourceStream("SELBERO.PF.VDM2000.Images." + imageclickname))
			{
				m_ButtonClickImage = new Bitmap(stm);
			}

			// Hit testing uses the constructor's x,y and the image size. Changing X/Y, or any
			// alignment offset applied when drawing, does not move this rectangle.
			m_ButtonRect = new Rectangle(x, y, Width, Height);	

			m_LongClickElapsedTimer = new Timer();
			m_LongClickElapsedTimer.Enabled = false;
			// Both timers share one tick handler, which decides on its own whether to raise a
			// repeat click.
			m_LongClickElapsedTimer.Tick += new EventHandler(this.LongClickElapsedTimer_Tick);

			m_LongKeyDownElapsedTimer = new Timer();
			m_LongKeyDownElapsedTimer.Enabled = false;
			m_LongKeyDownElapsedTimer.Tick += new EventHandler(this.LongClickElapsedTimer_Tick);
		}


		protected override bool Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_LongClickElapsedTimer != null)
					m_LongClickElapsedTimer.Dispose();

				if (m_LongKeyDownElapsedTimer != null)
					m_LongKeyDownElapsedTimer.Dispose();

				if (m_ButtonClickImage != null)
					m_ButtonClickImage.Dispose(); 

			}

			m_ButtonClickImage = null;
			m_LongClickElapsedTimer = null;
			m_LongKeyDownElapsedTimer = null;

			return base.Dispose(disposing);
		}


		public Image ButtonClickImage { get { return m_ButtonClickImage; } }
		public Keys[] ShortcutKeys { get { return m_ShortcutKeys; } }


		/// <summary>
		/// Pressing raises an immediate short Click and arms the repeat timer. The timer at 500 ms
		/// only shortens its interval to 150 ms; from then on, each tick raises a long Click. So
		/// presses at 0 ms give long clicks at about 650, 800, 950 ms until mouse up.
		/// </summary>
		public bool OnMouseDown(MouseEventArgs e)
		{
			bool ret = false;
			if (m_ButtonRect.Contains(new Point(e.X, e.Y)))
			{
				m_ButtonClicked = true;
				ret = true;

				if (Click != null)
					Click(this, new ChartButtonEventArgs(false));

				m_ClickSend = true;
				m_LongClickElapsedTimer.Interval = 500;
				m_LongClickElapsedTimer.Start();
			}

			return ret;

		}


		/// <summary>
		/// This returns true only when the press started on this button. Stopping the timer ends
		/// the repeat clicks.
		/// </summary>
		public bool OnMouseUp(MouseEventArgs e)
		{
			bool ret = false;
			if (m_ButtonClicked)
			{
				m_LongClickElapsedTimer.Stop();
				m_ButtonClicked = false;
				ret = true;
			}

			return ret;

		}


		/// <summary>
		/// KeyData includes modifiers, so a shortcut listed without Shift does not match Shift plus
		/// that key. Keyboard presses follow the same 500/150 ms repeat scheme as the mouse.
		/// </summary>
		public bool OnKeyDown(KeyEventArgs e)
		{
			bool ret = false;
			if (m_ShortcutKeys != null)
			{
				foreach (Keys key in m_ShortcutKeys)
				{
					if (key == e.KeyData)
					{
						ret = true;
						break;
					}
				}

				if (ret)
				{
					e.Handled = true;
					m_KeyDown = true;
					ret = true;

					if (Click != null)
						Click(this, new ChartButtonEventArgs(false));

					m_ClickSend = true;
					m_LongKeyDownElapsedTimer.Interval = 500;
					m_LongKeyDownElapsedTimer.Start();
				}
			}

			return ret;

		}


		/// <summary>
		/// The key being released is not checked, so releasing any key ends a shortcut repeat that
		/// is running.
		/// </summary>
		public bool OnKeyUp(KeyEventArgs e)
		{
			bool ret = false;
			if (m_KeyDown)
			{
				m_LongKeyDownElapsedTimer.Stop();
				m_KeyDown = false;
				ret = true;
			}

			return ret;
		}


		/// <summary>
		/// This compares the argument directly, whereas OnKeyDown compares against e.KeyData.
		/// </summary>
		public bool IsShortCutKey(Keys keycode)
		{
			bool ret = false;
			if (m_ShortcutKeys != null)
			{
				foreach (Keys key in m_ShortcutKeys)
				{
					if (key == keycode)
					{
						ret = true;
						break;
					}
				}
			}

			return ret;
		}


		/// <summary>
		/// The pressed image is shown only while the mouse button is held, because m_KeyDown is not
		/// consulted here.
		/// </summary>
		protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			if (m_ButtonClicked)
			{
				gr.DrawImageUnscaled(m_ButtonClickImage, x, y);
				return;
			}

			base.Draw(area, gr, x, y);
		}


		/// <summary>
		/// m_ClickSend marks the first tick after a press. That tick only switches to the 150 ms
		/// repeat rate, so the short Click already raised is not followed too quickly by a long
		/// one.
		/// </summary>
		private void LongClickElapsedTimer_Tick(object sender, EventArgs e)
		{
			if(!m_ClickSend)
			{
				if (Click != null)
					Click(this, new ChartButtonEventArgs(true));
			}
			else
			{
				Timer timer = sender as Timer;
				if (timer != null)
					timer.Interval = 150;
				m_ClickSend = false;
			}
		}
	}


	public class ChartButtonEventArgs : EventArgs
	{
		public readonly bool LongClickEvent;

		public ChartButtonEventArgs(bool longclickevent)
		{
			LongClickEvent = longclickevent;
		}
	}

	[ComVisible(false)]
	public class ChartGridLines : ChartBaseElement
	{
		private bool m_CartesianGrid;
		private bool m_PolarGrid;
		private Color m_GridColor = Color.Empty;
		private Color m_AxisColor = Color.Empty;
		private Color m_DeviceColor = Color.Empty;
		private List<PointF> m_AnglePoints;

		public ChartGridLines(Color axiscolor, Color gridcolor, Color devicecolor)
			: base(0, 0)
		{
			m_AxisColor = axiscolor;
			m_GridColor = gridcolor;
			m_DeviceColor = devicecolor;

			//create a circle for calculating the angle points for every 10 degrees
			m_AnglePoints = new List<PointF>();

			// This yields 16 unit points for 10°..170° in 10° steps, skipping 0° and 90° because
			// the main axes are drawn separately. Each point later becomes a full line through the
			// origin, so spokes appear every 10° around the circle.
			for (int i = 0; i < 180; i = i + 10)
			{
				switch (i)
				{
					case 0:
						continue;
                    case 90:
						continue;
				}

				// The angle is converted from degrees to radians. For example, i = 30 gives phi ≈
				// 0.5236 and the point (0.866, 0.5).
				double phi = (2 * Math.PI * ((double)i)) / 360;
				m_AnglePoints.Add(new PointF((float)Math.Cos(phi), (float)Math.Sin(phi)));
			}
        }

		protected override bool Dispose(bool disposing)
		{
			return true;
		}

		public bool CartesianGrid 
		{ 
			get 
			{ 
				return m_CartesianGrid; 
			} 
			set
			{
				m_CartesianGrid = value;
			}
		}

		public bool PolarGrid 
		{ 
			get 
			{ 
				return m_PolarGrid; 
			} 
			set
			{
				m_PolarGrid = value;
			}
		}

		public Color AxisColor { get { return m_AxisColor; } }

		/// <summary>
		/// x and y are ignored. All drawing uses area coordinates, with the origin moved to the
		/// area centre plus CenterOffset.
		/// </summary>
		protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			Pen pen1 = null;
			Brush grayBrush = null;

			Size areazize = area.AreaSize;
			float width = 0.0f;
			float height = 0.0f;
			float half_width = areazize.Width / 2;
			float half_height = areazize.Height / 2;
			float x1 = 0;
			float y1 = 0;
			float x2 = 0;
			float y2 = 0;
			float gridstep = 50.0f;
			float offset;
			float tempwidth;
			float tempheight;

			#region raster coordinate system
			//create grid system
			gr.TranslateTransform(areazize.Width / 2f + area.CenterOffset.X, areazize.Height / 2f + area.CenterOffset.Y);

			//grid lines
			if (area.RotateCoordinateSystem)
			{
				// When the whole grid rotates, lines must reach past every corner at any angle. So
				// the extent is the half-diagonal plus the larger offset: a 400x300 area gives
				// 250, and offset (30,-50) raises it to 300.
				tempwidth = (float)Math.Sqrt(Math.Pow(half_width, 2) + Math.Pow(half_height, 2)) + Math.Max(Math.Abs(area.CenterOffset.X), Math.Abs(area.CenterOffset.Y));
				tempheight = tempwidth;

				x1 = tempwidth;
				y1 = tempheight;
				x2 = -x1;
				y2 = -y1;

				width = tempwidth;
				height = tempheight;

				gr.RotateTransform((float)area.RotationAngle);
			}
			else
			{
				// half_width comes from integer division, so x2 equals x1 - 2*half_width. For
				// Width 400 and offset X 20, this gives x1 = 180 and x2 = -220, which are the
				// visible edges.
				x1 = half_width - area.CenterOffset.X;
				y1 = half_height - area.CenterOffset.Y;
				x2 = x1 - areazize.Width + (areazize.Width - 2 * half_width);
				y2 = y1 - areazize.Height + (areazize.Height - 2 * half_height);
				// The grid extent grows by the absolute offset, so shifted views stay covered.
				width = (area.CenterOffset.X <= 0) ? (areazize.Width - area.CenterOffset.X) : (areazize.Width + area.CenterOffset.X);
				height = (area.CenterOffset.Y <= 0) ? (areazize.Height - area.CenterOffset.Y) : (areazize.Height + area.CenterOffset.Y);
			}

			//Mainachsen
			pen1 = new Pen(m_AxisColor);
			gr.DrawLine(pen1, 0, y2, 0, y1);
			gr.DrawLine(pen1, x2, 0, x1, 0);
			pen1.Dispose();


			//Drawing Grid
			pen1 = new Pen(m_GridColor);


			//polar grid
			if (m_PolarGrid)
			{
				// Spokes and circles reach the diagonal of the extent plus one 50-unit step.
				// Because the loop is a do-while, the first circle (radius 50) is always drawn.
				tempwidth = (float)Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2)) + gridstep;
				offset = gridstep;

				foreach (PointF point in m_AnglePoints)
				{
					x1 = point.X * tempwidth;
					y1 = point.Y * tempwidth;
					gr.DrawLine(pen1, -x1, -y1, x1, y1);
				}

				do
				{
					gr.DrawEllipse(pen1, -offset, -offset, 2 * offset, 2 * offset);
					offset += gridstep;
				}
				while (offset < tempwidth);

			}


			//cartesian grid
			if (m_CartesianGrid)
			{
				// Lines are spaced 50 units apart on both sides of each axis, out to the same
				// diagonal-plus-step reach.
				tempwidth = (float)Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2)) + gridstep;

				offset = gridstep;
				do
				{
					gr.DrawLine(pen1, -offset, -tempwidth, -offset, tempwidth);
					gr.DrawLine(pen1, offset, -tempwidth, offset, tempwidth);
					offset += gridstep;
				}
				while (offset < tempwidth);

				offset = gridstep;
				do
				{
					gr.DrawLine(pen1, -tempwidth, -offset, tempwidth, -offset);
					gr.DrawLine(pen1, -tempwidth, offset, tempwidth, offset);
					offset += gridstep;
				}
				while (offset < tempwidth);
			}


			pen1.Dispose();
			#endregion

			#region picture coordinate system
			// In unrotated mode, only the device symbol is rotated; the grid stays axis-aligned.
			// In rotated mode, the rotation applied earlier already covers the symbol.
			if (!area.RotateCoordinateSystem)
				gr.RotateTransform((float)area.RotationAngle);

			//draw the device symbol
			grayBrush = new SolidBrush(m_DeviceColor);

			// An arrow spanning x from -24 to 30 and pointing along +x, so after rotation it shows
			// RotationAngle.
			gr.FillPolygon(grayBrush,
				new PointF[] 
					{ 
						new PointF(30.0f, 0.0f),
						new PointF(-24.0f, 16f),
						new PointF(-12f, 0),
						new PointF(-24f, -16f),
						new PointF(30.0f, 0.0f)
					}
				); 
			
			grayBrush.Dispose();


			// Resetting clears the translate and rotate transforms so later elements draw
			// unshifted. It also discards any transform the caller set on gr.
			gr.ResetTransform();

			#endregion
		}
	}


	[ComVisible(false)]
	public class ChartLegend : ChartBaseElement
	{
		private Font m_Font;
		private Color m_Color = Color.Empty;

		/// <summary>
		/// Width is taken from rasterwidth, but Height stays 0, so CenterLeft alignment places the
		/// bar at half the parent height.
		/// </summary>
		public ChartLegend(int x, int y, int rasterwidth, Color color, Font font, enumChartElementAlignment chartelementalignment) : base(x, y)
		{
			m_Color = color;
			m_Width = rasterwidth;
			m_Font = font;
			this.ChartElementAlignment = chartelementalignment;
		}

		/// <summary>
		/// The font came from the caller, so only the reference is dropped and it is not disposed.
		/// </summary>
		protected override bool Dispose(bool disposing)
		{
			m_Font = null;
			return true;
		}

		public Color Color { get { return m_Color; } }
		public Font Font { get { return m_Font; } }

		protected override void Draw(IModelDisplayArea area, Graphics gr, int x, int y)
		{
			Pen pen1;
			Brush blackBrush;

			//draw scale
			pen1 = new Pen(m_Color, 2);
			// Drawn with a 2-pixel pen: a baseline from x-2 to x+Width-1, with 11-pixel ticks
			// rising at both ends.
			gr.DrawLine(pen1, x - 2, y, x + Width - 1, y);
			gr.DrawLine(pen1, x - 1, y, x - 1, y - 11);
			gr.DrawLine(pen1, x + Width - 2, y, x + Width - 2, y - 11);
			pen1.Dispose();

			//Draw text
			pen1 = new Pen(Color.Black);
			blackBrush = new SolidBrush(Color.Black);
			// The label shows the area's RasterWidthMM in a 100x20 box starting at the baseline.
			gr.DrawString(area.RasterWidthMM.ToString() + "mm", Font, blackBrush, new RectangleF(x, y, 100, 20)); 

			blackBrush.Dispose();
			pen1.Dispose();
		}

	}
}
