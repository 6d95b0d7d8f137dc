/*
 * Result codes whose positive values match HTTP status numbers, plus Unknown and None.
 */
namespace Jalrono.Util.Web {
  public enum StatusCode {
    Unknown = 0,
    None = -1,
    Ok = 200,
    NotFound = 404,
    ServerError = 500
  }

}
