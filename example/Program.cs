using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Jalrono.Util;
using SlingShot;

namespace SlingShotExample
{
    /// <summary>
    /// Reads survey stations (MD, inclination, azimuth, one a line) from /file:PATH and prints each
    /// one computed by minimum curvature; /metric gives dogleg severity per 30 m.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Hashtable arguments = CommandLine.Parse(args);
            if (!arguments.ContainsKey("file"))
            {
                Console.Error.WriteLine("Usage: SlingShotExample /file:PATH [/metric]");
                return 1;
            }

            bool metric = arguments.ContainsKey("metric");
            Console.WriteLine(Common.AppTitle);
            Console.WriteLine("{0,10} {1,10} {2,10} {3,10} {4,8} {5,10}", "MD", "TVD", "NS", "EW", "DLS", "VS");

            CRxSurveyData previous = new CRxSurveyData();
            foreach (string line in File.ReadAllLines((string)arguments["file"]))
            {
                string[] fields = line.Split(',');
                if (fields.Length < 3)
                    continue;

                CRxSurveyData current = new CRxSurveyData
                {
                    MD = double.Parse(fields[0], CultureInfo.InvariantCulture),
                    inc = double.Parse(fields[1], CultureInfo.InvariantCulture),
                    azm = double.Parse(fields[2], CultureInfo.InvariantCulture)
                };
                Calculator.Calculate(previous, current, metric);
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,10:F2} {1,10:F2} {2,10:F2} {3,10:F2} {4,8:F2} {5,10:F2}",
                    current.MD, current.TVD, current.NS, current.EW, current.DLS, current.VS));
                previous.Copy(current);
            }
            return 0;
        }
    }
}
