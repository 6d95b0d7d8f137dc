using System;

namespace SlingShot
{
    public static class Calculator
    {

        private static double r2d(double a)
        {
            return (180 / System.Math.PI) * a;
        }
        private static double d2r(double a)
        {
            return (System.Math.PI / 180) * a;
        }

        /// <summary>
        /// Adds or subtracts a single turn, so only inputs in [-360, 720) land in [0, 360). For
        /// example, -30 gives 330 and 370 gives 10.
        /// </summary>
        public static double UnsignedAngle(double angle)
        {
            if (angle < 0)
            {
                angle += 360;
            }
            else if (angle >= 360)
            {
                angle -= 360;
            }

            return angle;
        }


        /// <summary>
        /// Writes its results into currSvy and builds on prevSvy's TVD, NS and EW, so surveys must
        /// be processed in depth order.
        /// </summary>
        public static void Calculate(CRxSurveyData prevSvy, CRxSurveyData currSvy, bool bUseMetric)
        {
            double dogleg = 0.0,
			       Inc1 = 0.0, Inc2 = 0.0, Az1 = 0.0, Az2 = 0.0,
			       MD1 = 0.0, MD2 = 0.0, TVD1 = 0.0,
			       NS1 = 0.0,
			       EW1 = 0.0,
			       NewTVD = 0.0, NewNS= 0.0, NewEW = 0.0,
			       NewAz = 0.0, NewCDis = 0.0, NewVS = 0.0, NewDLS = 0.0,
			       PlaneDirection = 0.0, vRatio= 0.0, courseLength = 0.0;
	        double dLenFactor= 30.0;

	        //Get current and previous Azms/Incs/MDs and the plane direction from the current x-section
	        PlaneDirection = d2r(currSvy.Pdir);
	        Inc1 = d2r(prevSvy.inc);
	        Inc2 = d2r(currSvy.inc);
	        Az1 = d2r(prevSvy.azm);
	        Az2 = d2r(currSvy.azm);
	        MD1 = prevSvy.MD;
	        MD2 = currSvy.MD;
	        TVD1 = prevSvy.TVD;
	        NS1 = prevSvy.NS;
	        EW1 = prevSvy.EW;

	        //Calculate MD, DL, new TVD, NS, and EW
	        courseLength = MD2 - MD1;
	        // Dogleg angle in radians between the two survey directions. Rounding can push the cosine
	        // of two equal directions just above 1, where Acos gives NaN, so it is held at 1.
	        dogleg = System.Math.Acos(System.Math.Min(1.0, System.Math.Cos(Inc1) * System.Math.Cos(Inc2) + System.Math.Sin(Inc1) * System.Math.Sin(Inc2) * System.Math.Cos(Az2 - Az1)));
            
	        // Dogleg severity is per 30 m in metric and per 100 ft otherwise. For example, 0.05
	        // rad over 15 m gives 0.1 rad per 30 m, stored as about 5.73 degrees.
	        if (bUseMetric == true)
                dLenFactor = 30.0;
	        else
                dLenFactor = 100.0;

            //Calculate MD, DL, new TVD, NS, and EW
            if (courseLength != 0)
                NewDLS = dogleg * dLenFactor / courseLength;
	        else
		        NewDLS = 0;

            // Minimum curvature ratio. Its limit at zero dogleg is 1, which also avoids dividing
            // by zero. For example, a dogleg of 0.1 rad gives about 1.00083.
            if (dogleg !=0)
                vRatio = 2 / dogleg * System.Math.Tan(dogleg / 2);
            else
                vRatio = 1;

	        NewTVD = TVD1 + (courseLength / 2 * (System.Math.Cos(Inc1) + System.Math.Cos(Inc2))) * vRatio;
	        NewNS = NS1 + (courseLength / 2 * (System.Math.Sin(Inc1) * System.Math.Cos(Az1) + System.Math.Sin(Inc2) * System.Math.Cos(Az2))) * vRatio;
	        NewEW = EW1 + (courseLength / 2 * (System.Math.Sin(Inc1) * System.Math.Sin(Az1) + System.Math.Sin(Inc2) * System.Math.Sin(Az2))) * vRatio;

	        //Calculate Closure Direction and Distance
	        if (NewNS != 0)
		        NewAz = System.Math.Atan(NewEW/NewNS);

	        // Shifts the atan result by quadrant: a positive NS with EW of zero or more keeps it,
	        // so due north gives 0, a positive NS with negative EW gives a value below 2π and a
	        // negative NS gives a value near π.
	        if (NewNS == 0)
		        NewAz = 0;
        	else if (NewNS > 0 && NewEW >= 0)
		        NewAz = System.Math.Atan(NewEW/NewNS);
	        else if (NewNS > 0 && NewEW < 0)
		        NewAz = 2*System.Math.PI + System.Math.Atan(NewEW/NewNS);
	        else
		        NewAz = System.Math.PI  + System.Math.Atan(NewEW/NewNS);

	        // At zero closure direction the sine is zero, so NS is used as the distance.
	        if (NewAz != 0)
		        NewCDis = System.Math.Abs(NewEW/System.Math.Sin(NewAz));
	        else
		        NewCDis = NewNS;

	        //calculate Vertical Section
	        NewVS =  NewCDis * System.Math.Cos(NewAz - PlaneDirection);

	        //Enter Results to Curr Survey record
	        currSvy.DLS = r2d(NewDLS);
	        currSvy.TVD = NewTVD;
	        currSvy.NS = NewNS;
	        currSvy.EW = NewEW;
	        currSvy.Cdir = r2d(NewAz);
	        currSvy.Cdis = NewCDis;
	        currSvy.VS = NewVS;

            // Uses the stored inclinations in degrees. For example, 10 to 13 degrees over 30 ft
            // gives 10 degrees per 100 ft. A zero-length course gives 0.
            currSvy.BuildRate = courseLength != 0
                                ? (currSvy.inc - prevSvy.inc) 
                                * dLenFactor
                                / courseLength
                                : 0;

            // The azimuth change is taken the short way round, in [-180, 180): 359 to 1 degrees
            // turns 2 degrees, not -358.
            currSvy.TurnRate = courseLength != 0
                                ? (UnsignedAngle(currSvy.azm - prevSvy.azm + 180) - 180)
                                * dLenFactor
                                / courseLength
                                : 0;
        }

        
    }

