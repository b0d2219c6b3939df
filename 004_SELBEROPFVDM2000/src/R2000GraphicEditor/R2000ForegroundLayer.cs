/*
 * Builds a fixed set of chart elements for the foreground: nine pan, center, zoom and rotate
 * buttons wired to caller-supplied click handlers and shortcut keys, two hidden legend images with
 * labels, a colour legend, two mouse-position text lines and a border. Draw paints every element
 * in m_ControlList over the whole client area. Mouse and key events go to the buttons in
 * m_ButtonList, in order, until one reports that it handled the event. The host updates the
 * position lines through SetMousePosition and shows or hides the legend images through
 * SetVisibility, and calls neither after Dispose, which sets both lists to null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.VDM2000.General;
using SELBERO.PF.VDM2000.Dtm;
using SELBERO.GraphicEditor;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Interfaces;

namespace SELBERO.PF.VDM2000.R2000GraphicEditor
{
    /// <summary> foreground </summary>
    public class R2000ForegroundLayer : BaseLayer, ISerialize
    {
        /// <summary> class id </summary>
        private const string CID = "R2000ForegroundLayer";

        /// <summary>
        /// Holds only the buttons, which also appear in m_ControlList; it is used for mouse and key
        /// routing and the shortcut check.
        /// </summary>
        private List<ChartButton> m_ButtonList = null;

        /// <summary>
        /// Every element to draw, in drawing order, so later entries are painted over earlier ones;
        /// Dispose disposes all of these elements.
        /// </summary>
        private List<ChartBaseElement> m_ControlList = null;

        /// <summary> echo reflector </summary>
        private ChartBaseElement m_EchoReflector = null;

        /// <summary> echo scale </summary>
        private ChartBaseElement m_EchoScale = null;

        /// <summary> positions in cartesian coordinates </summary>
        private ChartText m_CartesianPosText = null;

        /// <summary> positions in polar coordinates </summary>
        private ChartText m_PolarPosText = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public R2000ForegroundLayer(Font font,
                                    ChartButtonClickHandler btup, ChartButtonClickHandler btdown,
                                    ChartButtonClickHandler btleft, ChartButtonClickHandler btright,
                                    ChartButtonClickHandler btcenter,
                                    ChartButtonClickHandler btzoomup, ChartButtonClickHandler btzoomdown,
                                    ChartButtonClickHandler btrotateleft, ChartButtonClickHandler btrotateright)
            : base("R2000ForegroundLayer", "R2000ForegroundLayer")
        {
            ChartButton button = null;
            // Passed only to the ChartLegend created below.
            Color color1 = Color.FromArgb(0, 153, 102);

            m_ButtonList = new List<ChartButton>();
            m_ControlList = new List<ChartBaseElement>();

            #region buttons

            // The first five buttons form a cross around the center button at (48, 40): up and
            // down are 32 above and below it, right and left 32 to either side.
            button = new ChartButton(48, 8, "ButtonUp.png", "ButtonUpClicked.png", new Keys[] { Keys.Up });
            // A null handler leaves the button without a click subscriber, but it is still drawn
            // and still reacts to its keys.
            if (btup != null) button.Click += btup;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(48, 72, "ButtonDown.png", "ButtonDownClicked.png", new Keys[] { Keys.Down });
            if (btdown != null) button.Click += btdown;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(80, 40, "ButtonRight.png", "ButtonRightClicked.png", new Keys[] { Keys.Right });
            if (btright != null) button.Click += btright;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(16, 40, "ButtonLeft.png", "ButtonLeftClicked.png", new Keys[] { Keys.Left });
            if (btleft != null) button.Click += btleft;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(48, 40, "ButtonCenter.png", "ButtonCenterClicked.png", new Keys[] { Keys.Home });
            if (btcenter != null) button.Click += btcenter;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            // Zoom in reacts to both the numeric keypad plus and the main keyboard plus key; zoom
            // out does the same with minus.
            button = new ChartButton(48, 112, "ButtonZoomUp.png", "ButtonZoomUpClicked.png", new Keys[] { Keys.Add, Keys.Oemplus });
            if (btzoomup != null) button.Click += btzoomup;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(48, 160, "ButtonZoomDown.png", "ButtonZoomDownClicked.png", new Keys[] { Keys.Subtract, Keys.OemMinus });
            if (btzoomdown != null) button.Click += btzoomdown;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            // Rotate left sits at y 256, below rotate right at 208, although it is added first;
            // list order sets event priority, not position.
            button = new ChartButton(48, 256, "ButtonRotateLeft.png", "ButtonRotateLeftClicked.png", new Keys[] { Keys.Divide, Keys.OemQuestion });
            if (btrotateleft != null) button.Click += btrotateleft;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            button = new ChartButton(48, 208, "ButtonRotateRight.png", "ButtonRotateRightClicked.png", new Keys[] { Keys.Multiply });
            if (btrotateright != null) button.Click += btrotateright;
            m_ControlList.Add(button);
            m_ButtonList.Add(button);

            #endregion


            #region Legenden-Bild

            // Hidden until SetVisibility turns it on; its label is a sub-element placed 32 units
            // to its left.
            m_EchoReflector = new ChartImage(-26, 16, "Echo_Reflector.png", enumChartElementAlignment.TopRight);
            m_EchoReflector.Visible = false;
            m_EchoReflector.SubElements.Add(new ChartText(-32, 0, 32, 14, "Refl.", Color.Black, font, enumChartElementAlignment.CenterLeft));
            m_ControlList.Add(m_EchoReflector);

            m_EchoScale = new ChartImage(-26, 40, "Echo_Scale.png", enumChartElementAlignment.TopRight);
            m_EchoScale.Visible = false;
            // "High" is aligned TopLeft at y 0 and "Low" BottomLeft at y -14, so the two labels
            // mark opposite ends of the scale image.
            m_EchoScale.SubElements.Add(new ChartText(-32, 0, 32, 14, "High", Color.Black, font, enumChartElementAlignment.TopLeft));
            m_EchoScale.SubElements.Add(new ChartText(-32, -14, 32, 14, "Low", Color.Black, font, enumChartElementAlignment.BottomLeft));
            m_ControlList.Add(m_EchoScale);


            m_ControlList.Add(new ChartLegend(-70, -20, 50, color1, font, enumChartElementAlignment.BottomRight));

            #endregion

            #region Mouseposition

            // Both position lines are one font height tall and right-aligned; the polar line is
            // offset one more font height, so it sits directly above the cartesian line. For
            // example, with a font height of 13 the y offsets are -48 and -61. Both start empty
            // until SetMousePosition fills them.
            m_CartesianPosText = new ChartText(-200, -font.Height - 35, 200, font.Height, "",
                    Color.Black, font, enumChartElementAlignment.BottomRight, StringAlignment.Far, StringAlignment.Center);
            m_ControlList.Add(m_CartesianPosText);

            m_PolarPosText = new ChartText(-200, -2 * font.Height - 35, 200, font.Height, "",
                    Color.Black, font, enumChartElementAlignment.BottomRight, StringAlignment.Far, StringAlignment.Center);
            m_ControlList.Add(m_PolarPosText);


            #endregion

            // Added last, so it is drawn after and over every other element.
            m_ControlList.Add(new ChartBorder());
        }

        /// <summary>
        /// destructor
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            // Each button is also in m_ControlList, so it is disposed once there; m_ButtonList is
            // only cleared to avoid a second Dispose call on the same button.
            if (disposing)
            {
                if (m_ControlList != null)
                {
                    foreach (ChartBaseElement control in m_ControlList)
                    {
                        control.Dispose();
                    }
                    m_ControlList.Clear();
                }

                if (m_ButtonList != null) m_ButtonList.Clear();
            }

            // These references are dropped even when disposing is false.
            m_EchoReflector = null;
            m_EchoScale = null;

            m_ControlList = null;
            m_ButtonList = null;

            return true;
        }

        /// <summary>
        /// sets the mouse position in cartesian and polar coordinates
        /// </summary>
        public void SetMousePosition(PointF cartesianpos, Point polarpos)
        {
            // PointF.IsEmpty is true when both coordinates are 0, so a position at exactly (0, 0)
            // shows a blank line. Otherwise the values are rounded to whole millimetres: (1234.6,
            // -20.2) gives "1235mm, -20mm".
            if (m_CartesianPosText != null)
            {
                if (cartesianpos.IsEmpty) m_CartesianPosText.Text = "";
                else m_CartesianPosText.Text = cartesianpos.X.ToString("0") + "mm, " + cartesianpos.Y.ToString("0") + "mm";
            }

            if (m_PolarPosText != null)
            {
                // The polar point is shown as X in millimetres and Y in degrees: (1500, 45) gives
                // "1500mm, 45°". Point (0, 0) also clears the line.
                if (polarpos.IsEmpty) m_PolarPosText.Text = "";
                else m_PolarPosText.Text = polarpos.X.ToString() + "mm, " + polarpos.Y.ToString() + "\u00B0";
            }
        }

        /// <summary>
        /// sets the visibility of the legend
        /// </summary>
        public void SetVisibility(bool echoreflector, bool echoscale)
        {
            // Has no null check, so it is valid only before Dispose.
            m_EchoReflector.Visible = echoreflector;
            m_EchoScale.Visible = echoscale;
        }


        /// <summary>
        /// MouseDown Ereignis auswerten. Gibt true zurück, falls Ereignis behandelt wurde.
        /// </summary>
        public bool OnMouseDown(MouseEventArgs e)
        {
            bool solved = false;
            // The loop stops at the first button that claims the event, so at most one button
            // handles each mouse down and construction order decides priority.
            foreach (ChartButton button in m_ButtonList)
            {
                if (button.OnMouseDown(e))
                {
                    solved = true;
                    break;
                }
            }
            return solved;
        }

        /// <summary>
        /// MouseUp Ereignis auswerten. Gibt true zurück, falls Ereignis behandelt wurde.
        /// </summary>
        public bool OnMouseUp(MouseEventArgs e)
        {
            // The same first-match routing as OnMouseDown, applied to mouse up.
            bool solved = false;
            foreach (ChartButton button in m_ButtonList)
            {
                if (button.OnMouseUp(e))
                {
                    solved = true;
                    break;
                }
            }
            return solved;
        }

        /// <summary>
        /// KeyDown Ereignis auswerten. Gibt true zurück, falls Ereignis behandelt wurde.
        /// </summary>
        public bool OnKeyDown(KeyEventArgs e)
        {
            // Stops at the first button whose shortcut keys match, so a key is handled by at most
            // one button.
            bool solved = false;
            foreach (ChartButton button in m_ButtonList)
            {
                if (button.OnKeyDown(e))
                {
                    solved = true;
                    break;
                }
            }
            return solved;
        }

        /// <summary>
        /// KeyUp Ereignis auswerten. Giot true zurück, falls Ereignis behandelt wurde.
        /// </summary>
        public bool OnKeyUp(KeyEventArgs e)
        {
            // The same first-match routing as OnKeyDown, applied to key up.
            bool solved = false;
            foreach (ChartButton button in m_ButtonList)
            {
                if (button.OnKeyUp(e))
                {
                    solved = true;
                    break;
                }
            }
            return solved;
        }

        /// <summary>
        /// zeichnen
        /// </summary>
        protected override void Draw(GraphicEditor.GraphicEditor canvas, Graphics graphics, RectangleF unitrect)
        {
            foreach (ChartBaseElement control in m_ControlList)
            {
                // Each element is laid out against the full client width and height at origin (0,
                // 0), and unitrect is not used, so the foreground stays fixed on screen regardless
                // of the model's scale.
                ChartBaseElement.Draw(canvas.Model, graphics, 0, 0, canvas.ClientRectangle.Width, canvas.ClientRectangle.Height, control);
            }
        }

        /// <summary>
        /// checks whether a shortcut key is used
        /// </summary>
        public override bool IsInputKey(Keys keyData)
        {
            // Returns true as soon as any button lists the key as a shortcut, so every key in the
            // buttons' key arrays, including the arrow keys, counts as an input key.
            bool result = false;
            foreach (ChartButton button in m_ButtonList)
            {
                if (button.IsShortCutKey(keyData))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
