/*
 * Turns loosely typed values into a form's text, bool and decimal forms. Each method maps null to
 * a default, and any exception raised while converting also yields that default: an empty string,
 * false or 0.
 */
using System;

namespace Bratalin.NuForms
{
    public static class FormDataTypeConversions
    {

        public static string ToString( object value )
        {
            try
            {
                if( value == null )
                {
                    return "";

                }
                else if( value.GetType() == typeof( decimal ) )
                {
                    // Decimals always get two places in the current culture's format, so 3.456m
                    // becomes "3.46" and 5m becomes "5.00".
                    return ( ( decimal )value ).ToString( "0.00" );

                }
                else if( value.GetType() == typeof( bool ) )
                {
                    // A true value becomes "X", as for a ticked box, and false becomes an empty
                    // string.
                    return ( bool )value ? "X" : "";

                }
                else
                {
                    return value.ToString();

                }

            }
            catch( Exception )
            {
                return "";

            }

        }


        public static bool ToBool( object value )
        {
            try
            {
                if( value == null )
                {
                    return false;

                }
                else if( value.GetType() == typeof( string ) )
                {
                    // The text is trimmed and lowercased before the check, so " No " counts as
                    // "no" and gives false.
                    string sValue = value.ToString().ToLower().Trim();
                    // Only an empty string, "0", "false", "n" or "no" gives false; any other text
                    // is true, so "yes", "1" and even "off" all give true.
                    return ( sValue != ""
                             &&
                             sValue != "0"
                             &&
                             sValue != "false"
                             &&
                             sValue != "n"
                             &&
                             sValue != "no"
                           );

                }
                else
                {
                    // Other values must print as "True" or "False" for bool.Parse to accept them;
                    // an int 1 prints "1", fails to parse and so gives false.
                    return bool.Parse( value.ToString() );

                }

            }
            catch( Exception )
            {
                return false;

            }

        }


        public static decimal ToDecimal( object value )
        {
            try
            {
                if( value == null )
                {
                    return 0M;

                }
                // Strings are parsed in the current culture, so "12.50" gives 12.50m where the
                // period is the decimal separator, and text such as "abc" falls to the catch and
                // gives 0.
                return Convert.ToDecimal( value );

            }
            catch( Exception )
            {
                return 0M;

            }

        }

    }

}
