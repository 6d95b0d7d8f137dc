using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows.Input;

namespace Jalrono.Util
{
    /// <summary>
    /// The world frame is X east, Y north, Z up. The WPF set uses Y up and Z out of the screen.
    /// </summary>
    public static class Math3D
    {
        public static Vector3D Down = new Vector3D ( +0, +0, -1 );
        public static Vector3D East = new Vector3D ( +1, +0, +0 );
        public static Vector3D North = new Vector3D ( +0, +1, +0 );
        public static Vector3D South = new Vector3D ( +0, -1, +0 );
        public static Vector3D Up = new Vector3D ( +0, +0, +1 );
        public static Vector3D West = new Vector3D ( -1, +0, +0 );

        public static Vector3D WPFDown = new Vector3D ( +0, -1, +0 );
        public static Vector3D WPFIn = new Vector3D ( +0, +0, -1 );
        public static Vector3D WPFLeft = new Vector3D ( -1, +0, +0 );
        public static Vector3D WPFOut = new Vector3D ( +0, +0, +1 );
        public static Vector3D WPFRight = new Vector3D ( +1, +0, +0 );
        public static Vector3D WPFUp = new Vector3D ( +0, +1, +0 );

        #region Keyboard extensions

        /// <summary>
        /// Arrow keys map to compass directions and PageUp/PageDown to Up/Down. Any other key
        /// returns null.
        /// </summary>
        public static Vector3D? GetDirection(this Key key)
        {
            Vector3D? direction = null;

            switch (key)
            {
                case Key.Up:
                    direction = North;
                    break;
                case Key.Down:
                    direction = South;
                    break;
                case Key.Right:
                    direction = East;
                    break;
                case Key.Left:
                    direction = West;
                    break;
                case Key.PageUp:
                    direction = Up;
                    break;
                case Key.PageDown:
                    direction = Down;
                    break;
            }

            return direction;
        }

        /// <summary>
        /// This matches GetDirection except that PageUp and PageDown are swapped.
        /// </summary>
        public static Vector3D? GetRotationDirection(this Key key)
        {
            Vector3D? direction = null;

            switch (key)
            {
                case Key.Up:
                    direction = North;
                    break;
                case Key.Down:
                    direction = South;
                    break;
                case Key.Right:
                    direction = East;
                    break;
                case Key.Left:
                    direction = West;
                    break;
                case Key.PageUp:
                    direction = Down;
                    break;
                case Key.PageDown:
                    direction = Up;
                    break;
            }

            return direction;
        }


        #endregion


        #region Vector3D extensions

        /// <summary>
        /// Gets a comma delimited list of named directions
        /// </summary>
        /// <param name="vector">Vector to get direction names for</param>
        /// <returns>Comma delimited list of named directions</returns>
        /// <example>North, West</example>
        public static string GetNamedDirection(this Vector3D vector)
        {
            // After normalizing, each dot product is a cosine. Rounding to 2 decimals drops
            // components under 0.005, so (1, 0.001, 0) gives only "East". Names always come in the
            // order Down, East, North, South, Up, West, and the result is empty when none pass.
            vector = vector.GetNormalized();

            var names = new List<string>();

            if (System.Math.Round(vector.Dot(Down), 2) > 0) names.Add("Down");
            if (System.Math.Round(vector.Dot(East), 2) > 0) names.Add("East");
            if (System.Math.Round(vector.Dot(North), 2) > 0) names.Add("North");
            if (System.Math.Round(vector.Dot(South), 2) > 0) names.Add("South");
            if (System.Math.Round(vector.Dot(Up), 2) > 0) names.Add("Up");
            if (System.Math.Round(vector.Dot(West), 2) > 0) names.Add("West");

            var text = string.Join(", ", names.ToArray());

            return text;
        }


