namespace SELBERO.GraphicEditor.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Geometry tests on points, segments and polygons in model units. Every method accepts
    /// polygons with fewer than 3 points.
    /// </summary>
    public static class HitUtil
    {
        private const double CEPSILON = 1e-9;

        /// <summary>
        /// Validity test of a detection field. Seen from the device at the origin, the corners must
        /// run round in one angular direction, so every ray from the origin meets the outline once:
        /// the polygon goes once round the origin, or it has the origin as one corner and spans
        /// less than a full turn (a sector). Two corners on one ray, or an edge through the origin,
        /// make it invalid. Fewer than 3 points can't be judged yet and count as valid.
        /// </summary>
        public static bool IsPolarMonotonPolygon(List<UnitPoint> points)
        {
            int count = points.Count;
            if (count < 3)
                return true;

            int originindex = -1;
            double[] angles = new double[count];
            for (int i = 0; i < count; i++)
            {
                if (Math.Abs(points[i].X) < CEPSILON && Math.Abs(points[i].Y) < CEPSILON)
                {
                    // At most one corner may sit on the device.
                    if (originindex >= 0)
                        return false;
                    originindex = i;
                }
                else
                    angles[i] = Math.Atan2(points[i].Y, points[i].X);
            }

            // A closed loop has count steps; with the origin as a corner the open chain of the
            // other corners has count - 2.
            int start = originindex >= 0 ? originindex + 1 : 0;
            int steps = originindex >= 0 ? count - 2 : count;
            int direction = 0;
            double sum = 0;
            for (int k = 0; k < steps; k++)
            {
                int i = (start + k) % count;
                int j = (i + 1) % count;
                double step = angles[j] - angles[i];
                while (step > Math.PI)
                    step -= 2 * Math.PI;
                while (step <= -Math.PI)
                    step += 2 * Math.PI;
                if (Math.Abs(step) < CEPSILON || Math.Abs(step) > Math.PI - CEPSILON)
                    return false;
                int sign = Math.Sign(step);
                if (direction == 0)
                    direction = sign;
                else if (direction != sign)
                    return false;
                sum += step;
            }

            if (originindex >= 0)
                return Math.Abs(sum) < 2 * Math.PI - CEPSILON;
            return Math.Abs(Math.Abs(sum) - 2 * Math.PI) < 1e-6;
        }

        /// <summary>
        /// Area centroid; the mean of the points when the area is zero, (0,0) for an empty list.
        /// </summary>
        public static UnitPoint PolygonCenterPoint(List<UnitPoint> points)
        {
            int count = points.Count;
            if (count == 0)
                return new UnitPoint(0, 0);

            double area = 0, cx = 0, cy = 0;
            for (int i = 0; i < count; i++)
            {
                UnitPoint p = points[i];
                UnitPoint q = points[(i + 1) % count];
                double cross = p.X * q.Y - q.X * p.Y;
                area += cross;
                cx += (p.X + q.X) * cross;
                cy += (p.Y + q.Y) * cross;
            }
            if (Math.Abs(area) < CEPSILON)
            {
                cx = 0;
                cy = 0;
                foreach (UnitPoint p in points)
                {
                    cx += p.X;
                    cy += p.Y;
                }
                return new UnitPoint(cx / count, cy / count);
            }
            return new UnitPoint(cx / (3 * area), cy / (3 * area));
        }

        /// <summary>
        /// True when the rectangle lies wholly inside the polygon: all its corners inside and no
        /// polygon edge crossing its sides.
        /// </summary>
        public static bool RectangleInPolygon(RectangleF rect, List<UnitPoint> points)
        {
            if (points.Count < 3)
                return false;

            List<UnitPoint> corners = new List<UnitPoint>();
            corners.Add(new UnitPoint(rect.Left, rect.Top));
            corners.Add(new UnitPoint(rect.Right, rect.Top));
            corners.Add(new UnitPoint(rect.Right, rect.Bottom));
            corners.Add(new UnitPoint(rect.Left, rect.Bottom));
            foreach (UnitPoint corner in corners)
            {
                if (PointInPolygon(corner, points) <= 0)
                    return false;
            }
            for (int i = 0; i < points.Count; i++)
            {
                for (int k = 0; k < corners.Count; k++)
                {
                    if (SegmentsIntersect(points[i], points[(i + 1) % points.Count], corners[k], corners[(k + 1) % corners.Count]))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Index of the corner after which a new corner at point goes: the start of the edge
        /// nearest to point (the closing edge gives the last index). -1 with fewer than 2 points.
        /// </summary>
        public static int PolygonNewVertexInsertIndex(UnitPoint point, List<UnitPoint> points)
        {
            int index = -1;
            if (points.Count >= 2)
            {
                double best = double.MaxValue;
                for (int i = 0; i < points.Count; i++)
                {
                    double distance = DistanceToSegment(point, points[i], points[(i + 1) % points.Count]);
                    if (distance < best)
                    {
                        best = distance;
                        index = i;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 1 when point lies inside the polygon, 0 otherwise (even-odd rule).
        /// </summary>
        public static int PointInPolygon(UnitPoint point, List<UnitPoint> points)
        {
            bool inside = false;
            int count = points.Count;
            if (count >= 3)
            {
                for (int i = 0, j = count - 1; i < count; j = i++)
                {
                    UnitPoint a = points[i];
                    UnitPoint b = points[j];
                    if ((a.Y > point.Y) != (b.Y > point.Y) &&
                        point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                        inside = !inside;
                }
            }
            return inside ? 1 : 0;
        }

        /// <summary>
        /// True when the segment p1-p2 has a point inside or on the rectangle.
        /// </summary>
        public static bool LineIntersectWithRect(UnitPoint p1, UnitPoint p2, UnitRectangle rect)
        {
            if (rect.Contains(p1) || rect.Contains(p2))
                return true;
            List<UnitPoint> corners = rect.Corners;
            for (int i = 0; i < corners.Count; i++)
            {
                if (SegmentsIntersect(p1, p2, corners[i], corners[(i + 1) % corners.Count]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when point lies within radius of center.
        /// </summary>
        public static bool CircleHitPoint(UnitPoint center, float radius, UnitPoint point)
        {
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            return dx * dx + dy * dy <= (double)radius * radius;
        }

        /// <summary>
        /// Crossing of line a (from a1 through a2) with line b (from b1 through b2). Each line
        /// starts at its first point; with its extend flag set it runs on beyond the second point,
        /// otherwise it ends there. UnitPoint.Empty when they don't meet.
        /// </summary>
        public static UnitPoint FindIntersectPoint(UnitPoint a1, UnitPoint a2, UnitPoint b1, UnitPoint b2, bool extenda, bool extendb)
        {
            double dax = a2.X - a1.X, day = a2.Y - a1.Y;
            double dbx = b2.X - b1.X, dby = b2.Y - b1.Y;
            double denominator = dax * dby - day * dbx;
            if (Math.Abs(denominator) < CEPSILON)
                return UnitPoint.Empty;

            double ex = b1.X - a1.X, ey = b1.Y - a1.Y;
            double t = (ex * dby - ey * dbx) / denominator;
            double u = (ex * day - ey * dax) / denominator;
            if (t < 0 || (!extenda && t > 1))
                return UnitPoint.Empty;
            if (u < 0 || (!extendb && u > 1))
                return UnitPoint.Empty;
            return new UnitPoint(a1.X + t * dax, a1.Y + t * day);
        }

        private static double Cross(UnitPoint o, UnitPoint a, UnitPoint b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        private static bool OnSegment(UnitPoint p, UnitPoint q, UnitPoint r)
        {
            return Math.Min(p.X, r.X) <= q.X && q.X <= Math.Max(p.X, r.X) &&
                   Math.Min(p.Y, r.Y) <= q.Y && q.Y <= Math.Max(p.Y, r.Y);
        }

        /// <summary>
        /// True when the segments p1-p2 and q1-q2 cross or touch.
        /// </summary>
        private static bool SegmentsIntersect(UnitPoint p1, UnitPoint p2, UnitPoint q1, UnitPoint q2)
        {
            double d1 = Cross(q1, q2, p1);
            double d2 = Cross(q1, q2, p2);
            double d3 = Cross(p1, p2, q1);
            double d4 = Cross(p1, p2, q2);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                return true;
            return (d1 == 0 && OnSegment(q1, p1, q2)) || (d2 == 0 && OnSegment(q1, p2, q2)) ||
                   (d3 == 0 && OnSegment(p1, q1, p2)) || (d4 == 0 && OnSegment(p1, q2, p2));
        }

        private static double DistanceToSegment(UnitPoint p, UnitPoint a, UnitPoint b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length = dx * dx + dy * dy;
            double t = length > 0 ? ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length : 0;
            t = Math.Max(0, Math.Min(1, t));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }
}
