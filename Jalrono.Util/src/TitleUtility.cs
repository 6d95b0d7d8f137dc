using System.Linq;

namespace Jalrono.Util
{
	public static class TitleUtility
	{
		/// <summary>
		/// Joins the non-empty parts with the separator: "2 years", "70 days" gives "2 years, 70
		/// days", and no parts give "".
		/// </summary>
		public static string GetPrePostTitleCustom(string separator, params string[] parts)
		{
			return string.Join(separator, parts.Where(p => !string.IsNullOrEmpty(p)));
		}
	}
}
