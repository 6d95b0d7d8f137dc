/*
 * Defines three report kinds, each with an explicit integer value.
 */
using System.Drawing.Printing;

namespace SlingShot
{
    public enum ReportType
    {
        /// <summary>
        /// Explicit numbers keep each value fixed if members are reordered.
        /// </summary>
        Survey = 0,
        Coring = 1,
        Mining = 2
    }
}