        /// <summary>
        /// Transforms the provided bounds using the specified matrix.
        /// </summary>
        public static Rect3D TransformBounds(this Matrix3D transform, Rect3D bounds)
        {
            var minX = bounds.X;
            var minY = bounds.Y;
            var minZ = bounds.Z;
            var maxX = bounds.X + bounds.SizeX;
            var maxY = bounds.Y + bounds.SizeY;
            var maxZ = bounds.Z + bounds.SizeZ;

            // All eight corners are transformed because a rotation can move any corner to an
            // extreme. Transforming only the min and max corners would give too small a box.
            var points = new[]
                             {
                                 new Point3D(minX, minY, minZ),
                                 new Point3D(minX, minY, maxZ),
                                 new Point3D(minX, maxY, minZ),
                                 new Point3D(minX, maxY, maxZ),
                                 new Point3D(maxX, minY, minZ),
                                 new Point3D(maxX, minY, maxZ),
                                 new Point3D(maxX, maxY, minZ),
                                 new Point3D(maxX, maxY, maxZ)
                             };

            // The array is transformed in place, so points now holds the transformed corners.
            transform.Transform(points);

            var point = points[0];

            minX = point.X;
            minY = point.Y;
            minZ = point.Z;
            maxX = point.X;
            maxY = point.Y;
            maxZ = point.Z;

            for (var i = 1; i < points.Length; i++)
            {
                point = points[i];

                minX = System.Math.Min(minX, point.X);
                minY = System.Math.Min(minY, point.Y);
                minZ = System.Math.Min(minZ, point.Z);
                maxX = System.Math.Max(maxX, point.X);
                maxY = System.Math.Max(maxY, point.Y);
                maxZ = System.Math.Max(maxZ, point.Z);
            }

            return new Rect3D(minX, minY, minZ, maxX - minX, maxY - minY, maxZ - minZ);
        }

        /// <summary>
        /// Orders the points in a clockwise manner.
        /// </summary>
        public static Point3DCollection OrderPointsCircular(this Point3DCollection points, Point3D center, Vector3D normal)
        {
            // Points are sorted by their directional angle from points[0] around the normal,
            // largest first. points[0] has angle 0, so it sorts last.
            var ordered = points.OrderByDescending(p => DirectionalAngleBetween(center, points[0], p, normal));

            var point3DCollection = new Point3DCollection(ordered);

            return point3DCollection;
        }

        public static Point3DCollection OrderPointsAlongVector(this Point3DCollection points, Point3D center, Vector3D normal)
        {
            // Points are sorted by their projection onto the normal, farthest along it first.
            var ordered = points.OrderByDescending(p => (p - center).Dot(normal));

            var point3DCollection = new Point3DCollection(ordered);

            return point3DCollection;
        }

        public static Point3DCollection Distinct(this Point3DCollection points, double minDistance, bool isClosed)
        {
            var distinctPoints = new Point3DCollection();

            var i = 0;

            // Each kept point swallows the following points that lie within minDistance of it. The
            // distance is measured from the kept point, not from the point just skipped. With
            // minDistance 1, x = 0, 0.5, 0.9, 1.5 keeps 0 and 1.5. Empty input gives an empty
            // collection.
            while (i < points.Count)
            {
                var point = points[i];
                distinctPoints.Add(point);

                if (++i < points.Count)
                {
                    var vector = points[i] - point;

                    while (vector.Length < minDistance)
                    {
                        if (++i >= points.Count)
                            break;

                        vector = points[i] - point;
                    }
                }
            }

            // For a closed outline, the last point is dropped if it falls within minDistance of
            // the first.
            if( isClosed && distinctPoints.Count > 1 )
            {
                var vector = distinctPoints.Last() - distinctPoints.First();

                if( vector.Length < minDistance )
                {
                    distinctPoints.RemoveAt( distinctPoints.Count - 1 );
                }
            }

            return distinctPoints;                
        }

        /// <summary>
        /// Rounds the specified point (Math.Round with its default midpoint rounding).
        /// </summary>
        public static Point3D Round(this Point3D point, int decimals)
        {
            // The default is banker's rounding, so Round((2.5, 3.5, 0), 0) gives (2, 4, 0).
            return new Point3D(System.Math.Round(point.X, decimals), System.Math.Round(point.Y, decimals), System.Math.Round(point.Z, decimals));
        }

        public static Point3D RoundUp(this Point3D point, int decimals)
        {
            return new Point3D
                       {
                           X = Math.Calculator.RoundUp(point.X, decimals),
                           Y = Math.Calculator.RoundUp(point.Y, decimals),
                           Z = Math.Calculator.RoundUp(point.Z, decimals)
                       };
        }

