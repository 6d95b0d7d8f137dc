using System;

namespace Jalrono.Util.Math {
    /// <summary>
    /// Extension methods for double, float, double? and double[]; the float overloads widen to
    /// double and narrow the result back.
    /// </summary>
    public static class Calculator {
        /// <summary>
        /// Convert radians to degrees
        /// </summary>
        /// <param name="dRadians"></param>
        /// <returns></returns>
        public static double r2d(this double dRadians) {
            // Example: Math.PI radians gives 180 degrees.
            return (180 / System.Math.PI) * dRadians;
        }

        /// <summary>
        /// Convert radians to degrees
        /// </summary>
        /// <param name="dRadians"></param>
        /// <returns></returns>
        public static float r2d(this float dRadians) {
            return (float)r2d((double)dRadians);
        }

        /// <summary>
        /// Converts degrees to radians
        /// </summary>
        /// <param name="dDegrees"></param>
        /// <returns></returns>
        public static double d2r(this double dDegrees) {
            return (System.Math.PI / 180) * dDegrees;
        }

        /// <summary>
        /// Converts degrees to radians
        /// </summary>
        /// <param name="dDegrees"></param>
        /// <returns></returns>
        public static float d2r(this float dDegrees) {
            return (float)d2r((double)dDegrees);
        }

        /// <summary>
        /// Rounds the value up to the specified precision.
        /// </summary>
        /// <param name="number">The value to be rounded.</param>
        /// <param name="precision">The number of digts of precision. Eg, 1 = 0.1</param>
        /// <returns></returns>
        public static double RoundUp(this double number, double precision) {
            // Precision is a power-of-ten exponent: 3.141 with 2 gives Ceiling(314.1) / 100 =
            // 3.15. Ceiling moves towards positive infinity, so -3.141 gives -3.14.
            return System.Math.Ceiling(number*System.Math.Pow(10, precision))/System.Math.Pow(10, precision);
        }

        /// <summary>
        /// Rounds the value Down to the specified precision.
        /// </summary>
        /// <param name="number">The value to be rounded.</param>
        /// <param name="precision">The number of digts of precision. Eg, 1 = 0.1</param>
        /// <returns></returns>
        public static double RoundDown(this double number, double precision) {
            // Floor moves towards negative infinity: 3.149 with 2 gives 3.14, but -3.141 gives
            // -3.15.
            return System.Math.Floor(number*System.Math.Pow(10, precision))/System.Math.Pow(10, precision);
        }

        /// <summary>
        /// Centered around step. 
        /// Eg; 
        /// value = 3.45, step = 0.1 is rounded to 3.5
        /// value = 3.45, step = 0.25 is rounded to 3.5
        /// </summary>
        /// <param name="number">The number to be rounded</param>
        /// <param name="step">The step increment to be rounded by</param>
        /// <param name="stepType">Indicate whether to round to a 'step before', 'step after' or 'centered' on offset value</param>
        /// <param name="precision"></param>
        /// <param name="offset">Offset relative to 0</param>
        /// <returns></returns>
        public static double? RoundToStep(this double? number, double step, eStepType stepType = eStepType.Centered, int precision = 6, double offset = 0) {
            // A null value passes straight through as null.
            if (number == null) return null;
            return RoundToStep((double)number, step, stepType, precision, offset);
        }

        /// <summary>
        /// The step is rounded to the precision first; a step that rounds to zero returns the
        /// number unchanged instead of dividing by zero.
        /// </summary>
        public static double RoundToStep(this double number, double step, eStepType stepType = eStepType.Centered, int precision = 6, double offset = 0) {
            step = System.Math.Round(step, precision);
            if (step == 0) {
                return number;
            }

            double acc;
            switch (stepType) {
                case eStepType.Centered:
                    acc = 0;
                    break;
                case eStepType.Before:
                    acc = step/2 - System.Math.Pow(2, -precision)/2;
                    break;
                case eStepType.After:
                    acc = -step/2 + System.Math.Pow(2, -precision)/2;
                    break;
                default:
                    // Only the three known step types are accepted; any other value cast to
                    // eStepType throws.
                    throw new ArgumentOutOfRangeException();
            }

            // Centered example: 3.45 with step 0.25 gives 13.8, which rounds to 14, then 14 × 0.25
            // = 3.5. Exact halves go away from zero: 0.375 / 0.25 = 1.5 gives 2 and 0.5, while
            // -0.375 gives -0.5. The outer Round removes floating noise from the multiply.
            return System.Math.Round(System.Math.Round((number - offset + acc)/step, MidpointRounding.AwayFromZero) * step + offset, precision);
        }


        /// <summary>
        /// Ensure degrees are between 0 and 360.
        /// </summary>
        /// <param name="dDegrees"></param>
        /// <returns></returns>
        public static double UnsignedAngle(this double dDegrees) {
            // The result lies in [0, 360], and 360 itself is kept because the loop tests > 360.
            // Examples: -30 gives 330, 725 gives 5 and -360 gives 0.
            while (dDegrees < 0) {
                dDegrees += 360;
            }
            while (dDegrees > 360) {
                dDegrees -= 360;
            }
            return dDegrees;
        }

