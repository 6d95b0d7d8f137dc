/*
 * Three step placements, Centered, Before and After, numbered 0 to 2.
 */
namespace Jalrono.Util.Math {
  public enum eStepType {
    Centered = 0,
    Before = 1,
    After = 2
  }
}