        public static Point3D RoundDown(this Point3D point, int decimals)
        {
            return new Point3D
                       {
                           X = Math.Calculator.RoundDown(point.X, decimals),
                           Y = Math.Calculator.RoundDown(point.Y, decimals),
                           Z = Math.Calculator.RoundDown(point.Z, decimals)
                       };
        }

        public static Rect3D GetBounds(this Point3DCollection points)
        {
            // Starting from Rect3D.Empty lets the first Union produce a zero-size box at that
            // point. Empty input returns Rect3D.Empty.
            var bounds = Rect3D.Empty;

            foreach (var point in points)
            {
                bounds.Union(point);
            }

            return bounds;
        }

        /// <summary>
        /// Gets the rotatation of the vector by the angle,in degrees.
        /// </summary>
        /// <param name="vector">The vector to rotate.</param>
        /// <param name="normal">The normal to rotate around.</param>
        /// <param name="angle">The angle to rotate in degrees.</param>
        public static Vector3D RotateVector(this Vector3D vector, Vector3D normal, double angle)
        {
            //We create the rotation quaternion Q from the axis and the angle.
            var quaternion = new Quaternion(normal, angle);

            //Next we calculate the inverse of Q
            var inverse = quaternion;
            // The axis/angle quaternion has unit length, so its conjugate is its inverse.
            inverse.Conjugate();
            
            //Now we convert V to a quaternion, storing it in a temp quaternion.
            var temp = CreateQuaternion(vector);

            //The Final step is to calculate V' = Q * V * Qinv, storing the result in the temp quaternion.
            temp = quaternion * temp * inverse;

            //Returns V' the result as a vector.
            return CreateVector(temp);
        }

        /// <summary>
        /// Creates a quaternion.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <returns></returns>
        public static Quaternion CreateQuaternion(Vector3D vector)
        {
            // W is 0, so the product Q * V * Qinv also has W 0 and its X, Y, Z are the rotated
            // vector.
            return new Quaternion(vector.X, vector.Y, vector.Z, 0.0);
        }

        /// <summary>
        /// Creates the vector.
        /// </summary>
        /// <param name="quaternion">The quaternion.</param>
        /// <returns></returns>
        public static Vector3D CreateVector(Quaternion quaternion)
        {
            return new Vector3D(quaternion.X, quaternion.Y, quaternion.Z);
        }

        public static Point3D CreatePoint(Quaternion quaternion)
        {
            return new Point3D(quaternion.X, quaternion.Y, quaternion.Z);
        }

        /// <summary>
        /// Gets the first found point on the circle at the center by the radius by the normal.
        /// </summary>
        /// <param name="center">The center of the circle.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <param name="normal">The normal of the circle.</param>
        /// <returns></returns>
        public static Point3D GetPointOnCircle(this Point3D center, double radius, Vector3D normal)
        {
            // A zero-size box at the center is grown and cut by the plane through the center. The
            // first cut point only supplies a direction within the plane, which is then rescaled
            // to radius.
            var bounds = new Rect3D(center, default(Size3D));

            bounds = Math.MathExtensions.InflateFromCenter(bounds, 100);

            var pointCollection = Math.MathExtensions.GetPlaneIntersection(bounds, center, normal);

            var unitLocation = pointCollection[0];
            var vector = unitLocation - center;
            vector = vector.GetNormalized();
            var location = center + (vector * radius);

            return location;
        }

        /// <summary>
        /// Gets the points on circle.
        /// </summary>
        /// <param name="center">The center.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="normal">The normal.</param>
        /// <param name="sections">The sections.</param>
        /// <returns></returns>
        public static Point3DCollection GetCirclePoints(this Point3D center, double radius, Vector3D normal, int sections)
        {
            // A zero normal is left as it is rather than divided by its zero length.
            if (normal.Length > 0)
                normal.Normalize();

            var circleStart = center.GetPointOnCircle(radius, normal);
            var startVector = circleStart - center;
            var points = new Point3DCollection(sections);

            for (var i = 0; i < sections; i++)
            {
                // The angles are evenly spaced and never reach 360, so the start is not repeated.
                // For example, 4 sections give 0, 90, 180 and 270. A sections value of 0 gives an
                // empty collection.
                var angle = 360.0 / sections * i;
                var rotatedVector = startVector.RotateVector(normal, angle);
                var point = center + rotatedVector;
                points.Add(point);
            }

            return points;
        }

