/*
 * Checks the survey calculator against hand-worked values. Each station is computed from the one
 * before it, so results chain along the path from an all-default tie-in. It also checks angle
 * wrapping and, through ProgramTests.Run, the example program's printed table.
 */
using SlingShot;
using Xunit;

public class SlingShotTests
{
    /// <summary>
    /// Pdir 30 makes VS the closure projected onto 30°: 8.7045 × cos 30° = 7.5383 for the first
    /// station, and 19.4934 × cos 3.406° = 19.4590 for the second.
    /// </summary>
    private static CRxSurveyData Next(CRxSurveyData previous, double md, double inc, double azm, bool metric = false)
    {
        var station = new CRxSurveyData { MD = md, inc = inc, azm = azm, Pdir = 30 };
        Calculator.Calculate(previous, station, metric);
        return station;
    }

    [Fact]
    public void SurveyIsComputedStationByStation()
    {
        var tieIn = new CRxSurveyData();

        // Due north: 10 degrees of dogleg over 100 ft, ratio factor 2 / 0.174533 * tan(5°) = 1.002546.
        CRxSurveyData north = Next(tieIn, 100, 10, 0);
        Assert.Equal(99.4931, north.TVD, 4);
        Assert.Equal(8.7045, north.NS, 4);
        Assert.Equal(0, north.EW, 10);
        Assert.Equal(10, north.DLS, 6);
        Assert.Equal(0, north.Cdir, 6);
        Assert.Equal(8.7045, north.Cdis, 4);
        Assert.Equal(7.5383, north.VS, 4);
        Assert.Equal(10, north.BuildRate, 6);
        Assert.False(north.IsNotZero);

        // Turning east at 10 degrees: dogleg acos(cos²10° + sin²10° cos 90°) = 14.106°.
        CRxSurveyData east = Next(north, 200, 10, 90);
        Assert.Equal(198.4743, east.TVD, 4);
        Assert.Equal(17.4310, east.NS, 4);
        Assert.Equal(8.7265, east.EW, 4);
        Assert.Equal(14.1060, east.DLS, 4);
        Assert.Equal(26.5940, east.Cdir, 4);
        Assert.Equal(19.4934, east.Cdis, 4);
        Assert.Equal(19.4590, east.VS, 4);
        Assert.Equal(0, east.BuildRate, 6);
        Assert.Equal(90, east.TurnRate, 6);
        Assert.True(east.IsNotZero);

        var copy = new CRxSurveyData();
        copy.Copy(east);
        // The copy sits at the same depth, so this course has zero length; dogleg and build must
        // come out as exactly 0, and TVD must stay unchanged.
        CRxSurveyData same = Next(copy, 200, 10, 90);
        Assert.Equal(0, same.DLS);
        Assert.Equal(east.TVD, same.TVD, 10);
        Assert.Equal(0, same.BuildRate);

        // Metric scales the dogleg to 30 units of length instead of 100, so 10° per 100 becomes 3.
        Assert.Equal(3, Next(tieIn, 100, 10, 0, true).DLS, 6);

        // At 12 degrees the cosine of the dogleg between equal directions rounds to just above 1.
        CRxSurveyData straight = Next(Next(tieIn, 100, 12, 45), 200, 12, 45);
        Assert.Equal(0, straight.DLS);
        Assert.Equal(197.0853, straight.TVD, 4);

        // From 359° to 1° the turn is taken across north as +2°, not as -358°.
        Assert.Equal(2, Next(Next(tieIn, 100, 10, 359), 200, 10, 1).TurnRate, 6);
    }

    [Fact]
    public void UnsignedAngleAddsOrTakesOneTurn()
    {
        // Results lie in [0, 360), so a full turn of 360 maps to 0.
        Assert.Equal(330, Calculator.UnsignedAngle(-30));
        Assert.Equal(10, Calculator.UnsignedAngle(370));
        Assert.Equal(0, Calculator.UnsignedAngle(360));
    }

    [Fact]
    public void ExamplePrintsTheTitleAndTheStations()
    {
        System.Tuple<int, string> run = ProgramTests.Run("SlingShotExample.exe", "/file:survey.csv");
        string[] lines = run.Item2.Split('\n');

        Assert.Equal(0, run.Item1);
        Assert.Equal("TEST DigiDrill SlingShotExample v2.1", lines[0]);
        // Spaces are collapsed so that the fourth line can be compared column by column with the
        // north station above, rounded to two places.
        Assert.Equal("100.00 99.49 8.70 0.00 10.00 8.70", string.Join(" ", lines[3].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
    }
}
