using System;
using System.Windows.Media.Media3D;

namespace Jalrono.Util.Math
{
    public class Ray3D
    {
        public Point3D Origin { get; set; }

        public Vector3D Direction { get; set; }

        /// <summary>
        /// Here the plane is given as a Ray3D: Origin is a point on it and Direction is its normal.
        /// </summary>
        public Point3D? PlaneIntersection(Ray3D plane)
        {
            return PlaneIntersection(plane.Origin, plane.Direction);
        }

        /// <summary>
        /// Uses a plane and normal to calculate the intersection of this ray with the plane, or null if the ray is parallel to the plane.
        /// </summary>
        /// <param name="position">The position of the plane.</param>
        /// <param name="normal">The normal of the plane.</param>
        /// <returns>the point of intersection.</returns>
        public Point3D? PlaneIntersection(Point3D position, Vector3D normal)
        {
            var denom = Vector3D.DotProduct(Direction, normal);
            var dot = Vector3D.DotProduct(position - Origin, normal);

            // double.Epsilon is the smallest positive double, so only an exactly parallel ray
            // takes this branch. If the origin also lies in the plane, the plane's position is
            // returned.
            if( System.Math.Abs(denom) < double.Epsilon)
            {
                if( System.Math.Abs(dot) < double.Epsilon)
                {
                    return position;
                }

                return null;
            }

            // A negative factor means the plane is behind the origin, and the point is still
            // returned. For example, origin (0,0,5) with direction (0,0,-1) meets z = 0 at factor
            // 5.
            var factor = dot/denom;
            var point = Origin + (factor * Direction);

            return point;
        }
    }
}