        /// <summary>
        /// Gets the cross product of the vector.This is always normal to the vector.
        /// </summary>
        /// <param name="vector1">The first vector.</param>
        /// <param name="vector2">The second vector.</param>
        /// <returns></returns>
        public static Vector3D Cross(this Vector3D vector1, Vector3D vector2)
        {
            return Vector3D.CrossProduct(vector1, vector2);
        }

        /// <summary>
        /// Gets the dot product of the vector.If the vectors are perpindicular, this is zero.
        /// </summary>
        /// <param name="vector1">The first vector.</param>
        /// <param name="vector2">The second vector.</param>
        /// <returns></returns>
        public static double Dot(this Vector3D vector1, Vector3D vector2)
        {
            return Vector3D.DotProduct(vector1, vector2);
        }


        #endregion

        #region Angle functions

        /// <summary>
        /// Gets the directional angle between.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <returns></returns>
        public static double DirectionalAngleBetween(Vector3D start, Vector3D end)
        {
            // Because the normal is start × end, parallel vectors give a zero normal: the angle is
            // then 0, or 180 when they point opposite ways.
            var normal = Vector3D.CrossProduct(start, end);
            if (normal.Length == 0 && Vector3D.DotProduct(start, end) < 0)
                return 180.0;
            var angle = DirectionalAngleBetween(new Point3D(), (Point3D) start, (Point3D) end, normal);
            return angle;
        }

        /// <summary>
        /// Gets the directional angle between.
        /// </summary>
        public static double DirectionalAngleBetween(Point3D center, Point3D start, Point3D end, Vector3D normal)
        {
            if (normal.Length == 0)
                return 0.0;

            var angle = 0.0;
            // The start direction is rotated 90° either way about the normal. If end is nearer the
            // 270° rotation, it lies past 180°, so the result is 360 minus the unsigned angle. The
            // result is in [0, 360).
            var ccwNormal = (start - center).RotateVector(normal, 90 /*ccw*/);
            var cwNormal = (start - center).RotateVector(normal, 270 /*cw*/);
            var ccwDiff = (end - center) - ccwNormal;

            if (ccwDiff.Length > ((end - center) - cwNormal).Length)
            {
                angle = 360.0 - Vector3D.AngleBetween(start - center, end - center);
            }
            else
            {
                angle = Vector3D.AngleBetween(start - center, end - center);
            }

            return angle;
        }

        #endregion

        #region Convenience Functions

        /// <summary>
        /// Makes a vector from the inclination and azimuth.
        /// </summary>
        /// <param name="inclination">The inclination.</param>
        /// <param name="azimuth">The azimuth.</param>
        /// <returns></returns>
        public static Vector3D? MakeVector(double? inclination, double? azimuth)
        {
            if (inclination == null)
                return null;

            return MakeVector(inclination.Value, azimuth);
        }

        /// <summary>
        /// Makes a vector from the inclination and azimuth.
        /// </summary>
        /// <param name="inclination">The inclination.</param>
        /// <param name="azimuth">The azimuth.</param>
        /// <returns></returns>
        public static Vector3D MakeVector(double inclination, double? azimuth)
        {
            // Rounding to 5 decimals lets values like 179.9999999 count as exactly vertical in the
            // % 180 test below.
            inclination = System.Math.Round(inclination, 5);

            // For a vertical vector (inclination 0 or 180), the azimuth is ignored. A null azimuth
            // means North. Azimuth runs clockwise from North, so 90 - azimuth turns it into an
            // angle from East.
            var azimuthRadians = inclination % 180 == 0 ? 0 : Math.Calculator.d2r(90 - (azimuth ?? 0));

            // Inclination is measured from Down. For example, 0 gives (0, 0, -1), and inclination
            // 90 with azimuth 90 gives about (1, 0, 0), East.
            inclination = Math.Calculator.d2r(180 - inclination);

            var vector = new Vector3D(System.Math.Sin(inclination) * System.Math.Cos(azimuthRadians), System.Math.Sin(inclination) * System.Math.Sin(azimuthRadians), System.Math.Cos(inclination));

            vector.Normalize();

            return vector;
        }

