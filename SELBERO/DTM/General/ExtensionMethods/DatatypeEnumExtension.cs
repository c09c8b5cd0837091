/*
 * Returns an enum value's Description attribute text, or the value's ToString text when it has no
 * such attribute.
 */
using System;
using System.ComponentModel;

namespace SELBERO.DTM.General.ExtensionMethods
{
    public static class DatatypeEnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            string retval = "";
            DescriptionAttribute descAttr;

            // Undefined or combined values, such as (SomeEnum)7 or a flags value "A, B", match no
            // field of that name, so field is null and that ToString text is returned.
            var field = value.GetType().GetField(value.ToString());
            descAttr = field == null ? null : Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            if (descAttr == null)
            {
                retval = value.ToString();
            }
            else
            {
                retval = descAttr.Description;
            }

            return retval;
        }
    }
}
