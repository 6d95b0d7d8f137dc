using Jalrono.Util.Math;
using Xunit;

public class MathTests
{
    [Fact]
    public void AnglesConvertAndWrap()
    {
        Assert.Equal(180, System.Math.PI.r2d(), 10);
        Assert.Equal(System.Math.PI / 2, 90.0.d2r(), 10);
        Assert.Equal(330, (-30.0).UnsignedAngle());
        Assert.Equal(5, 725.0.UnsignedAngle());
        Assert.Equal(30, 340.0.DifferenceBetweenAngles(10));
        Assert.Equal(-20, 10.0.DifferenceBetweenAngles(350));
    }

    [Fact]
    public void RoundingFollowsPrecisionAndStep()
    {
        Assert.Equal(3.15, 3.141.RoundUp(2), 10);
        Assert.Equal(-3.15, (-3.141).RoundDown(2), 10);
        Assert.Equal(3.5, 3.45.RoundToStep(0.25));
        Assert.Equal(-0.5, (-0.375).RoundToStep(0.25));
        Assert.Equal(4, 3.2.RoundToStep(1, eStepType.Before));
        Assert.Equal(3, 3.0.RoundToStep(1, eStepType.Before));
        Assert.Equal(3, 3.2.RoundToStep(1, eStepType.After));
        Assert.Equal(3.35, 3.45.RoundToStep(0.25, eStepType.Centered, 6, 0.1));
        Assert.Equal(11, 12.0.RoundToStep(5, eStepType.Centered, 6, 1));
        Assert.Equal(1.23, 1.23.RoundToStep(0));
        Assert.Null(((double?)null).RoundToStep(0.5));
    }

    [Fact]
    public void LooseEqualsUsesBucketsOrSlop()
    {
        Assert.True(1.0001.LooseEquals(1.0009));
        Assert.False(1.0.LooseEquals(1.0001));
        Assert.True(0.0.LooseEquals(0.5, 0.5));
        Assert.False(0.0.LooseEquals(0.6, 0.5));
    }

    [Fact]
    public void StandardDeviationAndSafeDivide()
    {
        Assert.Equal(1, new[] { 2.0, 4.0 }.StandardDeviation());
        Assert.Equal(0, new double[0].StandardDeviation());
        Assert.Equal(0, 5.0.SafeDivide(0));
        Assert.Equal(2.5, 5.0.SafeDivide(2));
    }
}
