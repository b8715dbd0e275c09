/*
 * Turns enum types into display lists: each member gives its DescriptionAttribute text, or its
 * name when it has none. One builder pairs that text with the member's value converted to a chosen
 * numeric backing type for drop-down binding, and the other returns the texts alone. Both walk
 * Enum.GetValues in its order and call GetDescription once per member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Sage.Zenvato.DataTypes
{
    public class EnumDescriptions
    {
        public EnumDescriptions()
        {
        }

        // a Prefs drop down list will need might to contain
        //  its value in an integer or byte instead of the enum
        //  hence, BACKING_TYPE.
        public static List<KeyValuePair<BACKING_TYPE, String>> 
            GenerateDataSource<ENUM_TYPE, BACKING_TYPE>()
            where ENUM_TYPE : struct, IConvertible
            where BACKING_TYPE : struct, IConvertible
        {
            // Enum.GetValues returns members sorted by underlying value, so list order follows
            // numeric order rather than declaration order, and members sharing a value each
            // appear.
            Array theValues = Enum.GetValues(typeof(ENUM_TYPE));

            List<KeyValuePair<BACKING_TYPE, String>> resultList =
                new List<KeyValuePair<BACKING_TYPE, String>>();

            for (int i = 0; i < theValues.Length; ++i)
            {
                ENUM_TYPE theValue = (ENUM_TYPE)theValues.GetValue(i);

                // Convert.ChangeType goes through IConvertible, so a value outside the backing
                // type's range, such as 300 into byte, throws OverflowException.
                KeyValuePair<BACKING_TYPE, String> newItem =
                new KeyValuePair<BACKING_TYPE, string>(
                    (BACKING_TYPE)Convert.ChangeType(theValue, typeof(BACKING_TYPE)),
                    GetDescription(theValue as Enum));

                resultList.Add(newItem);
            }

            return resultList;
        }
        public static List<string> GenerateDataSource<ENUM_TYPE>()
            where ENUM_TYPE : struct, IConvertible
        {
            Array theValues = Enum.GetValues(typeof(ENUM_TYPE));

            List<string> resultList = new List<string>();

            for (int i = 0; i < theValues.Length; ++i)
            {
                ENUM_TYPE theValue = (ENUM_TYPE)theValues.GetValue(i);

                string description = GetDescription(theValue as Enum);

                resultList.Add(description);
            }

            return resultList;
        }

        public static String GetDescription(Enum value)
        {
            Type myType = value.GetType();
            // Looks up the enum field by name; a value matching no single member, such as a flag
            // combination or undefined number, has no field name, so GetField returns null and the
            // next step throws NullReferenceException.
            FieldInfo myFieldInfo = myType.GetField(value.ToString());
            DescriptionAttribute[] attributes = 
                (DescriptionAttribute[])myFieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Only the first DescriptionAttribute is used; with none, the member name is returned,
            // e.g. a member Pending without an attribute yields "Pending".
            if (attributes.Length == 0)
            {
                return value.ToString();
            }
            else
            {
                return attributes[0].Description;
            }
        }
    }
}
