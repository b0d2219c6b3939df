/*
 * Draws a zoomable, pannable and rotatable radar chart as a WinForms user control and reports its
 * view to a model through IModelDisplayArea. The constructor builds every visual element into
 * m_ControlList, which OnPaint draws in insertion order. The on-screen navigation buttons also go
 * into m_ButtonList, which the mouse and keyboard handlers ask first. View state is held in the
 * millimetre center offsets, the rotation angle and m_RasterWidthMM, from which UpdatePixelWidth
 * derives the pixels-per-millimetre factor m_Zoom. Each On...Changed method refreshes the cached
 * centers before raising its event, and changes of the shared ChartRadarParameter flow back
 * through ChartRadarParameter_Changed, which sets element visibility and LED colors.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELBERO.PF.VDM2000.General;
using SELBERO.GraphicEditor.Interfaces;
using SELBERO.GraphicEditor.DrawTools;
using SELBERO.GraphicEditor.Utils;

namespace SELBERO.PF.VDM2000.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    /// <summary>
    /// Summary description for ctrlPolarChart.
    /// </summary>
    public partial class ctrlPolarChart : System.Windows.Forms.UserControl, IModelDisplayArea
    {
		private const int CLEDOFFSET = 16;
		/// <summary>
		/// Shared with the detection fields, radar lines and radar points built in the constructor;
		/// UpdatePixelWidth pushes each new raster width and zoom into it, so it must exist before
		/// the first UpdatePixelWidth call.
		/// </summary>
		private General.ChartRadarParameter m_ChartRadarParameter = null;
		//Item
		private General.ChartBaseElement m_EchoReflector = null;
		/// <summary>
		/// Echo reflector and echo scale images start hidden and are shown only by
		/// ChartRadarParameter_Changed.
		/// </summary>
		private General.ChartBaseElement m_EchoScale = null;
		/// <summary>
		/// Exactly one of m_RadarPoints and m_RadarLines is visible after a parameter change,
		/// chosen by the point draw mode.
		/// </summary>
		private General.ChartBaseElement m_RadarPoints = null;
		private General.ChartBaseElement m_RadarLines = null;
		/// <summary>
		/// Status texts for the cursor position; UpdateMousePosition fills them and clears them
		/// when the mouse leaves.
		/// </summary>
		private General.ChartText m_CartesianPosText = null;
		private General.ChartText m_PolarPosText = null;
		/// <summary>
		/// Holds the Cartesian and polar grid switches read by the CartesianCoordinates and
		/// PolarCoordinates properties and by UpdateMousePosition.
		/// </summary>
		private General.ChartGridLines m_GridLines = null;
		private General.ChartText m_IQ = null;
		private General.ChartText m_Field = null;
		//Variables
		private Int32 m_CenterOffsetXMM = 0;
		/// <summary>
		/// Center offsets are in millimetres; a positive X offset moves content right on screen,
		/// because UpdateMousePosition subtracts it from the screen-derived X.
		/// </summary>
		private Int32 m_CenterOffsetYMM = 0;
		/// <summary>
		/// Current view rotation in degrees, changed by the rotate buttons, Shift-drag and
		/// ResetToDefaults.
		/// </summary>
		private Int32 m_RotationAngle = 0;
		/// <summary>
		/// Angle restored by ResetToDefaults and applied at once by the InitialRotationAngle
		/// setter.
		/// </summary>
		private Int32 m_InitialRotationAngle = 0;
		/// <summary>
		/// Millimetres spanned by one raster cell of m_RasterWidth pixels; with the defaults 1000
		/// mm map to 50 pixels.
		/// </summary>
		private Int32 m_RasterWidthMM = 1000;
		/// <summary>
		/// Pixels per millimetre, always recomputed by UpdatePixelWidth as m_RasterWidth /
		/// m_RasterWidthMM; the initial 1.0 is replaced in the constructor.
		/// </summary>
		private float m_Zoom = 1.0f;
		/// <summary>
		/// Screen size of one raster cell in pixels.
		/// </summary>
		private Int32 m_RasterWidth = 50;
		private Boolean m_RotateCoordinateSystem = false;
		/// <summary>
		/// Lower and upper bounds for m_RasterWidthMM used by ToggleZoomWidth and the RasterWidthMM
		/// setter.
		/// </summary>
		private Int32 m_MinRasterWidthMM = 1;
		private Int32 m_MaxRasterWidthMM = 50000;
		/// <summary>
		/// Width restored by ResetToDefaults.
		/// </summary>
		private Int32 m_DefaultRasterWidthMM = 1000;
		/// <summary>
		/// Cached copy of the two millimetre offsets as a Point, rebuilt by UpdateAreaVars.
		/// </summary>
		private Point m_CenterOffsetMM = new Point(0, 0);
		/// <summary>
		/// Cached center offset in pixels (millimetres times m_Zoom), rebuilt by UpdateAreaVars.
		/// </summary>
		private Point m_CenterOffset = new Point(0, 0);
		/// <summary>
		/// Pan step in millimetres for the arrow buttons, a fifth of the raster width and at least
		/// 1.
		/// </summary>
		private Int32 m_MoveOffset = 100;
		/// <summary>
		/// Buttons are stored in both lists: m_ControlList for drawing and disposal, m_ButtonList
		/// for routing keys and mouse clicks.
		/// </summary>
		private ArrayList m_ButtonList = null;
		private ArrayList m_ControlList = null;
		/// <summary>
		/// Angle of the previous Shift-drag sample; null means no rotation drag is in progress.
		/// </summary>
		private Nullable<Int32> m_MouseDownRotationAngle = null;
        /// <summary>
        /// Point.Empty means no pan drag is active; OnMouseDown sets it and OnMouseUp clears it.
        /// </summary>
        private Point m_MouseDownPosition = Point.Empty;
        /// <summary>
        /// Center offset in pixels at the start of a drag, used to turn mouse movement into a new
        /// millimetre offset.
        /// </summary>
        private Point m_MouseDownCenterPosition = Point.Empty;
		/// <summary>
		/// These channel arrays are indexed 0 to 3 and filled in the constructor;
		/// ChartRadarParameter_Changed loops over exactly these four entries.
		/// </summary>
		private ChartLED[] m_IQLed = new ChartLED[4];
		private ChartImage[] m_IQInput = new ChartImage[4];
		private ChartImage[] m_IQOutput = new ChartImage[4];
		private ChartLED[] m_FieldLed = new ChartLED[4];
		private ChartDetectionField[] m_DetectField = new ChartDetectionField[4];
		/// <summary>
		/// Last cursor position in client pixels, or null when the cursor is outside, so
		/// UpdateAreaVars can refresh the position texts after a view change.
		/// </summary>
		private Nullable<Point> m_MousePosition = null;

		//Events
		public event EventHandler ZoomChanged;
		/// <summary>
		/// Each of these events is raised after UpdateAreaVars has refreshed the cached centers.
		/// </summary>
		public event EventHandler CenterOffsetXMMChanged;
		public event EventHandler CenterOffsetYMMChanged;
		public event EventHandler RotationAngleChanged;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ctrlPolarChart()
		{
			// One 8-point font is reused for every chart text, LED and the legend.
			Font calculationFont = new Font(this.Font.FontFamily, 8f);
			// The same green is used for the grid and the legend so they match.
			Color gridColor = Color.FromArgb(0, 153, 102);
			
			// Designer setup adds the hidden debug label before any chart element is created.
			InitializeComponent();

			// Custom painting with double buffering and full redraw on resize, so the whole chart
			// is repainted from m_ControlList without flicker.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			
			// The lists must exist before any element is added below.
			this.m_ButtonList = new ArrayList();
			this.m_ControlList = new ArrayList();
			
			//Create radar parameter
			this.m_ChartRadarParameter = new ChartRadarParameter();
			// Parameter changes drive visibility and LED colors through
			// ChartRadarParameter_Changed; the handler is removed again in Dispose.
			this.m_ChartRadarParameter.Changed += new EventHandler(this.ChartRadarParameter_Changed);
			
			// Must run after the radar parameter is created, because it passes the zoom to it.
			UpdatePixelWidth();
			// At this point the position texts are still null; UpdateMousePosition checks for
			// that, so this call only caches the centers.
			UpdateAreaVars();
			
			// Added first, so the grid is painted beneath every other element.
			this.m_GridLines = new General.ChartGridLines(Color.FromArgb(128, 128, 128), Color.LightPink, gridColor);
			this.m_ControlList.Add(this.m_GridLines);
			
			// different fields
			this.m_DetectField[0] = new General.ChartDetectionField(0, this.m_ChartRadarParameter, calculationFont);
			// One detection field per channel, each bound to the shared radar parameter by its
			// index 0 to 3.
			this.m_ControlList.Add(this.m_DetectField[0]);
			this.m_DetectField[1] = new General.ChartDetectionField(1, this.m_ChartRadarParameter, calculationFont);
			this.m_ControlList.Add(this.m_DetectField[1]);
			this.m_DetectField[2] = new General.ChartDetectionField(2, this.m_ChartRadarParameter, calculationFont);
			this.m_ControlList.Add(this.m_DetectField[2]);
			this.m_DetectField[3] = new General.ChartDetectionField(3, this.m_ChartRadarParameter, calculationFont);
			this.m_ControlList.Add(this.m_DetectField[3]);
			
			// Lines and points both come before the status groups in the list, so the status
			// groups are painted over them.
			this.m_RadarLines = new General.ChartRadarLines(this.m_ChartRadarParameter);
			this.m_ControlList.Add(this.m_RadarLines);
			
			// for radar points
			this.m_RadarPoints = new General.ChartRadarPoints(this.m_ChartRadarParameter);
			this.m_ControlList.Add(this.m_RadarPoints);
			
			// coder state group
			Font vars = calculationFont;
			// The I/Q group is a text element that owns its four LEDs and the whole Field group as
			// sub-elements; only m_IQ itself goes into m_ControlList.
			this.m_IQ = new General.ChartText(20, -25, 25, 30, "I/Q", Color.Black, 
				vars, 
				enumChartElementAlignment.BottomLeft);
			this.m_ControlList.Add(this.m_IQ);
			
			//different channels
			this.m_IQLed[0] = new General.ChartLED(0, -5, 24, 24, "1", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			// LEDs are 24 pixels wide and placed 28 pixels apart (0, 28, 56, 84), leaving a 4
			// pixel gap.
			this.m_IQ.SubElements.Add(this.m_IQLed[0]);
			// Each LED carries an input and an output arrow image, both hidden;
			// ChartRadarParameter_Changed shows at most one of them per channel.
			this.m_IQInput[0] = new General.ChartImage(-9, -16, "Arrow_S_Input.png", enumChartElementAlignment.TopCenter);
			this.m_IQInput[0].Visible = false;
			this.m_IQLed[0].SubElements.Add(this.m_IQInput[0]);
			this.m_IQOutput[0] = new General.ChartImage(-9, -16, "Arrow_S_Output.png", enumChartElementAlignment.TopCenter);
			this.m_IQOutput[0].Visible = false;
			this.m_IQLed[0].SubElements.Add(this.m_IQOutput[0]);
			
			this.m_IQLed[1] = new General.ChartLED(28 + 0, -5, 24, 24, "2", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_IQ.SubElements.Add(this.m_IQLed[1]);
			this.m_IQInput[1] = new General.ChartImage(-9, -16, "Arrow_S_Input.png", enumChartElementAlignment.TopCenter);
			this.m_IQInput[1].Visible = false;
			this.m_IQLed[1].SubElements.Add(this.m_IQInput[1]);
			this.m_IQOutput[1] = new General.ChartImage(-9, -16, "Arrow_S_Output.png", enumChartElementAlignment.TopCenter);
			this.m_IQOutput[1].Visible = false;
			this.m_IQLed[1].SubElements.Add(this.m_IQOutput[1]);
			
			this.m_IQLed[2] = new General.ChartLED(56 + 0, -5, 24, 24, "3", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_IQ.SubElements.Add(this.m_IQLed[2]);
			this.m_IQInput[2] = new General.ChartImage(-9, -16, "Arrow_S_Input.png", enumChartElementAlignment.TopCenter);
			this.m_IQInput[2].Visible = false;
			this.m_IQLed[2].SubElements.Add(this.m_IQInput[2]);
			this.m_IQOutput[2] = new General.ChartImage(-9, -16, "Arrow_S_Output.png", enumChartElementAlignment.TopCenter);
			this.m_IQOutput[2].Visible = false;
			this.m_IQLed[2].SubElements.Add(this.m_IQOutput[2]);
			
			this.m_IQLed[3] = new General.ChartLED(56 + 28 + 0, -5, 24, 24, "4", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_IQ.SubElements.Add(this.m_IQLed[3]);
			this.m_IQInput[3] = new General.ChartImage(-9, -16, "Arrow_S_Input.png", enumChartElementAlignment.TopCenter);
			this.m_IQInput[3].Visible = false;
			this.m_IQLed[3].SubElements.Add(this.m_IQInput[3]);
			this.m_IQOutput[3] = new General.ChartImage(-9, -16, "Arrow_S_Output.png", enumChartElementAlignment.TopCenter);
			this.m_IQOutput[3].Visible = false;
			this.m_IQLed[3].SubElements.Add(this.m_IQOutput[3]);
			
			
			// field state group
			this.m_Field = new General.ChartText(120, 0, 35, 30, "Field", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			// The Field group is attached to m_IQ rather than to m_ControlList, but keeps its own
			// Visible flag set from ShowFields.
			this.m_IQ.SubElements.Add(this.m_Field);
			
			//different state lights
			this.m_FieldLed[0] = new General.ChartLED(0, -5, 24, 24, "1", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			// Field LEDs use the same 28 pixel spacing as the I/Q LEDs so the two rows line up.
			this.m_Field.SubElements.Add(this.m_FieldLed[0]);
			this.m_FieldLed[1] = new General.ChartLED(0 + 28, -5, 24, 24, "2", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_Field.SubElements.Add(this.m_FieldLed[1]);
			this.m_FieldLed[2] = new General.ChartLED(56 + 0, -5, 24, 24, "3", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_Field.SubElements.Add(this.m_FieldLed[2]);
			this.m_FieldLed[3] = new General.ChartLED(56 + 28 + 0, -5, 24, 24, "4", Color.Black, 
				vars, 
				enumChartElementAlignment.TopRight);
			this.m_Field.SubElements.Add(this.m_FieldLed[3]);
			
			//Create buttons
			General.ChartButton btn = null;
			
			// Each button takes a position, a normal and a pressed image, and one or more shortcut
			// keys that IsInputKey and OnKeyDown check.
			btn = new General.ChartButton(48, 8, "ButtonUp.png", "ButtonUpClicked.png", Keys.Up);
			btn.Click += new General.ChartButtonClickHandler(this.btUp_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			btn = new General.ChartButton(48, 72, "ButtonDown.png", "ButtonDownClicked.png", Keys.Down);
			btn.Click += new General.ChartButtonClickHandler(this.btDown_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			btn = new General.ChartButton(80, 40, "ButtonRight.png", "ButtonRightClicked.png", Keys.Right);
			btn.Click += new General.ChartButtonClickHandler(this.btRight_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			btn = new General.ChartButton(16, 40, "ButtonLeft.png", "ButtonLeftClicked.png", Keys.Left);
			btn.Click += new General.ChartButtonClickHandler(this.btLeft_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			// The center button, also reachable with Home, calls ResetToDefaults.
			btn = new General.ChartButton(48, 40, "ButtonCenter.png", "ButtonCenterClicked.png", Keys.Home);
			btn.Click += new General.ChartButtonClickHandler(this.btCenter_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			// Zoom in answers both the numeric keypad plus and the main keyboard plus key; zoom
			// out answers both minus keys.
			btn = new General.ChartButton(48, 112, "ButtonZoomUp.png", "ButtonZoomUpClicked.png", Keys.Add, Keys.Oemplus);
			btn.Click += new General.ChartButtonClickHandler(this.btZoomUp_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			btn = new General.ChartButton(48, 160, "ButtonZoomDown.png", "ButtonZoomDownClicked.png", Keys.Subtract, Keys.OemMinus);
			btn.Click += new General.ChartButtonClickHandler(this.btZoomDown_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			//-- Rotation
			btn = new General.ChartButton(48, 256, "ButtonRotateLeft.png", "ButtonRotateLeftClicked.png", Keys.Divide, Keys.OemQuestion);
			btn.Click += new General.ChartButtonClickHandler(this.btRotateLeft_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			btn = new General.ChartButton(48, 208, "ButtonRotateRight.png", "ButtonRotateRightClicked.png", Keys.Multiply);
			btn.Click += new General.ChartButtonClickHandler(this.btRotateRight_Click);
			this.m_ControlList.Add(btn);
			this.m_ButtonList.Add(btn);
			
			//-- Echo reflector image/text
			this.m_EchoReflector = new General.ChartImage(
				-26,
				16,
				"Echo_Reflector.png", 
				enumChartElementAlignment.TopRight);
			this.m_EchoReflector.Visible = false;
			// The label text is a sub-element of the image, so it is hidden and shown together
			// with it.
			this.m_EchoReflector.SubElements.Add(new ChartText(
				-32,
				0,
				32,
				14,
				"Refl.", 
				Color.Black, 
				vars, 
				enumChartElementAlignment.CenterLeft));
			this.m_ControlList.Add(this.m_EchoReflector);
			//-- Echo bar image/text
			this.m_EchoScale = new General.ChartImage(
				-26,
				40,
				"Echo_Scale.png", 
				enumChartElementAlignment.TopRight);
			this.m_EchoScale.Visible = false;
			// Two labels mark the top and bottom of the echo scale image.
			this.m_EchoScale.SubElements.Add(new ChartText(
				-32,
				0,
				32,
				14, 
				"High", 
				Color.Black, 
				vars, 
				enumChartElementAlignment.TopLeft));
			this.m_EchoScale.SubElements.Add(new ChartText(
				-32,
				-14,
				32,
				14,
				"Low", 
				Color.Black, 
				vars, 
				enumChartElementAlignment.BottomLeft));
			this.m_ControlList.Add(this.m_EchoScale);
			
			//Add legend
			ChartLegend legend = new ChartLegend(
				-70,
				-20,
				50,
				gridColor, 
				vars,
				enumChartElementAlignment.BottomRight);
			this.m_ControlList.Add(legend);
			
			// Cartesian position line sits 35 pixels plus one text height above the bottom right
			// corner; the polar line below is one text height higher still.
			this.m_CartesianPosText = new General.ChartText(
				-200,
				-vars.Height - 35,
				200, 
				vars.Height, 
				"", 
				Color.Black, 
				vars, 
				enumChartElementAlignment.BottomRight, 
				StringAlignment.Far, 
				StringAlignment.Center
				);
			this.m_ControlList.Add(this.m_CartesianPosText);
			
			this.m_PolarPosText = new General.ChartText(
				-200,
				-2 * vars.Height - 35,
				200, 
				vars.Height, 
				"", 
				Color.Black, 
				vars, 
				enumChartElementAlignment.BottomRight, 
				StringAlignment.Far, 
				StringAlignment.Center
				);
			this.m_ControlList.Add(this.m_PolarPosText);
			
			ChartBorder border = new ChartBorder();
			// Added last, so the border is painted over everything else.
			this.m_ControlList.Add(border);
			
			// Runs again once every element exists: m_Zoom and the move step are recomputed from
			// unchanged values and the radar parameter receives the zoom once more.
			UpdatePixelWidth();
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only when called from Dispose(); the references are cleared on
			// both paths.
			if (disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
				
                if (m_ChartRadarParameter != null)
                {
                	// Unsubscribe before disposing, so the disposed parameter keeps no reference
                	// to this control.
                	m_ChartRadarParameter.Changed -= new System.EventHandler(this.ChartRadarParameter_Changed);
                    m_ChartRadarParameter.Dispose();
                }
                if (m_ControlList != null)
                {
                    // Every button is also in m_ControlList and is disposed here, so m_ButtonList
                    // below is only cleared and not disposed a second time.
                    foreach (General.ChartBaseElement element in m_ControlList)
                    {
                        element.Dispose();
                    }
                    m_ControlList.Clear();
                }
                if (m_ButtonList != null)
                {
                    m_ButtonList.Clear();
                }
			}

			this.m_ControlList = null;
			this.m_ButtonList = null;
			this.m_ChartRadarParameter =null;
			
			base.Dispose( disposing );
		}
		#endregion
		#region Control events

		/// <summary>
		/// Load: Setup ui
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Cursor comes from the shared cursor table rather than the designer.
			this.Cursor = CursorList.GetCursor(enumCursor.DefaultCursor);
		}

		/// <summary>
		/// Draw control
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            System.Drawing.Graphics g = e.Graphics;
			// Elements are drawn in list order, each given this control and the full client
			// rectangle, so later entries cover earlier ones.
			foreach (General.ChartBaseElement element in this.m_ControlList)
			{
                // hosting window gives us the needed information
                ChartBaseElement.Draw(this, g, 0, 0, this.Width, this.Height, element);
			}
			base.OnPaint(e);
		}

		protected override Boolean IsInputKey(Keys keyData)
		{
			// Returning true for a shortcut key makes WinForms deliver keys such as the arrows to
			// OnKeyDown instead of using them for focus navigation.
			Boolean res = base.IsInputKey(keyData);
			
			//Check buttons
			foreach (General.ChartButton button in this.m_ButtonList)
			{
				if (button.IsShortCutKey(keyData))
				{
					res = true;
					break;
				}
			}
			
			return res;
		}
			
		/// <summary>
		/// Key down
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			Keys keyValue = e.KeyCode;
			
			// A bare Shift press is not passed to the buttons; Shift only acts as the modifier
			// that switches mouse drag from panning to rotating.
			if (keyValue != Keys.ShiftKey)
            {
				//check buttons
				foreach (General.ChartButton button in this.m_ButtonList)
				{
					// The first button that accepts the key stops the search, so one key press
					// triggers at most one button.
					if (button.OnKeyDown(e))
					{
						break;
					}
				}
			}
			
			base.OnKeyDown(e);
		}
		
		/// <summary>
		/// Key up
		/// </summary>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			//check buttons
			foreach (General.ChartButton button in this.m_ButtonList)
			{
				// Unlike key down, every button receives key up, so any pressed button can release
				// itself.
				button.OnKeyUp(e);
			}
			
			base.OnKeyUp(e);
		}
		
		/// <summary>
		/// Mouse wheel
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			
			// Millimetre position of the cursor relative to the view, taken before the zoom
			// changes; it equals the world X under the cursor with its sign flipped
			// (UpdateMousePosition computes world X as (e.X - Width/2) / zoom - offset).
			Int32 zoomCenterX = (Int32)((this.Width / 2 - e.X) / this.m_Zoom) + this.m_CenterOffsetXMM;
			Int32 zoomCenterY = (Int32)((this.Height / 2 - e.Y) / this.m_Zoom) + this.m_CenterOffsetYMM;
			Int32 delta = e.Delta;
			// Wheel deltas smaller than one notch, as high-resolution wheels send, are rounded up
			// to one full notch so every wheel event zooms at least one step.
			if (Math.Abs(delta) < SystemInformation.MouseWheelScrollDelta)
			{
				if (delta > 0)
				{
					delta = SystemInformation.MouseWheelScrollDelta;
				}
				else
				{
					delta = -SystemInformation.MouseWheelScrollDelta;
				}
			}
			// Forward rotation gives a positive delta and thus a negative increment, which shrinks
			// the raster width and zooms in; integer division turns 240 into two steps and 180
			// into one.
			ToggleZoomWidth(-(delta / SystemInformation.MouseWheelScrollDelta), false);
			
            // Recomputes the offset with the new zoom so the millimetre point under the cursor
            // stays under it. Example: width 496, e.X 348, zoom 0.05, offset 0 gives zoomCenterX
            // -2000; one step sets the raster to 900 mm, zoom about 0.0556, and the new offset
            // becomes -(-1800 + 2000) = -200, so world X is still 1800 + 200 = 2000.
            zoomCenterX = -((Int32)((this.Width / 2 - e.X) / this.m_Zoom) - zoomCenterX);
            if (this.m_CenterOffsetXMM != zoomCenterX)
            {
                this.m_CenterOffsetXMM = zoomCenterX;
                this.OnCenterOffsetXMMChanged();
            }

            zoomCenterY = -((Int32)((this.Height / 2 - e.Y) / this.m_Zoom) - zoomCenterY);
            if (this.m_CenterOffsetYMM != zoomCenterY)
            {
                this.m_CenterOffsetYMM = zoomCenterY;
                this.OnCenterOffsetYMMChanged();
            }
			
			
			
			this.Invalidate();
		}

		/// <summary>
		/// Mouse button down
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
            // Stays true only when no chart button took the press; only then does a left press
            // start a pan drag.
            bool buttonPressed = true;
			base.OnMouseDown(e);
			
			//Check controls
			foreach (General.ChartButton btn in this.m_ButtonList)
			{
				// The first button that accepts the press ends the search and triggers a repaint
				// to show its pressed image.
				if (btn.OnMouseDown(e))
				{
					this.Invalidate();
                    buttonPressed = false;
					break;
				}
			}
			
			//Save position for moving
            if (buttonPressed && e.Button == MouseButtons.Left)
            {
                this.m_MouseDownPosition = new Point(e.X, e.Y);
                // Stored in pixels so OnMouseMove can add the raw mouse movement before converting
                // back to millimetres.
                this.m_MouseDownCenterPosition = new Point((int)(this.m_CenterOffsetXMM * this.m_Zoom), (int)(this.m_CenterOffsetYMM * this.m_Zoom));
            }
		}

		/// <summary>
		/// Mouse button up
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			Boolean invalidate = false;
			
			base.OnMouseUp(e);

			// Clearing both drag markers ends any pan or rotation drag.
			this.m_MouseDownPosition = Point.Empty;
			this.m_MouseDownRotationAngle = null;
			
			//Check controls
			foreach (General.ChartButton btn in this.m_ButtonList)
			{
				// The first button that reacts to the release ends the search; only then is a
				// repaint needed.
				if (btn.OnMouseUp(e))
				{
					invalidate = true;
					break;
				}
			}
			
			if (invalidate)
			{
				this.Invalidate();
			}
		}

		/// <summary>
		/// Mouse move
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			
			if (e.Button == MouseButtons.Left)
			{
				//Rotate with shift, otherwise move
				if ((ModifierKeys & Keys.Shift) == Keys.Shift)
				{
					// Cursor position in chart millimetres, with Y negated so up is positive, as
					// in UpdateMousePosition but without applying the coordinate rotation.
					int x = (int)((e.X - this.Width / 2) / this.m_Zoom - this.m_CenterOffsetXMM);
					int y = -(int)((e.Y - this.Height / 2) / this.m_Zoom - this.m_CenterOffsetYMM);
					int newRotationAngle = (int)SELBERO.GraphicEditor.Utils.ScreenUtils.CalculateRotationAngle(new Point(x, y));
					
					// The first Shift-drag move only records the start angle. Later moves rotate
					// by the difference. The start angle is cleared on mouse up and when the
					// mouse is dragged without Shift.
					if (m_MouseDownRotationAngle == null)
					{
						m_MouseDownRotationAngle = newRotationAngle;
					}
					else
					{
						// Rotates by the negative change of the cursor angle since the last
						// sample: moving from 30 to 40 degrees lowers m_RotationAngle by 10. The
						// value is not wrapped into 0 to 360 here.
						m_RotationAngle = m_RotationAngle - newRotationAngle + m_MouseDownRotationAngle.Value;
						m_MouseDownRotationAngle = newRotationAngle;
						OnRotationAngleChanged();
					}
                	// Drag anchors are moved to the current point, so releasing Shift mid-drag
                	// continues as a pan from here without a jump.
                	this.m_MouseDownPosition = new Point(e.X, e.Y);
                	this.m_MouseDownCenterPosition = new Point((int)(this.m_CenterOffsetXMM * this.m_Zoom), (int)(this.m_CenterOffsetYMM * this.m_Zoom));
				}
				else
				{
					this.m_MouseDownRotationAngle = null;
					// A pan only happens after a left press outside the buttons set the anchor; a
					// press that hit a button leaves it empty.
					if (this.m_MouseDownPosition != Point.Empty)
					{
						// Any exception raised while updating the offsets or by the change
						// handlers is discarded, so it does not leave the mouse event.
						try
						{
							Int32 zoomCenter = 0;
							// calculate new offset from mouse positions and screen offset for center area
							zoomCenter = (Int32)((this.m_MouseDownCenterPosition.X - this.m_MouseDownPosition.X + e.X) / this.m_Zoom);
                            if (this.m_CenterOffsetXMM != zoomCenter)
                            {
                            	this.m_CenterOffsetXMM = zoomCenter;
                                this.OnCenterOffsetXMMChanged();
                            }
							
							zoomCenter = (Int32)((this.m_MouseDownCenterPosition.Y - this.m_MouseDownPosition.Y + e.Y) / this.m_Zoom);
                            if (this.m_CenterOffsetYMM != zoomCenter)
                            {
 								this.m_CenterOffsetYMM = zoomCenter;
                                this.OnCenterOffsetYMMChanged();
                            }
						}
						catch
						{
						}
					}
				}
			}
			
			// Position texts are refreshed on every move, dragging or not.
			this.UpdateMousePosition(new Point(e.X, e.Y));
			this.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			
			// Taking focus on hover lets the keyboard shortcuts work without a click, since key
			// events only reach the focused control.
			this.Focus();
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			
			// Passing null clears both position texts.
			this.UpdateMousePosition(null);
			this.Invalidate();
		}
		
		/// <summary>
		/// Converts a client pixel position into chart millimetres and writes the Cartesian and
		/// polar status texts; a null position blanks them. It is also called after each view
		/// change through UpdateAreaVars.
		/// </summary>
		private void UpdateMousePosition(Nullable<Point> pt)
		{
			this.m_MousePosition = pt;
			
			if (pt != null)
			{
				Int32 distance = 0;
				Int32 x, y, fixlAngle;
				// Screen-to-chart mapping: subtract the client center, divide by pixels per mm,
				// remove the center offset; Y is negated so it grows upward.
				x = (int)((pt.Value.X - this.Width / 2) / this.m_Zoom - this.m_CenterOffsetXMM);
				y = -(int)((pt.Value.Y - this.Height / 2) / this.m_Zoom - this.m_CenterOffsetYMM);
				fixlAngle = 0;
				// With coordinate rotation on, the point is rotated by m_RotationAngle degrees.
				// Example: angle 90 turns (100, 0) into about (0, 100); the int casts truncate
				// toward zero.
				if (m_RotateCoordinateSystem)
				{
					//Rotate coordinates
					float orientation   = (float)Math.PI * this.m_RotationAngle / 180f;
					float sin =           (float)Math.Sin(orientation);
					float cos =           (float)Math.Cos(orientation);
					float xr =            cos * x - sin * y;
					float yr =            sin * x + cos * y;
					x = (int)xr;
					y = (int)yr;
				}
				
				//Calculate polar grid
				fixlAngle = (int)SELBERO.GraphicEditor.Utils.ScreenUtils.CalculateRotationAngle(new Point(x, y));
				
				if (this.m_CartesianPosText != null)
				{
					this.m_CartesianPosText.Text = x.ToString() + "mm, " + y.ToString() + "mm";
				}
				// Polar text is written only while the polar grid is shown; otherwise it keeps its
				// previous value until the mouse leaves.
				if (this.m_GridLines != null && this.m_GridLines.PolarGrid && this.m_PolarPosText != null)
				{
					// Euclidean distance from the origin truncated to whole millimetres, e.g.
					// (300, 400) gives 500.
					distance = (Int32)Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
					this.m_PolarPosText.Text = distance.ToString() + "mm, " + fixlAngle.ToString() + "°";
				}
			}
			else
			{
				if (this.m_CartesianPosText != null)
				{
					this.m_CartesianPosText.Text = "";
				}
				if (this.m_PolarPosText != null)
				{
					this.m_PolarPosText.Text = "";
				}
			}
		}

        #endregion

		#region Variables
		
		/// <summary>
		/// Updates frequently used values
		/// </summary>
		private void UpdateAreaVars()
		{
            // Both caches must be rebuilt after any change of offset or zoom, which is why every
            // On...Changed method calls this first.
            m_CenterOffsetMM = new Point(m_CenterOffsetXMM, m_CenterOffsetYMM);
            m_CenterOffset = new Point((int)(m_Zoom * m_CenterOffsetXMM), (int)(m_Zoom * m_CenterOffsetYMM));
            UpdateMousePosition(m_MousePosition);
		}

        /// <summary>
        /// Toogles zoom raster units
        /// </summary>
        private void ToggleZoomWidth(Int32 increment, bool redraw)
        {
        	// Changes m_RasterWidthMM by increment steps: negative zooms in, positive zooms out.
        	// Each step's size depends on the current width, and the result is clamped to the min
        	// and max bounds.
        	Int32 value = 0;
        	
        	for (Int32 i = 0; i < Math.Abs(increment); i++)
        	{
	            // determines higher / lower step width
	            if (increment < 0)
	            {
	            	// Step tables with inclusive bounds let a step down and a step up cancel out:
	            	// 1000 goes down by 100 to 900, and 900 goes up by 100 to 1000; 1000 goes up
	            	// by 200 to 1200, and 1200 goes down by 200 to 1000.
	            	if (this.m_RasterWidthMM <= 10) { value = 1; }
	            	else if (this.m_RasterWidthMM <= 100) { value = 10; }
	            	else if (this.m_RasterWidthMM <= 200) { value = 20; }
	            	else if (this.m_RasterWidthMM <= 1000) { value = 100; }
	            	else if (this.m_RasterWidthMM <= 2000) { value = 200; }
	            	else if (this.m_RasterWidthMM <= 10000) { value = 1000; }
	            	else if (this.m_RasterWidthMM <= 20000) { value = 2000; }
	            	else { value = 10000; }
	            }
	            else
	            {
	            	if (this.m_RasterWidthMM >= 20000) { value = 10000; }
	            	else if (this.m_RasterWidthMM >= 10000) { value = 2000; }
	            	else if (this.m_RasterWidthMM >= 2000) { value = 1000; }
	            	else if (this.m_RasterWidthMM >= 1000) { value = 200; }
	            	else if (this.m_RasterWidthMM >= 200) { value = 100; }
	            	else if (this.m_RasterWidthMM >= 100) { value = 20; }
	            	else if (this.m_RasterWidthMM >= 20) { value = 10; }
	            	else if (this.m_RasterWidthMM >= 10) { value = 2; }
	            	else { value = 1; }
	            }
	            // increases / decreases zoom value
	            if (increment > 0)
	            {
	                this.m_RasterWidthMM += value;
	                if (this.m_RasterWidthMM > m_MaxRasterWidthMM)
	                {
	                    this.m_RasterWidthMM = m_MaxRasterWidthMM;
	                }
	            }
	            else
	            {
	                this.m_RasterWidthMM -= value;
	                if (this.m_RasterWidthMM < m_MinRasterWidthMM)
	                {
	                    // Clamping keeps the width at or above the minimum, which with the default
	                    // of 1 keeps the division in UpdatePixelWidth away from zero.
	                    this.m_RasterWidthMM = m_MinRasterWidthMM;
	                }
	            }
        	}
            
            // updates pixel distance values
            UpdatePixelWidth();
            
            // redraws view
            if (redraw)
            {
                this.Invalidate();
            }

            // ZoomChanged is raised even when the width did not change, e.g. with increment 0 or
            // when already at a bound.
            OnZoomChanged();
        }

        /// <summary>
        /// Updates screen center
        /// </summary>
        private void IncrementCenterOffsetX(int value)
        {
             // Shared by the arrow buttons; it raises the change event, which refreshes the cached
             // centers.
             m_CenterOffsetXMM += value;
             this.Invalidate();
             OnCenterOffsetXMMChanged();
        }

        /// <summary>
        /// Updates screen center
        /// </summary>
        private void IncrementCenterOffsetY(int value)
        {
            m_CenterOffsetYMM += value;
            this.Invalidate();
            OnCenterOffsetYMMChanged();
        }
        
        /// <summary>
        /// Updates pixel distance
        /// </summary>
        private void UpdatePixelWidth()
        {
            // Pixels per millimetre: the default 50 pixels for 1000 mm gives 0.05.
            m_Zoom = (float)m_RasterWidth / (float)m_RasterWidthMM;
            this.m_ChartRadarParameter.UpdateZoomValues(this.m_RasterWidthMM, this.m_Zoom);
            
            // Pan step is a fifth of the raster width, e.g. 200 mm at 1000 mm; widths below 5 mm
            // would give 0, so the step is raised to 1.
            this.m_MoveOffset = (m_RasterWidthMM / 5);
            
            if (m_MoveOffset == 0)
            {
                m_MoveOffset = 1;
            }
        }
		#endregion
		#region Properties

		/// <summary>
		/// Radar parameter
		/// </summary>
		public General.ChartRadarParameter ChartRadarParameter
		{
			get
            {
            	return this.m_ChartRadarParameter;
            }
		}
		
		[
		DefaultValue(0)
		]
		/// <summary>
		/// Initial rotation angle in degree
		/// </summary>
		public Int32 InitialRotationAngle
		{
			get
			{
				return this.m_InitialRotationAngle;
			}
			set
			{
				this.m_InitialRotationAngle = value;
				
				// Setting the initial angle also applies it as the current angle, raising
				// RotationAngleChanged only when the two differ.
				if (m_InitialRotationAngle != m_RotationAngle)
				{
					m_RotationAngle = value;
					this.OnRotationAngleChanged();
				}
				this.Invalidate();
			}
		}
		
		[
		DefaultValue(false)
		]
		/// <summary>
		/// Show cartesian coordinates?
		/// </summary>
		public Boolean CartesianCoordinates
		{
			get
            {
            	Boolean res = false;
            	// Without grid lines the getter reports false and the setter does nothing.
            	if (this.m_GridLines != null)
            	{
            		res = this.m_GridLines.CartesianGrid;
            	}
            	return res;
            }
			set
			{
				if (this.m_GridLines != null && this.m_GridLines.CartesianGrid != value)
				{
					this.m_GridLines.CartesianGrid = value;
					this.Invalidate();
				}
			}
		}
		[
		DefaultValue(true)
		]
		/// <summary>
		/// Show polar coordinates?
		/// </summary>
		public Boolean PolarCoordinates
		{
			get
            {
            	if (this.m_GridLines != null)
            	{
            		return this.m_GridLines.PolarGrid;
            	}
            	return false;
            }
			set
			{
				// Repaints only when the flag really changes.
				if (this.m_GridLines != null && this.m_GridLines.PolarGrid != value)
				{
					this.m_GridLines.PolarGrid = value;
					this.Invalidate();
				}
			}
		}
		
		[
		DefaultValue(0)
		]
        /// <summary>
        /// Center x
        /// </summary>
        public Int32 CenterOffsetXMM
        {
            get
            {
                return m_CenterOffsetXMM;
            }
            set
            {
                // Changing an offset raises its event, which refreshes the caches, and then
                // repaints.
                if (m_CenterOffsetXMM != value)
                {
                	m_CenterOffsetXMM = value;
                	this.OnCenterOffsetXMMChanged();
	                this.Invalidate();
                }
            }
        }
		[
		DefaultValue(0)
		]
        /// <summary>
        /// Center y
        /// </summary>
        public Int32 CenterOffsetYMM
        {
            get
            {
                return m_CenterOffsetYMM;
            }
            set
            {
                if (m_CenterOffsetYMM != value)
                {
                	m_CenterOffsetYMM = value;
                	this.OnCenterOffsetYMMChanged();
	                this.Invalidate();
                }
            }
        }
		
		[
		DefaultValue(1000)
		]
        /// <summary>
        /// Width of area in mm
        /// </summary>
        public Int32 RasterWidthMM
        {
            get
            {
                return m_RasterWidthMM;
            }
            set
            {
                // Out-of-range values are clamped to the zoom bounds before the zoom is
                // recomputed; ZoomChanged is raised only by ToggleZoomWidth and ResetToDefaults.
                if (m_RasterWidthMM != value)
                {
                	m_RasterWidthMM = value;
                	if (m_RasterWidthMM > m_MaxRasterWidthMM)
	                {
	                	m_RasterWidthMM = m_MaxRasterWidthMM;
	                }
	                else if (m_RasterWidthMM < m_MinRasterWidthMM)
	                {
	                	m_RasterWidthMM = m_MinRasterWidthMM;
	                }
	                UpdatePixelWidth();
 	               	this.Invalidate();
                }
            }
        }
        
		[
		DefaultValue(0)
		]
        /// <summary>
        /// Rotation angle in degree
        /// </summary>
        public Int32 RotationAngle
        {
            get
            {
                return m_RotationAngle;
            }
            set
            {
                if (m_RotationAngle != value)
                {
                	m_RotationAngle = value;
                	// Normalizes into 0 to 360 inclusive: -15 becomes 345 and 375 becomes 15,
                	// while 360 stays 360. The setter raises no event; the rotate buttons raise it
                	// themselves.
                	while (m_RotationAngle > 360)
                	{
                		m_RotationAngle -= 360;
                	}
                	while (m_RotationAngle < 0)
                	{
                		m_RotationAngle += 360;
                	}
	                this.Invalidate();
                }
            }
        }
        
		/// <summary>
		/// Rotates coordinate system
		/// </summary>
		public Boolean RotateCoordinateSystem
		{
			get
			{
				return m_RotateCoordinateSystem;
			}
			set
			{
				// Only affects how UpdateMousePosition reports the cursor position, and the
				// repaint.
				if (m_RotateCoordinateSystem != value)
				{
					m_RotateCoordinateSystem = value;
					this.Invalidate();
				}
			}
		}
        
        public Int32 MinZoomWidthMM
        {
        	get
        	{
        		return m_MinRasterWidthMM ;
        	}
        	// Setting a bound does not re-clamp the current raster width; the bounds apply on the
        	// next zoom change.
        	set
        	{
        		m_MinRasterWidthMM  = value;
        	}
        }
        public Int32 MaxZommWidthMM
        {
        	get
        	{
        		return m_MaxRasterWidthMM ;
        	}
        	set
        	{
        		m_MaxRasterWidthMM  = value;
        	}
        }
        public Int32 RasterWidth
        {
        	get
        	{
        		return this.m_RasterWidth;
        	}
        	set
        	{
        		// Does not recompute m_Zoom; the new pixel width takes effect on the next
        		// UpdatePixelWidth call.
        		this.m_RasterWidth = value;
        	}
        }
        public Int32 DefaultRasterWidthMM
        {
        	get
        	{
        		return this.m_DefaultRasterWidthMM;
        	}
        	set
        	{
        		// Also makes the default the current width without clamping it to the bounds, and
        		// recomputes the zoom without raising ZoomChanged.
        		this.m_DefaultRasterWidthMM = value;
        		this.m_RasterWidthMM = this.m_DefaultRasterWidthMM;
        		UpdatePixelWidth();
        	}
        }
        
        /// <summary>
        /// Restores the offsets, rotation and raster width; each event fires only for a value that
        /// actually changed, and one repaint follows.
        /// </summary>
        public void ResetToDefaults()
        {
			if (m_CenterOffsetXMM != 0)
            {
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
            if (m_RasterWidthMM != m_DefaultRasterWidthMM)
            {
            	m_RasterWidthMM = m_DefaultRasterWidthMM;
            	UpdatePixelWidth();
            	OnZoomChanged();
            }
            this.Invalidate();
        }
        #endregion
        #region Events

		/// <summary>
		/// Event: Center offset x changed
		/// </summary>
		protected virtual void OnCenterOffsetXMMChanged()
		{
			// Caches are rebuilt before listeners run, so handlers reading CenterOffset see the
			// new value.
			UpdateAreaVars();
			if (CenterOffsetXMMChanged != null)
			{
				CenterOffsetXMMChanged(this, new EventArgs());				
			}
		}

		/// <summary>
		/// Event: Center offset y changed
		/// </summary>
		protected virtual void OnCenterOffsetYMMChanged()
		{
			UpdateAreaVars();
			if (CenterOffsetYMMChanged != null)
			{
				CenterOffsetYMMChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Event: Zoom changed
		/// </summary>
		protected virtual void OnZoomChanged()
		{
			UpdateAreaVars();
			if (ZoomChanged != null)
			{
				ZoomChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Event: Rotation angle changed
		/// </summary>
		protected virtual void OnRotationAngleChanged()
		{
			UpdateAreaVars();
			if (this.RotationAngleChanged != null)
			{
				RotationAngleChanged(this, new EventArgs());
			}
		}

		#endregion
		#region Button handling
		
		/// <summary>
		/// Right button
		/// </summary>
		private void btRight_Click(object source, General.ChartButtonEventArgs e)
        {
        	Int32 zoomCenter;
        	// A long click moves twice the normal step, e.g. 400 mm instead of 200 mm at a 1000 mm
        	// raster.
        	if (e.LongClickEvent)
        	{
        		zoomCenter = m_MoveOffset * 2;
        	}
        	else
        	{
        		zoomCenter = m_MoveOffset;
        	}
            IncrementCenterOffsetX(zoomCenter);
        }

		/// <summary>
		/// Left button
		/// </summary>
		private void btLeft_Click(object source, General.ChartButtonEventArgs e)
        {
        	Int32 zoomCenter;
        	if (e.LongClickEvent)
        	{
        		zoomCenter = m_MoveOffset * 2;
        	}
        	else
        	{
        		zoomCenter = m_MoveOffset;
        	}
            // Left moves the X offset negatively and Right positively.
            IncrementCenterOffsetX(-zoomCenter);
        }

		/// <summary>
		/// Up button
		/// </summary>
		private void btUp_Click(object source, General.ChartButtonEventArgs e)
        {
        	Int32 zoomCenter;
        	if (e.LongClickEvent)
        	{
        		zoomCenter = m_MoveOffset * 2;
        	}
        	else
        	{
        		zoomCenter = m_MoveOffset;
        	}
            // Up moves the Y offset negatively and Down positively.
            IncrementCenterOffsetY(-zoomCenter);
        }

		/// <summary>
		/// Down button
		/// </summary>
		private void btDown_Click(object source, General.ChartButtonEventArgs e)
        {
        	Int32 zoomCenter;
        	if (e.LongClickEvent)
        	{
        		zoomCenter = m_MoveOffset * 2;
        	}
        	else
        	{
        		zoomCenter = m_MoveOffset;
        	}
            IncrementCenterOffsetY(zoomCenter);
        }
		
		/// <summary>
		/// Center button
		/// </summary>
		private void btCenter_Click(object source, General.ChartButtonEventArgs e)
        {
            ResetToDefaults();
        }

		/// <summary>
		/// zoom Up button
		/// </summary>
		private void btZoomUp_Click(object source, General.ChartButtonEventArgs e)
        {
            // Zoom in narrows the raster by one step; zoom out widens it.
            ToggleZoomWidth(-1, true);
        }

		/// <summary>
		/// zoom down button
		/// </summary>
		private void btZoomDown_Click(object source, General.ChartButtonEventArgs e)
        {
            ToggleZoomWidth(1, true);
        }
		/// <summary>
		/// rotate left button
		/// </summary>
		private void btRotateLeft_Click(object source, General.ChartButtonEventArgs e)
        {
            //Show next 15°
            RotationAngle = ((RotationAngle - 15) / 15) * 15;
            // Snaps to the multiple of 15 below, using integer division that truncates toward
            // zero: 37 becomes 15, and 0 becomes -15, which the setter turns into 345. The event
            // is raised even if the angle did not change.
            OnRotationAngleChanged();
        }
		/// <summary>
		/// rotate right button
		/// </summary>
		private void btRotateRight_Click(object source, General.ChartButtonEventArgs e)
        {
            //Show next 15°
            RotationAngle = ((RotationAngle + 15) / 15) * 15;
            // Snaps to the next multiple of 15: 37 becomes 45 and 350 becomes 360.
            OnRotationAngleChanged();
        }

		/// <summary>
		/// Radar bar parameters changed
		/// </summary>
		private void ChartRadarParameter_Changed(object sender, EventArgs e)
		{
			//Update items
			this.m_EchoReflector.Visible = this.m_ChartRadarParameter.ShowEchoReflector && this.m_ChartRadarParameter.EchoReflectorAmplitude > 0;
			// The reflector image also needs a positive amplitude; the scale only depends on its
			// flag.
			this.m_EchoScale.Visible = m_ChartRadarParameter.ShowEchoScale;
			
			enumPointDrawMode mode = this.m_ChartRadarParameter.PointDrawMode;
			// Only OnlyPoints shows the points; every other draw mode shows the lines.
			if (mode == enumPointDrawMode.OnlyPoints)
			{
				this.m_RadarPoints.Visible = true;
				this.m_RadarLines.Visible = false;
			}
			else
			{
				this.m_RadarPoints.Visible = false;
				this.m_RadarLines.Visible = true;
			}
			
			// coder state 
			this.m_IQ.Visible = this.m_ChartRadarParameter.ShowIQState;
			this.m_Field.Visible = this.m_ChartRadarParameter.ShowFields;
			// Both arrows are hidden first, so at most one is visible per channel: IO mode 1 shows
			// the input arrow, 2 the output arrow, and any other value neither.
			for (Int32 i = 0; i < 4; i++)
			{
				// change image for each channel
				this.m_IQInput[i].Visible = false;
				this.m_IQOutput[i].Visible = false;
				
				Int32 iomode = m_ChartRadarParameter.GetChannelIOMode(i);
				switch (iomode)
				{
					case 1:
						this.m_IQInput[i].Visible = true;
						break;
					case 2:
						this.m_IQOutput[i].Visible = true;
						break;
				}
				Int32 iqstate = m_ChartRadarParameter.GetIQState(i);
				switch (iqstate)
				{
					case 1:
						this.m_IQLed[i].ColorValue = 2;	//manipulated channel
						break;
					case -1:
						this.m_IQLed[i].ColorValue = 5; //on but not used
						break;
					default:
						this.m_IQLed[i].ColorValue = 0;	//off
						break;
				}

                Int32 fieldstate = m_ChartRadarParameter.GetFieldState(i);
                if (fieldstate == 1)
                {
                    this.m_FieldLed[i].ColorValue = 2;	//manipulated channel
                }
                else
                {
		            this.m_FieldLed[i].ColorValue = 0; 	// off
	            }
	            // The detection field always takes its LED's color, so the field in the chart and
	            // the Field LED agree.
	            this.m_DetectField[i].ColorValue = this.m_FieldLed[i].ColorValue;
			}

			//Redraw
			this.Invalidate();
		}
		#endregion

        #region IModelDisplayArea Members
        
        /// <summary>
        /// Gets the zoom
        /// </summary>
        float IModelDisplayArea.Zoom
        {
            // Pixels per millimetre as set by UpdatePixelWidth.
            get { return this.m_Zoom; }
        }

        /// <summary>
        /// Gets the center offset
        /// </summary>
        Point IModelDisplayArea.CenterOffsetMM
        {
            // Cached values from UpdateAreaVars, current as of the last change event.
            get { return this.m_CenterOffsetMM; }
        }
        /// <summary>
        /// Gets the center offset
        /// </summary>
        public Point CenterOffset
        {
            get { return m_CenterOffset; }
        }

        /// <summary>
        /// Return the size of the display area
        /// </summary>
        Size IModelDisplayArea.AreaSize
        {
            // The whole client control is the display area.
            get { return this.Size; }
        }
        
        public Int32 RasterWidthUnit
        {
            // Same value as RasterWidthMM, read-only.
            get { return m_RasterWidthMM; }
        }
        
        #endregion
    }
}

#pragma warning restore 1591
