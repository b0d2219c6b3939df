/*
 * A pannable, zoomable and rotatable chart control that paints an ordered list of chart elements:
 * grid lines, radar points or lines, navigation buttons, echo images, a legend, cursor position
 * texts and a border. The view state is a raster width in millimetres, which sets the zoom in
 * pixels per millimetre, plus a centre offset in millimetres and a rotation angle in degrees.
 * Mouse, wheel, keyboard and the painted buttons all change that state. Each change goes through
 * one of the On…Changed methods, which refresh the cached centre values and the cursor readout
 * before raising the matching public event. ChartRadarParameter changes only switch element
 * visibility and repaint.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Interfaces;
using SELBERO.GraphicEditor.UndoRedo;
using SELBERO.GraphicEditor.DocumentObjects;
using SELBERO.GraphicEditor.Utils;
using SELBERO.PF.VDM2000.General;

namespace SELBERO.PF.VDM2000.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlPolarChart : System.Windows.Forms.UserControl, IModelDisplayArea
	{
		#region Konstanten
		private const int	CLEDOFFSET	= 16;
		#endregion 

		private System.ComponentModel.Container components;

		/// <summary>
		/// Millimetres covered by one raster cell of m_RasterWidth pixels; UpdatePixelWidth derives
		/// m_Zoom from the pair, so change it only through code that calls UpdatePixelWidth.
		/// </summary>
		private int		m_RasterWidthMM = 1000;
		/// <summary>
		/// Pixels per millimetre, m_RasterWidth / m_RasterWidthMM; with the defaults 50 / 1000 =
		/// 0.05.
		/// </summary>
		private float		m_Zoom = 1.0f;
		private int		m_RasterWidth = 50;
		private int		m_MinRasterWidthMM = 1;
		private int		m_MaxRasterWidthMM = 50000;
		private int		m_DefaultRasterWidthMM = 1000;
		/// <summary>
		/// Cached copies of the pan in millimetres and in pixels for IModelDisplayArea readers,
		/// refreshed only by UpdateAreaVars.
		/// </summary>
		private Point		m_CenterOffsetMM = new Point(0, 0);
		private Point		m_CenterOffset = new Point(0, 0);
		private int		m_CenterOffsetXMM = 0;
		private int		m_CenterOffsetYMM = 0;
		/// <summary>
		/// Pan step in millimetres for the arrow buttons, one fifth of the raster width and never
		/// below 1.
		/// </summary>
		private int		m_MoveOffset = 100;
		private System.Windows.Forms.Label lblDebug;
		/// <summary>
		/// When true, the cursor readout is rotated by m_RotationAngle before it is shown.
		/// </summary>
		private bool		m_RotateCoordinateSystem = false;
		private ChartRadarParameter	m_ChartRadarParameter = null;
		private int			m_RotationAngle = 0;
		private int			m_InitialRotationAngle = 0;
		/// <summary>
		/// Buttons are also held in m_ControlList; this list exists only to route keyboard and
		/// mouse input to them.
		/// </summary>
		private ArrayList		m_ButtonList = null;
		/// <summary>
		/// Paint order: earlier entries are drawn first and later ones on top.
		/// </summary>
		private ArrayList		m_ControlList = null;
		private ChartBaseElement	m_EchoReflector = null;
		private ChartBaseElement	m_EchoScale = null;
		private ChartBaseElement	m_RadarPoints = null;
		private ChartBaseElement	m_RadarLines = null;
		private ChartText		m_CartesianPosText = null;
		private ChartText		m_PolarPosText = null;
		private ChartGridLines		m_GridLines = null;
		/// <summary>
		/// Angle of the cursor at the previous Shift-drag sample; null when no rotation drag is in
		/// progress.
		/// </summary>
		private int?			m_MouseDownRotationAngle = null;
		/// <summary>
		/// Point.Empty means no left-button drag is in progress; OnMouseMove pans only when this is
		/// set.
		/// </summary>
		private Point		m_MouseDownPosition = Point.Empty;
		/// <summary>
		/// Pan at drag start converted to pixels, so the new pan is start pan plus mouse travel.
		/// </summary>
		private Point		m_MouseDownCenterPosition = Point.Empty;
		/// <summary>
		/// Last cursor pixel, or null while the cursor is outside; UpdateAreaVars replays it so the
		/// readouts follow pan and zoom changes.
		/// </summary>
		private Point?		m_MousePosition = null;
		public event EventHandler	ZoomChanged;
		public event EventHandler	CenterOffsetXMMChanged;
		public event EventHandler	CenterOffsetYMMChanged;
		public event EventHandler	RotationAngleChanged;

		/// <summary>
		/// Builds the element list in painting order. m_ChartRadarParameter must exist before
		/// UpdatePixelWidth runs, because that method pushes zoom values into it.
		/// </summary>
		public ctrlPolarChart()
		{
			ChartButton  oButton = null;
			Font oFont = new Font(this.Font.FontFamily, 8);
			Color oHoverColor = Color.FromArgb(0, 153, 102);
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);	// If set to true, all drawings are done in an offscreen bitmap, and not directly on the m_Graphics surface. When finished, the bitmap is rendered to m_Graphics. This technique reduces flickering, as the user will only see the finished surface. 

			m_ButtonList = new ArrayList();
			m_ControlList = new ArrayList();

			// Subscribed before any element is created; the handler shows and hides the echo and
			// point or line elements whenever the parameters change.
			m_ChartRadarParameter = new ChartRadarParameter();
			m_ChartRadarParameter.Changed += new System.EventHandler(this.ChartRadarParameter_Changed);
			
			UpdatePixelWidth();
			// The position texts are still null here; UpdateMousePosition checks for that, and
			// m_MousePosition is null anyway.
			UpdateAreaVars();

			// GridLines
			m_GridLines = new ChartGridLines(Color.FromArgb(128, 128, 128), Color.LightPink, oHoverColor);
			m_ControlList.Add(m_GridLines);
			
			// RadarLines
			m_RadarLines = new ChartRadarLines(m_ChartRadarParameter);
			m_ControlList.Add(m_RadarLines);

			// RadarPoints
			m_RadarPoints = new ChartRadarPoints(m_ChartRadarParameter);
			m_ControlList.Add(m_RadarPoints);

			// Buttons
			oButton = new ChartButton(48, 8, "ButtonUp.png", "ButtonUpClicked.png", new Keys[]{Keys.Up});
			// Each button carries its own shortcut keys, for example Up here and Add or Oemplus
			// for zoom in; IsInputKey and OnKeyDown look them up through m_ButtonList.
			oButton.Click += new ChartButtonClickHandler(this.btUp_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 72, "ButtonDown.png", "ButtonDownClicked.png", new Keys[]{Keys.Down});
			oButton.Click += new ChartButtonClickHandler(this.btDown_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(80, 40, "ButtonRight.png", "ButtonRightClicked.png", new Keys[]{Keys.Right});
			oButton.Click += new ChartButtonClickHandler(this.btRight_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(16, 40, "ButtonLeft.png", "ButtonLeftClicked.png", new Keys[]{Keys.Left});
			oButton.Click += new ChartButtonClickHandler(this.btLeft_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 40, "ButtonCenter.png", "ButtonCenterClicked.png", new Keys[]{Keys.Home});
			oButton.Click += new ChartButtonClickHandler(this.btCenter_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 112, "ButtonZoomUp.png", "ButtonZoomUpClicked.png", new Keys[]{Keys.Add, Keys.Oemplus});
			oButton.Click += new ChartButtonClickHandler(this.btZoomUp_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 160, "ButtonZoomDown.png", "ButtonZoomDownClicked.png", new Keys[]{Keys.Subtract, Keys.OemMinus});
			oButton.Click += new ChartButtonClickHandler(this.btZoomDown_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 256, "ButtonRotateLeft.png", "ButtonRotateLeftClicked.png", new Keys[]{Keys.Divide, Keys.OemQuestion});
			oButton.Click += new ChartButtonClickHandler(this.btRotateLeft_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			oButton = new ChartButton(48, 208, "ButtonRotateRight.png", "ButtonRotateRightClicked.png", new Keys[]{Keys.Multiply});
			oButton.Click += new ChartButtonClickHandler(this.btRotateRight_Click);
			m_ControlList.Add(oButton);
			m_ButtonList.Add(oButton);

			// EchoReflector
			m_EchoReflector = new ChartImage(-26, 16, "Echo_Reflector.png", enumChartElementAlignment.TopRight);
			// The echo images stay hidden until ChartRadarParameter_Changed enables them.
			m_EchoReflector.Visible = false;
			m_EchoReflector.SubElements.Add(new ChartText(-32, 0, 32, 14, "Refl.", Color.Black, oFont, enumChartElementAlignment.CenterLeft));
			m_ControlList.Add(m_EchoReflector);

			// EchoScale
			m_EchoScale = new ChartImage(-26, 40, "Echo_Scale.png", enumChartElementAlignment.TopRight);
			m_EchoScale.Visible = false;
			m_EchoScale.SubElements.Add(new ChartText(-32, 0, 32, 14, "High", Color.Black, oFont, enumChartElementAlignment.TopLeft));
			m_EchoScale.SubElements.Add(new ChartText(-32, -14, 32, 14, "Low", Color.Black, oFont, enumChartElementAlignment.BottomLeft));
			m_ControlList.Add(m_EchoScale);

			// Legend
			m_ControlList.Add(new ChartLegend(-70, -20, 50, oHoverColor, oFont, enumChartElementAlignment.BottomRight));

			// Cartesian position
			m_CartesianPosText = new ChartText(-200, -oFont.Height-35, 200, oFont.Height, "", Color.Black, oFont, enumChartElementAlignment.BottomRight, StringAlignment.Far, StringAlignment.Center);
			m_ControlList.Add(m_CartesianPosText);

			// Polar position
			m_PolarPosText = new ChartText(-200, -2*oFont.Height-35, 200, oFont.Height, "", Color.Black, oFont, enumChartElementAlignment.BottomRight, StringAlignment.Far, StringAlignment.Center);
			m_ControlList.Add(m_PolarPosText);

			// Border in the end, so it's painted upon everything
			m_ControlList.Add(new ChartBorder());

			UpdatePixelWidth();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unsubscribes before disposing the parameter object so that no late Changed call
			// reaches this control.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(m_ChartRadarParameter != null)
				{
					m_ChartRadarParameter.Changed -= new System.EventHandler(this.ChartRadarParameter_Changed);
					m_ChartRadarParameter.Dispose();
				}
				if(m_ControlList != null)
				{
					// Every button is disposed here through m_ControlList; m_ButtonList is only
					// cleared so that no button is disposed twice.
					foreach(ChartBaseElement o in m_ControlList)
					{
						o.Dispose();
					}
					m_ControlList.Clear();
				}
				if(m_ButtonList != null)
				{
					m_ButtonList.Clear();
				}
			}
			m_ControlList = null;
			m_ButtonList = null;
			m_ChartRadarParameter = null;
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDebug = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblDebug
			// 
			this.lblDebug.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblDebug.Location = new System.Drawing.Point(112, 0);
			this.lblDebug.Name = "lblDebug";
			this.lblDebug.Size = new System.Drawing.Size(376, 24);
			this.lblDebug.TabIndex = 0;
			this.lblDebug.Text = "label1";
			this.lblDebug.Visible = false;
			// 
			// ctrlPolarChart
			// 
			this.Controls.Add(this.lblDebug);
			this.Name = "ctrlPolarChart";
			this.Size = new System.Drawing.Size(496, 336);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event handling

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			this.Cursor = CursorList.GetCursor(enumCursor.Normal);
		}

		/// Initiate the redraw
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics oGraphics = e.Graphics;

			// Each element receives the full client rectangle and places itself within it.
			foreach(ChartBaseElement o in m_ControlList)
			{
				ChartBaseElement.Draw(this, oGraphics, 0, 0, Width, Height, o);
			}

			base.OnPaint(e);
		}

		/// <summary>
		/// Arrow and numpad keys are normally taken by the form for navigation. Returning true for
		/// any button shortcut makes them reach OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			bool bRes = base.IsInputKey (keyData);
			foreach(ChartButton o in m_ButtonList)
			{
				if(o.IsShortCutKey(keyData))
				{
					bRes = true;
					break;
				}
			}
			return bRes;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			Keys oK = e.KeyCode;
			// Shift on its own is skipped because it is the rotate modifier for dragging.
			// Otherwise the first button that handles the key stops the search.
			if (oK != Keys.ShiftKey)
			{
				foreach(ChartButton o in m_ButtonList)
				{
					if(o.OnKeyDown(e))
					{
						break;
					}
				}
			}
			base.OnKeyDown (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Every button sees the key release, not only the first one, so that no button stays
			// pressed.
			foreach(ChartButton o in m_ButtonList)
			{
				o.OnKeyUp(e);
			}
			base.OnKeyUp (e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int iDelta;
			int iCXMM;
			int iCYMM;
			base.OnMouseWheel (e);
			// Millimetre position under the cursor before zooming. Example: width 500, X 350, zoom
			// 0.05 and offset 0 give (250 - 350) / 0.05 = -2000.
			iCXMM = (int)((Width/2-e.X)/m_Zoom)+m_CenterOffsetXMM;
			iCYMM = (int)((Height/2-e.Y)/m_Zoom)+m_CenterOffsetYMM;
			iDelta = e.Delta;
			// Small deltas from fine-grained wheels count as one full notch in their direction, so
			// each wheel event zooms by at least one step.
			if(Math.Abs(iDelta) < SystemInformation.MouseWheelScrollDelta)
				if(iDelta>0)
					iDelta = SystemInformation.MouseWheelScrollDelta;
				else
					iDelta = -SystemInformation.MouseWheelScrollDelta;
			// Wheel forward has a positive delta, which becomes -1 here and shrinks the raster
			// width, so the view zooms in. Redraw is deferred until the offsets below are set.
			ToggleZoomWidth(-(iDelta)/SystemInformation.MouseWheelScrollDelta, false);
			// Solves for the offset that keeps the same millimetre point under the cursor.
			// Example: at raster 900 the zoom is about 0.0556, -100 px is about -1800 mm, and the
			// offset becomes about -200. The readout (350 - 250) / 0.0556 + 200 is then again
			// about 2000.
			iCXMM = -((int)((Width/2-e.X)/m_Zoom)-iCXMM);
			if(m_CenterOffsetXMM != iCXMM)
			{
				m_CenterOffsetXMM = iCXMM;
				OnCenterOffsetXMMChanged();			
			}
			iCYMM = -((int)((Height/2-e.Y)/m_Zoom)-iCYMM);
			if(m_CenterOffsetYMM != iCYMM)
			{
				m_CenterOffsetYMM = iCYMM;
				OnCenterOffsetYMMChanged();			
			}
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool bFirstRound = true;
			base.OnMouseDown (e);
			// Painted buttons get the press first; if one takes it, no drag starts.
			foreach(ChartButton o in m_ButtonList)
			{
				if(o.OnMouseDown(e))
				{
					Invalidate();
					bFirstRound = false;
					break;
				}
			}
			// A left press outside the buttons records where the pan drag starts.
			if(bFirstRound)
				if(e.Button == MouseButtons.Left)
				{
					m_MouseDownPosition = new Point(e.X, e.Y);
					m_MouseDownCenterPosition = new Point((int)(m_CenterOffsetXMM*m_Zoom), (int)(m_CenterOffsetYMM*m_Zoom));
				}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool bRedraw = false;
			base.OnMouseUp (e);
			// Ends any pan or rotation drag, whichever button was released.
			m_MouseDownPosition = Point.Empty;
			m_MouseDownRotationAngle = null;
			foreach(ChartButton o in m_ButtonList)
			{
				if(o.OnMouseUp(e))
				{
					bRedraw = true;
					break;
				}
			}
			if(bRedraw)
				Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (e.Button == MouseButtons.Left)
			{
				// Shift plus left drag rotates, around the chart origin in millimetres, instead of
				// panning.
				if ((Control.ModifierKeys & (Keys.Shift)) == (Keys.Shift))
				{
					int iX, iY, iAngleFromZero;
					iX = (int)((e.X - Width / 2) / m_Zoom - m_CenterOffsetXMM);
					iY = -(int)((e.Y - Height / 2) / m_Zoom - m_CenterOffsetYMM);
					iAngleFromZero = (int)ScreenUtils.CalculateRotationAngle(new Point(iX, iY));

					// The first sample only records an anchor angle. Later samples subtract the
					// change since the previous sample, so the rotation follows the cursor without
					// jumping.
					if (!m_MouseDownRotationAngle.HasValue)
					{
						m_MouseDownRotationAngle = iAngleFromZero;
					}
					else
					{
						m_RotationAngle = m_RotationAngle - iAngleFromZero + m_MouseDownRotationAngle.Value;
						m_MouseDownRotationAngle = iAngleFromZero;

						OnRotationAngleChanged();
					}

					// Update center positions
					m_MouseDownPosition = new Point(e.X, e.Y);
					// The pan anchor is reset on every rotate sample, so releasing Shift mid-drag
					// continues as a pan from the current point.
					m_MouseDownCenterPosition = new Point((int)(m_CenterOffsetXMM * m_Zoom), (int)(m_CenterOffsetYMM * m_Zoom));
				}
				else
				{
					// Leaving rotate mode drops the anchor, so pressing Shift again later starts a
					// fresh rotation.
					m_MouseDownRotationAngle = null;

					// Only if we know where we started to drag
					if(m_MouseDownPosition != Point.Empty)
					{
						// Exceptions from the arithmetic or from event subscribers are swallowed
						// and the drag goes on.
						try
						{
							int iComputed = 0;

							// New offset equals start offset plus mouse travel divided by zoom.
							// Example: dragging 100 px right at zoom 0.05 adds 2000 mm.
							iComputed = (int)((m_MouseDownCenterPosition.X - m_MouseDownPosition.X + e.X)/m_Zoom);
							if(m_CenterOffsetXMM != iComputed)
							{
								m_CenterOffsetXMM = iComputed;
								OnCenterOffsetXMMChanged();
							}
							iComputed = (int)((m_MouseDownCenterPosition.Y - m_MouseDownPosition.Y + e.Y)/m_Zoom);
							if(m_CenterOffsetYMM != iComputed)
							{
								m_CenterOffsetYMM = iComputed;
								OnCenterOffsetYMMChanged();
							}
						}
						catch
						{
							// nothing to do here
						}
					}
				}
			}

			// Runs on every move, with or without a button held, so the position texts track the
			// cursor.
			UpdateMousePosition(new Point(e.X, e.Y));
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			// Taking focus on hover lets shortcut keys reach the control without a click first.
			this.Focus();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			UpdateMousePosition(null);
			Invalidate();
		}

		/// <summary>
		/// Converts a pixel to chart millimetres: x = (px - W/2) / zoom - offsetX, and y is negated
		/// so that up is positive. Null clears both readouts.
		/// </summary>
		private void UpdateMousePosition(Point? pt)
		{
			m_MousePosition = pt;

			if (pt.HasValue)
			{
				int iRadius;
				int iX;
				int iY;
				int iAngleFromZero;
				iX = (int)((pt.Value.X - Width / 2) / m_Zoom - m_CenterOffsetXMM);
				iY = -(int)((pt.Value.Y - Height / 2) / m_Zoom - m_CenterOffsetYMM);
				iAngleFromZero = 0;

				// A standard rotation by m_RotationAngle degrees. Example: at 90° the point (100,
				// 0) becomes (0, 100).
				if (m_RotateCoordinateSystem)
				{
					float fAngle = (float)Math.PI * m_RotationAngle / 180f;
					float fSin = (float)Math.Sin(fAngle);
					float fCos = (float)Math.Cos(fAngle);
					float fXTemp = fCos * iX - fSin * iY;
					float fYTemp = fSin * iX + fCos * iY;
					iX = (int)fXTemp;
					iY = (int)fYTemp;
				}

				iAngleFromZero = (int)ScreenUtils.CalculateRotationAngle(new Point(iX, iY));
				if (m_CartesianPosText != null)
					m_CartesianPosText.Text = iX.ToString() + "mm, " + iY.ToString() + "mm";
				// The polar readout is updated only while the polar grid is shown; the radius is
				// the Euclidean distance from the origin.
				if ((m_GridLines != null) && (m_GridLines.PolarGrid) && (m_PolarPosText != null))
				{
					iRadius = (int)Math.Sqrt(Math.Pow(iX, 2) + Math.Pow(iY, 2));
					m_PolarPosText.Text = iRadius.ToString() + "mm, " + iAngleFromZero.ToString() + "°";
				}
			}
			else
			{
				if (m_CartesianPosText != null)
					m_CartesianPosText.Text = "";
				if (m_PolarPosText != null)
					m_PolarPosText.Text = "";
			}			
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Called by each On…Changed method before its event fires, so subscribers read
		/// CenterOffset and CenterOffsetMM values that match the new state.
		/// </summary>
		private void UpdateAreaVars()
		{
			m_CenterOffsetMM = new Point(m_CenterOffsetXMM, m_CenterOffsetYMM);
			m_CenterOffset = new Point((int)(m_Zoom*m_CenterOffsetXMM), (int)(m_Zoom*m_CenterOffsetYMM));
			UpdateMousePosition(m_MousePosition);
		}

		/// <summary>
		/// Steps the raster width one band per unit of increment. Negative values shrink it, which
		/// zooms in, and positive values grow it. Results are clamped to the min and max widths.
		/// </summary>
		private void ToggleZoomWidth(int increment, bool redraw)
		{
			int iStep = 0;
			for(int i=0; i<Math.Abs(increment); i++)
			{
				if(increment <0)
				{
					// Shrinking uses bands with inclusive upper bounds. Example: 1000 drops by 100
					// to 900, and 1200 drops by 200 to 1000.
					if(m_RasterWidthMM <= 10)
						iStep = 1;
					else if(m_RasterWidthMM <= 100)
						iStep = 10;
					else if(m_RasterWidthMM <= 200)
						iStep = 20;
					else if(m_RasterWidthMM <= 1000)
						iStep = 100;
					else if(m_RasterWidthMM <= 2000)
						iStep = 200;
					else if(m_RasterWidthMM <= 10000)
						iStep = 1000;
					else if(m_RasterWidthMM <= 20000)
						iStep = 2000;
					else
						iStep = 10000;
				}
				else
				{
					if(m_RasterWidthMM >= 20000)
						iStep = 10000;
					else if(m_RasterWidthMM >= 10000)
						iStep = 2000;
					else if(m_RasterWidthMM >= 2000)
						iStep = 1000;
					else if(m_RasterWidthMM >= 1000)
						iStep = 200;
					else if(m_RasterWidthMM >= 200)
						iStep = 100;
					else if(m_RasterWidthMM >= 100)
						iStep = 20;
					else if(m_RasterWidthMM >= 20)
						iStep = 10;
					else if(m_RasterWidthMM >= 10)
						iStep = 2;
					else
						iStep = 1;
				}

				// Growing uses bands with inclusive lower bounds. Example: 900 grows by 100 to
				// 1000, and 1000 grows by 200 to 1200, so repeated steps land back on the same
				// values.
				if(increment > 0)
				{
					m_RasterWidthMM += iStep;
					if(m_RasterWidthMM > m_MaxRasterWidthMM)
						m_RasterWidthMM = m_MaxRasterWidthMM;
				}
				else
				{
					m_RasterWidthMM -= iStep;
					if(m_RasterWidthMM < m_MinRasterWidthMM)
						m_RasterWidthMM = m_MinRasterWidthMM;
				}
			}
			UpdatePixelWidth();
			if(redraw)
				Invalidate();
			// Raised even when clamping left the width unchanged.
			OnZoomChanged();
		}

		/// <summary>
		/// Adds the value to the pan without clamping and raises the event, which also refreshes
		/// the cached values.
		/// </summary>
		private void IncrementCenterOffsetX(int value)
		{
			m_CenterOffsetXMM += value;
			Invalidate();
			OnCenterOffsetXMMChanged();
		}

		private void IncrementCenterOffsetY(int value)
		{
			m_CenterOffsetYMM += value;
			Invalidate();
			OnCenterOffsetYMMChanged();
		}

		/// <summary>
		/// Recomputes zoom and pan step from the raster width and pushes both into the radar
		/// parameters. Example: 1000 mm gives zoom 0.05 and a step of 200 mm. At 3 mm, the step 3 /
		/// 5 = 0 is raised to 1.
		/// </summary>
		private void UpdatePixelWidth()
		{
			// Zoon einstellen
			m_Zoom = (float)m_RasterWidth / (float)m_RasterWidthMM;
			m_ChartRadarParameter.UpdateZoomValues(m_RasterWidthMM, m_Zoom);
			m_MoveOffset = m_RasterWidthMM / 5;
			if(m_MoveOffset == 0)
				m_MoveOffset = 1;
		}

		#endregion
		
		#region Properties

		public ChartRadarParameter ChartRadarParameter
		{
			get
			{
				return m_ChartRadarParameter;
			}
		}

		[DefaultValue(0)]
		public int InitialRotationAngle
		{
			get
			{
				return m_InitialRotationAngle;
			}
			set
			{
				// Setting the initial angle also makes it the current angle, raising the event
				// only if the angle differs.
				m_InitialRotationAngle = value;
				if(m_InitialRotationAngle != m_RotationAngle)
				{
					m_RotationAngle = value;
					OnRotationAngleChanged();
				}
				Invalidate();
			}
		}
		
		[DefaultValue(false)]
		public bool CartesianCoordinates
		{
			get
			{
				bool bRes = false;
				if(m_GridLines != null)
					bRes = m_GridLines.CartesianGrid;
				return bRes;
			}
			set
			{
				if(m_GridLines != null)
					if(m_GridLines.CartesianGrid != value)
					{
						m_GridLines.CartesianGrid = value;
						Invalidate();
					}
			}
		}

		[DefaultValue(true)]
		public bool PolarCoordinates
		{
			get
			{
				bool bRes = false;
				if(m_GridLines != null)
					return m_GridLines.PolarGrid;
				return bRes;
			}
			set
			{
				if(m_GridLines != null)
					if(m_GridLines.PolarGrid != value)
					{
						m_GridLines.PolarGrid = value;
						Invalidate();
					}
			}
		}

		/// <summary>
		/// The setter raises the event before repainting, so subscribers and UpdateAreaVars see the
		/// new value first.
		/// </summary>
		[DefaultValue(0)]
		public int CenterOffsetXMM
		{
			get
			{
				return m_CenterOffsetXMM;
			}
			set
			{
				if(m_CenterOffsetXMM != value)
				{
					m_CenterOffsetXMM = value;
					OnCenterOffsetXMMChanged();
					Invalidate();
				}
			}
		}

		[DefaultValue(0)]
		public int CenterOffsetYMM
		{
			get
			{
				return m_CenterOffsetYMM;
			}
			set
			{
				if(m_CenterOffsetYMM != value)
				{
					m_CenterOffsetYMM = value;
					OnCenterOffsetYMMChanged();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Clamps into the min and max range; with the defaults, 60000 becomes 50000. Then zoom and
		/// pan step are recomputed.
		/// </summary>
		[DefaultValue(1000)]
		public int RasterWidthMM
		{
			get
			{
				return m_RasterWidthMM;
			}
			set
			{
				if(m_RasterWidthMM != value)
				{
					m_RasterWidthMM = value;
					if(m_RasterWidthMM > m_MaxRasterWidthMM)
						m_RasterWidthMM = m_MaxRasterWidthMM;
					else if(m_RasterWidthMM < m_MinRasterWidthMM)
						m_RasterWidthMM = m_MinRasterWidthMM;
					UpdatePixelWidth();
					Invalidate();
				}
			}
		}

		[DefaultValue(0)]
		public int RotationAngle
		{
			get
			{
				return m_RotationAngle;
			}
			set
			{
				if(m_RotationAngle != value)
				{
					m_RotationAngle = value;
					// Normalises into 0..360, with 360 kept as is; for example -15 becomes 345.
					// The setter raises no event, so callers that need one call
					// OnRotationAngleChanged themselves.
					while(m_RotationAngle > 360)
						m_RotationAngle -= 360;
					while(m_RotationAngle < 0)
						m_RotationAngle += 360;
					Invalidate();
				}
			}
		}

		public bool RotateCoordinateSystem
		{
			get
			{
				return m_RotateCoordinateSystem;
			}
			set
			{
				if (m_RotateCoordinateSystem != value)
				{
					m_RotateCoordinateSystem = value;
					Invalidate();
				}
			}
		}

		float IModelDisplayArea.Zoom
		{
			get
			{
				return m_Zoom;
			}
		}

		/// <summary>
		/// These bounds are read only when zooming or when RasterWidthMM is set; changing them does
		/// not re-clamp the current width.
		/// </summary>
		public int MinZoomWidthMM
		{
			get
			{
				return m_MinRasterWidthMM;
			}
			set
			{
				m_MinRasterWidthMM = value;
			}
		}

		public int MaxZommWidthMM
		{
			get
			{
				return m_MaxRasterWidthMM;
			}
			set
			{
				m_MaxRasterWidthMM = value;
			}
		}

		/// <summary>
		/// Not applied to m_Zoom until the next UpdatePixelWidth call.
		/// </summary>
		public int RasterWidth 
		{
			get
			{
				return m_RasterWidth;
			}
			set 
			{
				m_RasterWidth = value;
			}
		}

		/// <summary>
		/// Also applies the value as the current raster width at once, without the min and max
		/// clamp.
		/// </summary>
		public int DefaultRasterWidthMM
		{
			get
			{
				return m_DefaultRasterWidthMM;
			}
			set
			{
				m_DefaultRasterWidthMM = value;
				m_RasterWidthMM = m_DefaultRasterWidthMM;
				UpdatePixelWidth();
			}
		}

		Point IModelDisplayArea.CenterOffsetMM
		{
			get
			{
				return m_CenterOffsetMM;
			}
		}

		public Point CenterOffset
		{
			get
			{
				return m_CenterOffset;
			}
		}

		Size IModelDisplayArea.AreaSize
		{
			get
			{
				return Size;
			}
		}

		public int RasterWidthUnit
		{
			get
			{
				return m_RasterWidthMM;
			}
		}

		#endregion

		/// <summary>
		/// Resets chart to default values
		/// </summary>
		public void ResetToDefaults()
		{
			// Reset
			if (m_CenterOffsetXMM != 0)
			{
				// Each event fires only for a value that actually changes; the repaint at the end
				// always happens.
				m_CenterOffsetXMM = 0;
				OnCenterOffsetXMMChanged();
			}
			if (m_CenterOffsetYMM != 0)
			{
				m_CenterOffsetYMM = 0;
				OnCenterOffsetYMMChanged();
			}
			if (m_RotationAngle != m_InitialRotationAngle)
			{
				m_RotationAngle = m_InitialRotationAngle;
				OnRotationAngleChanged();
			}

			// Default zoom
			if (m_RasterWidthMM != m_DefaultRasterWidthMM)
			{
				m_RasterWidthMM = m_DefaultRasterWidthMM;
				UpdatePixelWidth();
				OnZoomChanged();
			}

			Invalidate();
		}

		/// <summary>
		/// Same pattern in all four On…Changed methods: refresh the cached values and cursor text,
		/// then raise the event.
		/// </summary>
		protected virtual void OnCenterOffsetXMMChanged()
		{
			UpdateAreaVars();
			if (CenterOffsetXMMChanged != null)
				CenterOffsetXMMChanged(this, new EventArgs());			

		}
		protected virtual void OnCenterOffsetYMMChanged()
		{
			UpdateAreaVars();
			if (CenterOffsetYMMChanged != null)
				CenterOffsetYMMChanged(this, new EventArgs());			
		}

		/// <summary>
		/// Trigger zoom changed event
		/// </summary>
		protected virtual void OnZoomChanged()
		{
			UpdateAreaVars();
			if (ZoomChanged != null)
				ZoomChanged(this, new EventArgs());			
		}
		
		protected virtual void OnRotationAngleChanged()
		{
			UpdateAreaVars();
			if (RotationAngleChanged != null)
				RotationAngleChanged(this, new EventArgs());
		}
		
		/// <summary>
		/// A long click moves twice the normal step; for example 400 mm instead of 200 at raster
		/// 1000.
		/// </summary>
		private void btRight_Click(object source, ChartButtonEventArgs e)
		{
			int iOffset;
			if(e.LongClickEvent)
				iOffset = m_MoveOffset*2;
			else
				iOffset = m_MoveOffset;
			IncrementCenterOffsetX(iOffset);
		}
		
		private void btLeft_Click(object source, ChartButtonEventArgs e)
		{
			int iOffset;
			if(e.LongClickEvent)
				iOffset = m_MoveOffset*2;
			else
				iOffset = m_MoveOffset;
			IncrementCenterOffsetX(-iOffset);
		}
		
		private void btUp_Click(object source, ChartButtonEventArgs e)
		{
			int iOffset;
			if(e.LongClickEvent)
				iOffset = m_MoveOffset*2;
			else
				iOffset = m_MoveOffset;
			// Up lowers the Y offset and down raises it, matching the screen-down sign of the
			// offset.
			IncrementCenterOffsetY(-iOffset);
		}
		
		private void btDown_Click(object source, ChartButtonEventArgs e)
		{
			int iOffset;
			if(e.LongClickEvent)
				iOffset = m_MoveOffset*2;
			else
				iOffset = m_MoveOffset;
			IncrementCenterOffsetY(iOffset);
		}
		
		private void btCenter_Click(object source, ChartButtonEventArgs e)
		{
			ResetToDefaults();
		}
		
		private void btZoomUp_Click(object source, ChartButtonEventArgs e)
		{
			// Zoom in shrinks the raster width by one band, the same as one wheel notch forward.
			ToggleZoomWidth(-1, true);
		}
		
		private void btZoomDown_Click(object source, ChartButtonEventArgs e)
		{
			ToggleZoomWidth(1, true);
		}
		private void btRotateLeft_Click(object source, ChartButtonEventArgs e)
		{
			// Integer division snaps to multiples of 15 after the step. Examples: 37 gives (22 /
			// 15) * 15 = 15, 7 gives 0, and 0 gives -15, which the setter turns into 345. Rotate
			// right from 37 gives 45.
			RotationAngle = ((RotationAngle - 15) / 15) * 15;
			OnRotationAngleChanged();
		}

		private void btRotateRight_Click(object source, ChartButtonEventArgs e)
		{
			RotationAngle = ((RotationAngle + 15) / 15) * 15;
			OnRotationAngleChanged();
		}

		private void ChartRadarParameter_Changed(object sender, EventArgs e)
		{
			// The reflector image needs both the flag and a positive amplitude; the scale image
			// needs only its flag.
			m_EchoReflector.Visible = m_ChartRadarParameter.ShowEchoReflector && (m_ChartRadarParameter.EchoReflectorAmplitude > 0);
			m_EchoScale.Visible = m_ChartRadarParameter.ShowEchoScale;
			enumPointDrawMode oDrawMode = m_ChartRadarParameter.PointDrawMode;
			// Points and lines are mutually exclusive: OnlyPoints shows the points, and any other
			// mode shows the lines.
			if(oDrawMode == enumPointDrawMode.OnlyPoints)
			{
				m_RadarPoints.Visible = true;
				m_RadarLines.Visible = false;
			}
			else
			{
				m_RadarPoints.Visible = false;
				m_RadarLines.Visible = true;
			}
			Invalidate();
		}
	}
}