        /// <summary>
        /// Gets the inclination angle from the vector.
        /// </summary>
        /// <param name="vector">The vector.</param>
        /// <returns></returns>
        public static double? GetInclination(Vector3D? vector)
        {
            if (vector == null)
                return null;

            // This uses the same convention as MakeVector: 0 is Down, 180 is Up.
            return Vector3D.AngleBetween(Down, vector.Value);
        }

        public static double? GetAzimuth(Vector3D? vector)
        {
            if (vector == null)
                return null;

            var horizontal = vector.Value.GetNormalized();

            horizontal.Z = 0.0;

            // When the horizontal part is nearly zero, the vector is vertical and has no azimuth.
            if (System.Math.Round(horizontal.LengthSquared, 10) == 0.0)
                return null;

            var angle = Vector3D.AngleBetween(North, horizontal);

            // The angle from North only spans 0–180. When the vector points within 90° of West,
            // the angle is mirrored to make azimuth clockwise. For example, West gives 270 and
            // north-west gives 315.
            return Vector3D.AngleBetween(West, horizontal) < 90.0 ? 360.0 - angle : angle;
        }

        #endregion

        public static Point3D? CalculateRangePoint(this Math.LineRange3D range, Point3D modelPoint, Vector3D? direction)
        {
            var hitPoint = (Point3D?) modelPoint;

            var xPoint = range.PointFromX(modelPoint.X);
            var yPoint = range.PointFromY(modelPoint.Y);
            var zPoint = range.PointFromZ(modelPoint.Z);

            //Check for (planned)divisions relative to current direction.  

            //We want the plane that's most perpindicular to the direction. 

            var xyVector = yPoint - xPoint;
            var xzVector = zPoint - xPoint;
            var zyVector = zPoint - yPoint;

            var planeVector = zyVector;

            // The longest difference between the per-axis range points wins. On ties the zy vector
            // is kept.
            if (xyVector.Length > xzVector.Length && xyVector.Length > zyVector.Length)
            {
                planeVector = xyVector;
            }
            else if (xzVector.Length > zyVector.Length)
            {
                planeVector = xzVector;
            }

            // Spans of length 1 or less, or a null direction, leave modelPoint unchanged.
            if (planeVector.Length > 1 && direction != null)
            {
                var normal = Vector3D.CrossProduct(direction.Value, planeVector); //Get the normal of the direction and the range.

                // The double cross product gives a normal that lies in the plane of direction and
                // planeVector and is perpendicular to planeVector.
                normal = Vector3D.CrossProduct(normal, planeVector); //Get the normal of that and the range, (ie. the normal of the target plane)
                normal.Normalize();
                
                var ray = new Math.Ray3D { Origin = modelPoint, Direction = direction.Value}; //The planned drag ray.
                var xyIntersect = ray.PlaneIntersection(zPoint, normal);

                if (xyIntersect != null)
                    hitPoint = xyIntersect.Value;
            }

            // If direction is parallel to planeVector, the normal is a zero vector normalized to
            // NaN. That produces NaN coordinates, which become null here.
            if (hitPoint != null
                && (double.IsNaN(hitPoint.Value.X)
                    || double.IsNaN(hitPoint.Value.Y)
                    || double.IsNaN(hitPoint.Value.Z)))
            {
                hitPoint = null;
            }

            return hitPoint;
        }

        /// <summary>
        /// Vector3D is a struct, so the caller's vector is not modified.
        /// </summary>
        public static Vector3D GetNormalized(this Vector3D vector)
        {
            vector.Normalize();

            return vector;
        }

        /// <summary>
        /// Vector3D is a struct, so the caller's vector is not modified.
        /// </summary>
        public static Vector3D GetNegated(this Vector3D vector)
        {
            vector.Negate();

            return vector;
        }
    }
}
