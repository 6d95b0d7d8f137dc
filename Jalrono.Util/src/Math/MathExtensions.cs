using System.Windows.Media.Media3D;

namespace Jalrono.Util.Math
{
    public static class MathExtensions
    {
        /// <summary>
        /// Grows the box by size on every side, keeping its centre.
        /// </summary>
        public static Rect3D InflateFromCenter(Rect3D bounds, double size)
        {
            return new Rect3D(bounds.X - size, bounds.Y - size, bounds.Z - size,
                bounds.SizeX + 2 * size, bounds.SizeY + 2 * size, bounds.SizeZ + 2 * size);
        }

        /// <summary>
        /// The points where the plane through point with that normal cuts the twelve edges of the
        /// box. An edge that lies in the plane gives no point.
        /// </summary>
        public static Point3DCollection GetPlaneIntersection(Rect3D bounds, Point3D point, Vector3D normal)
        {
            var corners = new Point3D[8];
            for (var i = 0; i < 8; i++)
            {
                corners[i] = new Point3D(
                    bounds.X + ((i & 1) == 0 ? 0 : bounds.SizeX),
                    bounds.Y + ((i & 2) == 0 ? 0 : bounds.SizeY),
                    bounds.Z + ((i & 4) == 0 ? 0 : bounds.SizeZ));
            }

            var points = new Point3DCollection();

            // Corners i and j share an edge when their indices differ in one bit.
            for (var i = 0; i < 8; i++)
            {
                for (var bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) != 0)
                        continue;

                    var from = corners[i];
                    var to = corners[i | bit];
                    var d0 = Vector3D.DotProduct(from - point, normal);
                    var d1 = Vector3D.DotProduct(to - point, normal);

                    if (d0 == d1 || (d0 > 0 && d1 > 0) || (d0 < 0 && d1 < 0))
                        continue;

                    points.Add(from + (to - from) * (d0 / (d0 - d1)));
                }
            }

            return points;
        }
    }
}
