using System;

namespace Jalrono.Util
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Convert.ChangeType to T; an enum value gives its number.
        /// </summary>
        public static T ChangeType<T>(this object value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
