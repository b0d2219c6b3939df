using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SELBERO.GraphicEditor;
using SELBERO.GraphicEditor.Layers;
using SELBERO.GraphicEditor.Utils;
using Xunit;

namespace SELBERO.GraphicEditor.Tests
{
    /// <summary>
    /// The jobs the detection-field outline editor uses, driven through the editor's mouse and
    /// key handling as a user would. The editor is 600 x 600 pixels at the default zoom of
    /// 50 px per 1000 mm, so one pixel is 20 mm and the model origin sits at pixel (300, 300).
    /// </summary>
    public class GraphicEditorTests : IDisposable
    {
        /// <summary>
        /// Raises the protected input handlers of the control.
        /// </summary>
        private class UserEditor : SELBERO.GraphicEditor.GraphicEditor
        {
            public void Move(Point p, MouseButtons button = MouseButtons.None) { OnMouseMove(new MouseEventArgs(button, 0, p.X, p.Y, 0)); }
            public void Down(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
            public void Up(Point p) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
            public void Click(Point p) { Move(p); Down(p); Up(p); }
            public void Drag(Point from, Point to) { Move(from); Down(from); Move(to, MouseButtons.Left); Up(to); }
            public void Wheel(Point p, int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, delta)); }
        }

        private UserEditor m_Editor;
        private DataModel m_Model;
        private GridLayer m_Grid;
        private DrawingLayer m_Layer;

        public GraphicEditorTests()
        {
            m_Editor = new UserEditor();
            m_Editor.Size = new Size(600, 600);
            m_Grid = new GridLayer();
            m_Model = new DataModel(new BackgroundLayer(), null, m_Grid);
            m_Layer = new DrawingLayer(0, "F1", "F1", Color.Blue, 0);
            m_Model.AddLayer(m_Layer);
            m_Editor.InitializeModel(m_Model);
        }

        public void Dispose()
        {
            m_Editor.Dispose();
        }

        /// <summary>
        /// Screen pixel of a model point in mm.
        /// </summary>
        private Point At(double x, double y)
        {
            return Point.Round(m_Model.TransformToScreen(new PointF((float)x, (float)y)));
        }

        private Point AtPolar(double radius, double degree)
        {
            double a = degree * Math.PI / 180;
            return At(radius * Math.Cos(a), radius * Math.Sin(a));
        }

        private string Outline()
        {
            return m_Layer.Count == 0 ? "" : m_Layer.Objects[0].GetPersistentData();
        }

        [Fact]
        public void AddMode_DrawsCornerByCorner_RejectsCornerBreakingPolarMonotony_UndoRedo()
        {
            m_Editor.CommandAddSingleLayerObject("polygon");
            m_Editor.Click(At(4000, -1000));
            m_Editor.Click(At(0, 4000));
            m_Editor.Click(At(-4000, -1000));
            // This corner would make the outline turn back as seen from the device: refused.
            m_Editor.Click(At(3000, 3000));
            Assert.Equal("polygon|4000;-1000|0;4000|-4000;-1000", Outline());
            m_Editor.Click(At(0, -4000));
            m_Editor.CommandViewMode();

            Assert.Equal("polygon|4000;-1000|0;4000|-4000;-1000|0;-4000", Outline());
            Assert.Equal(2, m_Model.UndoBufferCount);
            Assert.True(m_Editor.Undo());
            Assert.Equal("polygon|4000;-1000|0;4000|-4000;-1000", Outline());
            Assert.True(m_Editor.Undo());
            Assert.Equal(0, m_Layer.Count);
            Assert.True(m_Editor.Redo());
            Assert.Equal("polygon|4000;-1000|0;4000|-4000;-1000", Outline());
        }

        [Fact]
        public void AddMode_StopsAt32Corners()
        {
            m_Editor.CommandAddSingleLayerObject("polygon");
            // Every intermediate outline runs once round the device: 0, 170, 190, 195 ... 335 degrees.
            m_Editor.Click(AtPolar(4000, 0));
            m_Editor.Click(AtPolar(4000, 170));
            for (int angle = 190; angle <= 335; angle += 5)
            {
                m_Editor.Click(AtPolar(4000, angle));
            }
            Assert.Equal(32, Outline().Split('|').Length - 1);
            Assert.False(m_Layer.Objects[0].IsEnhanceable);

            // A further click adds nothing and ends the drawing.
            m_Editor.Click(AtPolar(4000, 340));
            Assert.Equal(32, Outline().Split('|').Length - 1);
            Assert.Null(m_Editor.NewObject);
        }

        [Fact]
        public void GridSnap_PlacesCornersOnGridCrossings()
        {
            m_Grid.Spacing = new SizeF(500, 500);
            m_Editor.CommandAddSingleLayerObject("polygon");
            // Clicks 2 to 4 pixels (40 to 80 mm) away from the crossings.
            m_Editor.Click(At(4000, -1000) + new Size(3, -2));
            m_Editor.Click(At(0, 4000) + new Size(-2, 4));
            m_Editor.Click(At(-4000, -1000) + new Size(4, 3));
            m_Editor.CommandViewMode();
            Assert.Equal("polygon|4000;-1000|0;4000|-4000;-1000", Outline());
        }

        [Fact]
        public void View_ZoomPanRotate_ChangeModelToScreenMapping()
        {
            m_Editor.CommandViewMode();
            float tolerance = 1 / m_Model.Zoom;

            // Wheel: zooms in one step about the cursor, the point under it stays.
            UnitPoint underCursor = m_Editor.ToUnit(new Point(400, 200));
            m_Editor.Wheel(new Point(400, 200), 120);
            Assert.Equal(900, m_Model.RasterWidthMM);
            Assert.Equal(underCursor.X, m_Editor.ToUnit(new Point(400, 200)).X, tolerance);
            Assert.Equal(underCursor.Y, m_Editor.ToUnit(new Point(400, 200)).Y, tolerance);

            // Drag: the grabbed point follows the mouse.
            UnitPoint grabbed = m_Editor.ToUnit(new Point(100, 100));
            m_Editor.Drag(new Point(100, 100), new Point(160, 130));
            Assert.Equal(grabbed.X, m_Editor.ToUnit(new Point(160, 130)).X, tolerance);
            Assert.Equal(grabbed.Y, m_Editor.ToUnit(new Point(160, 130)).Y, tolerance);

            // Rotation by 90 degrees turns +X (mm) to screen down.
            PointF origin = m_Model.TransformToScreen(PointF.Empty);
            m_Model.RotationAngle = 90;
            Point xaxis = At(1000, 0);
            Assert.Equal(origin.X, xaxis.X, 1.0);
            Assert.Equal(origin.Y + 1000 * m_Model.Zoom, xaxis.Y, 1.0);
            UnitPoint back = m_Editor.ToUnit(xaxis);
            Assert.Equal(1000, back.X, tolerance);
            Assert.Equal(0, back.Y, tolerance);
        }

        [Fact]
        public void Outline_SavedAndLoadedAsText_CultureInvariant()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                const string text = "polygon|4000.5;-1000|0;4000.25|-4000;-1000.125";
                m_Model.LoadObject(m_Layer, text);
                Assert.Equal(text, Outline());
                Assert.True(m_Layer.Objects[0].IsValid);

                m_Model.LoadObject(m_Layer, "");
                Assert.Equal(0, m_Layer.Count);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
