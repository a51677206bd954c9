/*
 * Adds Description to any enum value. It scans the enum type's public fields for one whose name
 * matches the value's name, ignoring case, and returns that field's DescriptionAttribute text, or
 * an empty string when nothing matches.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace SolviTec.StaniceData
{
    public static class Extensions
    {
        public static string Description(this Enum @enum)
        {
            string description = string.Empty;
            var fieldsInfo = @enum.GetType().GetFields();
            foreach (FieldInfo fi in fieldsInfo)
            {
                // A combined flags value or an undefined number yields a ToString that matches no
                // field name, so the result is empty.
                if (
                    Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) is DescriptionAttribute attribute &&
                    fi.Name.Equals(@enum.ToString(), StringComparison.InvariantCultureIgnoreCase)
                   )
                {
                    description = attribute.Description;
                    break;
                }
            }
            return description;
        }
    }
}
