/*
 * Extension helpers for enums: mapping a display string back to a member through the
 * DisplayAttribute on its field (and, in one overload, DescriptionAttribute), parsing names, and
 * treating values as bit sets converted to long for the Has, Is, Add and Remove operations.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace Jalrono.Util
{
    public static class EnumExtension
    {
        public static string GetName<T>(this T value)
        {
            return Enum.GetName(typeof(T), value);
        }

        public static T GetEnum<T>(this string displayValue, T defaultValue)
        {
            // Members are checked in declaration order with exact, case-sensitive comparison, so
            // the first member whose display text matches wins.
            foreach (T val in Enum.GetValues(typeof(T)))
            {
                DisplayAttribute[] attributes =
                    (DisplayAttribute[])
                    typeof(T).GetField(val.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

                if (attributes.Length > 0 && attributes[0].Display == displayValue)
                    return val;
            }

            return defaultValue;
        }

        public static T GetEnum<T>(this string displayValue) where T : new()
        {
            foreach (T val in Enum.GetValues(typeof(T)))
            {
                DisplayAttribute[] attributes =
                    (DisplayAttribute[])
                    typeof(T).GetField(val.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

                if (attributes.Length > 0 && attributes[0].Display == displayValue)
                    return val;

                // The description is consulted only for members that have no DisplayAttribute at
                // all.
                if (attributes.Length == 0)
                {
                    var descriptionAttributes =
                        (DescriptionAttribute[])
                        typeof(T).GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (descriptionAttributes.Length > 0 && descriptionAttributes[0].Description == displayValue)
                        return val;
                }
            }

            // For an enum default(T) is the zero value, so with no match this returns the member
            // numbered 0, or an unnamed 0 if none exists.
            return default(T) != null ? default(T) : new T();
        }

        public static T ParseEnum<T>(this string enumValue) where T : new()
        {
            // Matching ignores case; an unknown name makes Enum.Parse throw.
            return (T)Enum.Parse(typeof(T), enumValue, true);
        }

        public static bool Has<T>(this System.Enum type, T value)
        {
            try
            {
                // True when every bit of value is set: with type 6 (binary 110), value 2 gives 6 &
                // 2 = 2, so true, while value 1 gives 0, so false; a value of 0 is always
                // contained.
                return (Convert.ToInt64(type) & Convert.ToInt64(value)) == Convert.ToInt64(value);
            }
            catch
            {
                // Any conversion failure is reported as not contained rather than thrown.
                return false;
            }
        }

        public static bool Is<T>(this System.Enum type, T value)
        {
            try
            {
                return Convert.ToInt64(type) == Convert.ToInt64(value);
            }
            catch
            {
                return false;
            }
        }

        public static T Add<T>(this System.Enum type, T value)
        {
            try
            {
                // Both operands go through long so their bits can be combined, and the result is
                // turned back into T; failures are rethrown as ArgumentException naming T.
                return (T)Enum.ToObject(typeof(T), type.ChangeType<long>() | value.ChangeType<long>());
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format("Could not add value to enumerated type '{0}'.", typeof(T).Name), ex);
            }
        }

        public static T Remove<T>(this System.Enum type, T value)
        {
            try
            {
                return (T)Enum.ToObject(typeof(T), type.ChangeType<long>() & ~value.ChangeType<long>());
            }
            catch (Exception ex)
            {
                throw new ArgumentException(
                    string.Format("Could not remove value from enumerated type '{0}'.", typeof(T).Name), ex);
            } 

        }

    }
}
