/*
 * Reads and writes object properties by name as text, using the shared conversions. Reads format a
 * property's value for a form. Writes take an imported value, convert its text to the property's
 * type and store it. The Type overloads only look up the public property by name and hand it to
 * the PropertyInfo overloads, which do the work.
 */
using System;
using System.Reflection;


namespace Bratalin.NuForms
{
    public static class TypeExtensions
    {

        public static string GetValueAsNuFormFormattedString( this Type type,
                                                                      object dataSource,
                                                                      string property )
        {
            // Only public properties can be found this way, and the name must match exactly.
            PropertyInfo pi = type.GetProperty( property );

            return pi.GetValueAsNuFormFormattedString( dataSource );

        }

        public static void SetValueFromStringImportSource( this Type type,
                                                           object dataObject,
                                                           string property, 
                                                           object value )
        {
            PropertyInfo pi = type.GetProperty( property );

            pi.SetValueFromStringImportSource( dataObject, value );

        }


        #region PropertyInfo Extensions

        public static string GetValueAsNuFormFormattedString( this PropertyInfo propertyInfo,
                                                              object dataSource )
        {
            // The value is read without index arguments, so this suits ordinary properties;
            // decimals come out as "0.00" text and bools as "X" or empty.
            return FormDataTypeConversions.ToString( propertyInfo.GetValue( dataSource, null ) );

        }

        /// <summary>
        /// The target type decides the conversion: decimal and bool properties get the parsed text,
        /// and any other property is given a string.
        /// </summary>
        public static void SetValueFromStringImportSource( this PropertyInfo propertyInfo,
                                                           object dataObject, 
                                                           object value )
        {
            Type type = propertyInfo.PropertyType;

            // Any exception here is swallowed, so a failed write leaves the property as it was; a
            // null value for a decimal or bool property fails at ToString and is skipped this way.
            try
            {
                if( type == typeof( decimal ) )
                {
                    // The value is first turned into text and then parsed, so "12.5" stores 12.5m
                    // and unreadable text stores 0.
                    propertyInfo.SetValue( dataObject, FormDataTypeConversions.ToDecimal( value.ToString() ), null );

                }
                else if( type == typeof( bool ) )
                {
                    // Text such as "no", "0" or an empty string stores false, and any other text
                    // stores true.
                    propertyInfo.SetValue( dataObject, FormDataTypeConversions.ToBool( value.ToString() ), null );

                }
                else
                {
                    // A null value stores an empty string instead.
                    if( value == null )
                    {
                        propertyInfo.SetValue( dataObject, "", null );

                    }
                    else 
                    {
                        // The value's own text is stored, so this works only for properties that
                        // can hold a string.
                        propertyInfo.SetValue( dataObject, FormDataTypeConversions.ToString( value.ToString() ), null );

                    }

                }

            }
			catch
			{}
			
        }
        #endregion

    }

}
