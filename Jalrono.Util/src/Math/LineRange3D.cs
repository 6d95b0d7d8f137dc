using System.Windows.Media.Media3D;

namespace Jalrono.Util.Math
{
    /// <summary>
    /// The line through two points.
    /// </summary>
    public class LineRange3D
    {
        private readonly Point3D _start;
        private readonly Point3D _end;

        public LineRange3D(Point3D start, Point3D end)
        {
            _start = start;
            _end = end;
        }

        public Point3D PointFromX(double x)
        {
            return PointAt(x, _start.X, _end.X);
        }

        public Point3D PointFromY(double y)
        {
            return PointAt(y, _start.Y, _end.Y);
        }

        public Point3D PointFromZ(double z)
        {
            return PointAt(z, _start.Z, _end.Z);
        }

        /// <summary>
        /// The point of the line where the coordinate runs from 'from' at the first point to 'to'
        /// at the second has the given value; the first point when the line has no extent there.
        /// </summary>
        private Point3D PointAt(double value, double from, double to)
        {
            if (to == from)
                return _start;

            return _start + (_end - _start) * ((value - from) / (to - from));
        }
    }
}
