/*
 * Toolface reference choice, Gravity or Magnetic, with fixed integer values.
 */
namespace Jalrono.Util.Enums {
    public enum eToolfaceMode {
        Gravity = 0,
        Magnetic = 1
    }
}
