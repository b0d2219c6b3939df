namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// A point in model units (millimetres, Y up). Empty has NaN coordinates, so it compares
    /// unequal to every real point and only equal to itself.
    /// </summary>
    public struct UnitPoint
    {
        /// <summary>
        /// Separates X and Y in the persistent form. It must not be '|', which separates the
        /// points of a drawing object.
        /// </summary>
        private const char CSEPARATOR = ';';

        public static readonly UnitPoint Empty = new UnitPoint(double.NaN, double.NaN);

        private double m_X;
        private double m_Y;

        public UnitPoint(double x, double y)
        {
            m_X = x;
            m_Y = y;
        }

        public UnitPoint(PointF point)
            : this(point.X, point.Y)
        {
        }

        /// <summary>
        /// Reads the form written by GetPersistentData, "x;y" with invariant decimals.
        /// </summary>
        public UnitPoint(string persistentdata)
        {
            string[] data = persistentdata.Split(CSEPARATOR);
            m_X = double.Parse(data[0], NumberStyles.Float, CultureInfo.InvariantCulture);
            m_Y = double.Parse(data[1], NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public bool IsEmpty
        {
            get { return double.IsNaN(m_X) || double.IsNaN(m_Y); }
        }

        public PointF Point
        {
            get { return new PointF((float)m_X, (float)m_Y); }
        }

        /// <summary>
        /// Writes "x;y" rounded to 1/1000 mm, culture-invariant. Reading it back and writing it
        /// again gives the same text.
        /// </summary>
        public string GetPersistentData()
        {
            return m_X.ToString("0.###", CultureInfo.InvariantCulture) + CSEPARATOR + m_Y.ToString("0.###", CultureInfo.InvariantCulture);
        }

        public static bool operator ==(UnitPoint a, UnitPoint b)
        {
            if (a.IsEmpty || b.IsEmpty)
                return a.IsEmpty && b.IsEmpty;
            return a.m_X == b.m_X && a.m_Y == b.m_Y;
        }

        public static bool operator !=(UnitPoint a, UnitPoint b)
        {
            return !(a == b);
        }
    }
}
