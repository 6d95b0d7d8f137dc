/*
 * Defines attributes that attach text (short display name, display name, category, formula) or a
 * type to code elements, and extension methods that read these text attributes, plus
 * DescriptionAttribute, from the field matching a value. The readers look up the field named by
 * value.ToString(), so they work for single named enum members and return an empty string when
 * that field lacks the attribute.
 */
using System;
using System.ComponentModel;

namespace Jalrono.Util
{
    #region Attributes

    /// <summary>
    /// Without AttributeUsage this and the next three attributes may be placed on any element but
    /// only once per element, so the readers take the first entry.
    /// </summary>
    public class ShortDisplayAttribute : Attribute
    {
        public ShortDisplayAttribute(string shortDisplay)
        {
            ShortDisplay = shortDisplay;
        }

        public string ShortDisplay { get; private set; }
    }


    /// <summary>
    /// EnumExtension.GetEnum matches on this attribute's Display text to turn a display string back
    /// into an enum member.
    /// </summary>
    public class DisplayAttribute : Attribute
    {
        public DisplayAttribute(string display)
        {
            Display = display;
        }

        public string Display { get; private set; }
    }

    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    public class FormulaAttribute : Attribute
    {
        public FormulaAttribute(string formula)
        {
            Formula = formula;
        }
        public string Formula { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class UserSelectableAttribute : Attribute
    {
        public UserSelectableAttribute(bool isselectable)
        {
            Selectable = isselectable;
        }
        public bool Selectable { get; private set; }
    }

    /// <summary>
    /// AllowMultiple lets one class list several supported types, each in its own attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SupportedTypeAttribute : Attribute
    {
        public SupportedTypeAttribute(Type type)
        {
            DataType = type;
        }

        public Type DataType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CurveInfoAttribute : Attribute
    {
        public CurveInfoAttribute(Type curveInfo)
        {
            CurveInfo = curveInfo;
        }

        public Type CurveInfo { get; private set; }
    }

    #endregion

    #region Attribute Extension

    public static class ObjectAttributeExtension
    {
        public static string GetDescription(this Object value)
        {
            // For a combined flags value or an unnamed number ToString yields no field name,
            // GetField returns null and the call throws.
            var attribute =
                (DescriptionAttribute[])
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attribute.Length > 0 ? attribute[0].Description : string.Empty;
        }

        public static string GetShortDisplay(this Object value)
        {
            var attribute =
                (ShortDisplayAttribute[])
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(ShortDisplayAttribute), false);

            return attribute.Length > 0 ? attribute[0].ShortDisplay : string.Empty;
        }

        public static string GetDisplay(this Object value)
        {
            var attribute =
                (DisplayAttribute[])
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);

            return attribute.Length > 0 ? attribute[0].Display : string.Empty;
        }

        public static string GetCategory(this Object value)
        {
            var attribute =
                (CategoryAttribute[])
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(CategoryAttribute), false);

            return attribute.Length > 0 ? attribute[0].Category : string.Empty;
        }

        public static string GetFormula(this Object value)
        {
            var attribute =
                (FormulaAttribute[])
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(FormulaAttribute), false);

            return attribute.Length > 0 ? attribute[0].Formula : string.Empty;
        }
    }

    #endregion
}
