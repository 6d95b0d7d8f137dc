using System;

namespace Jalrono.Util.Attributes {
    /// <summary>
    /// Custom attribute to allow embedding of the build date into an assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyBuildDate : Attribute {

        private readonly DateTime _buildDate;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AssemblyBuildDate(int year, int month, int day) {
            // DateTime validates the parts, so an impossible date such as month 13 throws
            // ArgumentOutOfRangeException; the time is always midnight.
            _buildDate = new DateTime(year, month, day);
        }

        /// <summary>
        /// The build date as it was assigned.
        /// </summary>
        public DateTime BuildDate {
            get {
                return _buildDate;
            }
        }
    }
}