        /// <summary>
        /// Ensure degrees are between 0 and 360.
        /// </summary>
        /// <param name="dDegrees"></param>
        /// <returns></returns>
        public static float UnsignedAngle(this float dDegrees) {
            return (float)UnsignedAngle((double)dDegrees);
        }

        /// <summary>
        /// Calculates the difference between two angles, staying within a positive/negative 180 range.
        /// </summary>
        /// <param name="firstAngle"></param>
        /// <param name="secondAngle"></param>
        /// <returns></returns>
        public static double DifferenceBetweenAngles(this double firstAngle, double secondAngle) {
            // Default calculation is basically remove the later angle from the first... 
            double d = secondAngle - firstAngle; // eg. +10 - 340 = -330

            // If it's negative, then add 360
            while (d < -180) {
                d += 360; // eg. -330 + 360 = 30
            }

            // If it's too big, then subtract 360
            while (d > 180) {
                // Example: first 10, second 350 gives 340, then 340 - 360 = -20.
                d -= 360;
            }

            // The result lies in [-180, 180], and exactly ±180 is returned as it stands.
            return d;
        }

        /// <summary>
        /// Check for equality between two <c>double</c>s, but with a loose definition of precision. The <see cref="double"/> is 
        /// Rounded Up before comparison.
        /// </summary>
        /// <param name="a1">The left <c>double</c></param>
        /// <param name="b1">The right <c>double</c></param>
        /// <param name="places">The number of places after the decimal point to include in the comparison</param>
        /// <returns><c>true</c> if a1 == b1 after both are rounded up to <c>places</c> digits</returns>
        public static bool LooseEquals(this double a1, double b1, int places = 3) {
            // The comparison holds only while |value| × 10^places fits in an int. With places 3
            // that limit is about 2,147,483.
            int truncationFactor = (int)System.Math.Pow(10, places);
            a1 *= truncationFactor;
            b1 *= truncationFactor;

            // Ceiling groups values into buckets. With places 3, 1.0001 and 1.0009 both become
            // 1001 and compare equal, but 1.0 (1000) and 1.0001 (1001) do not, even though they
            // are closer together.
            int integerPartA = (int)System.Math.Ceiling(a1);
            int integerPartB = (int)System.Math.Ceiling(b1);

            return integerPartA == integerPartB;
        }

        /// <summary>
        /// Check if two <c>double</c>s are LooseEqual to one another if there is <c>slop</c> space between them e.g.<code>LooseEquals(0, 0.5, 0.5) == true</code>
        /// </summary>
        /// <param name="a1">The <see cref="double"/> to compare</param>
        /// <param name="b1">the <see cref="double"/> to compare to</param>
        /// <param name="slop">the amount of tolerance to compare <c>a1</c> to <c>b1</c></param>
        /// <returns>true if abs(a1 - b1) &lt;= <c>slop</c></returns>
        public static bool LooseEquals(this double a1, double b1, double slop) {
            // Both bounds are inclusive. A negative slop, or a NaN on either side, always gives
            // false.
            return a1 <= b1 + slop && a1 >= b1 - slop;
        }

        /// <summary>
        /// The std deviation of a list of doubles.
        /// </summary>
        /// <param name="data">The multiple sample set of data.</param>
        /// <returns>The deviation value.</returns>
        public static double StandardDeviation(this double[] data) {
            // ensure that data is not an empty array.
            if (data.Length == 0) {
                // An empty array gives 0, not NaN.
                return 0;
            }

            double avg = data.Average();
            double sum = 0;

            foreach (double d in data) {
                sum += System.Math.Pow(d - avg, 2);
            }
            // This is the population deviation, dividing by n rather than n - 1. Example: {2, 4}
            // has mean 3 and squared sum 2, so the result is Sqrt(2 / 2) = 1.
            return System.Math.Sqrt(sum.SafeDivide(data.Length));
        }

        /// <summary>
        /// The file does not import System.Linq, so data.Average() in StandardDeviation binds to
        /// this method. An empty array gives 0.
        /// </summary>
        public static double Average(this double[] data) {
            if (data.Length == 0) {
                return 0;
            }

            double avg = 0;
            foreach (var d in data) {
                avg += d;
            }
            return avg.SafeDivide(data.Length);
        }

        /// <summary>
        /// Divides two number but catches any happenstance of a division by zero
        /// </summary>
        /// <param name="value1">Dividend value.</param>
        /// <param name="value2">Divisor value.</param>
        /// <returns>result of doing the divison</returns>
        public static double SafeDivide(this double value1, double value2) {
            // A zero divisor gives 0 instead of Infinity or NaN, so 5 / 0 gives 0. A zero dividend
            // also short-circuits to 0.
            return (value1 == 0 || value2 == 0) ? 0 : value1 / value2;
        }
    }
}