    public class SensorData
    {
        public double Gx;
        public double Gy;
        public double Gz;
        public double Hx;
        public double Hy;
        public double Hz;
        public double Temp;
        public int Survey;
        public double GRadial;

    }
    
    public class CRxSurveyData
    {
        public int nSurveyShotID;
        public double MD;
        public double inc;
        public double azm;
        public double TVD;
        public double NS;
        public double EW;
        public double DLS;
        public double Cdir;
        public double Cdis;
        public double VS;
        public double Pdir;
        public String ProbeSN;
        public double Toolface;
        public double ToolfaceOffset;
        public double Temperature;
        public string Time;

        public Double GTF;
        public Double MTF;
        public Double HTot;
        public Double GTot;
        public Double Dip;
        
        public double BuildRate;

        public double TurnRate;


        /// <summary>
        /// True only when all ten values are nonzero.
        /// </summary>
        public bool IsNotZero
        {
            get
            {
                return 
                    MD!=0 
                    && inc != 0 
                    && azm != 0
                    && TVD !=0
                    && NS!=0
                    && EW!=0
                    && DLS!=0
                    && Cdir!=0
                    && Cdis!=0
                    && VS!=0;
            }
        }

        /// <summary>
        /// GTF, MTF, HTot, GTot, Dip and Time are not copied.
        /// </summary>
        public void Copy(CRxSurveyData cIn)
        {
            this.nSurveyShotID = cIn.nSurveyShotID;
            this.MD = cIn.MD;
            this.inc = cIn.inc;
            this.azm = cIn.azm;
            this.TVD = cIn.TVD;
            this.NS = cIn.NS;
            this.EW = cIn.EW;
            this.DLS = cIn.DLS;
            this.Cdir = cIn.Cdir;
            this.Cdis = cIn.Cdis;
            this.VS = cIn.VS;
            this.Pdir = cIn.Pdir;
            this.ProbeSN = cIn.ProbeSN;
            this.Toolface = cIn.Toolface;
            this.ToolfaceOffset = cIn.ToolfaceOffset;
            this.Temperature = cIn.Temperature;
            this.BuildRate = cIn.BuildRate;
            this.TurnRate = cIn.TurnRate;
        }
    }
}
