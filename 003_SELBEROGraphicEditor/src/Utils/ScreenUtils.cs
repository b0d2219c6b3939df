namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Conversions between screen and model areas.
    /// </summary>
    public static class ScreenUtils
    {
        /// <summary>
        /// Polar angle of a point (Y up) around the origin in degrees, 0 up to but excluding 360.
        /// Example: (0, 10) gives 90, (0, -10) gives 270.
        /// </summary>
        public static double CalculateRotationAngle(PointF point)
        {
            double angle = Math.Atan2(point.Y, point.X) * 180.0 / Math.PI;
            if (angle < 0)
                angle += 360.0;
            return angle;
        }

        /// <summary>
        /// The screen rectangle in units: the bounding box of its converted corners, with
        /// non-negative width and height.
        /// </summary>
        public static RectangleF ToUnitNormalized(GraphicEditor editor, Rectangle screenrect)
        {
            UnitPoint[] corners = new UnitPoint[]
            {
                editor.ToUnit(new Point(screenrect.Left, screenrect.Top)),
                editor.ToUnit(new Point(screenrect.Right, screenrect.Top)),
                editor.ToUnit(new Point(screenrect.Right, screenrect.Bottom)),
                editor.ToUnit(new Point(screenrect.Left, screenrect.Bottom))
            };
            double minx = double.MaxValue, miny = double.MaxValue, maxx = double.MinValue, maxy = double.MinValue;
            foreach (UnitPoint p in corners)
            {
                minx = Math.Min(minx, p.X);
                miny = Math.Min(miny, p.Y);
                maxx = Math.Max(maxx, p.X);
                maxy = Math.Max(maxy, p.Y);
            }
            return RectangleF.FromLTRB((float)minx, (float)miny, (float)maxx, (float)maxy);
        }

        /// <summary>
        /// The smallest whole-number rectangle that covers rect.
        /// </summary>
        public static Rectangle ConvertRect(RectangleF rect)
        {
            return Rectangle.FromLTRB((int)Math.Floor(rect.Left), (int)Math.Floor(rect.Top), (int)Math.Ceiling(rect.Right), (int)Math.Ceiling(rect.Bottom));
        }
    }
}
