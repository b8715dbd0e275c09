using System;
using System.Data;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Common helper methods for some technical tasks like comparing to arrays or cloning arrays.
    /// Only tested for the needs of the SData library, some features like full cloning of arrays will necessarily not be entirely
    /// successful if they contain object references to other objects.
    /// </summary>
    [Serializable]
    public static class Helpers
    {        
        #region Method that performs null check on parameters
        /// <summary>
        /// If the object is null; throw a standard ArgumentNullException.
        /// </summary>
        /// <param name="variable">The variable to check for null-ness</param>
        /// <param name="variableName">The name of the variable to include in any exceptions we throw</param>
        public static void CheckForNullReference(object variable, string variableName)
        {
            if (variable == null)
                throw new ArgumentNullException(variableName);
        }
        #endregion Method that performs null check on parameters

        #region Methods for special arrays types
        /// <summary>
        /// Compares two arrays for equality.
        /// NOT intended for multidimensional arrays, reference only single dimensional arrays.
        /// </summary>
        /// <typeparam name="T">Array element type.</typeparam>
        /// <param name="array1">First array</param>
        /// <param name="array2">Second array</param>
        /// <returns>True when they are the same length and contain the same elements.</returns>
        /// <returns>False when they are different lengths or contain different elements.</returns>
        public static bool AreArraysEqual<T>(T[] array1, T[] array2)
        {
            // Neither array may be null. Two empty arrays are equal.
            bool result = (array1.Length == array2.Length);
            // The loop body is empty. Each step compares one pair with the default comparer and
            // stops at the first difference.
            for (int i = 0; result && i < array1.Length; result = EqualityComparer<T>.Default.Equals(array1[i], array2[i]), i++) ;
            return result;
        }

        /// <summary>
        /// Arrays are compared element by element, recursing into nested arrays. Anything else goes
        /// to object.Equals, so two nulls are equal.
        /// </summary>
        public static bool AreObjectValuesEqual(object obj1, object obj2)
        {
            Array array1 = obj1 as Array;
            Array array2 = obj2 as Array;

            // Both must be arrays. When only one is an array, object.Equals decides.
            if ((null != array1) && (null != array2))
            {
                bool result = (array1.Length == array2.Length);
                for (int i = 0; result && i < array1.Length; i++)
                {
                    result = AreObjectValuesEqual(array1.GetValue(i), array2.GetValue(i));
                }
                return result;
            }
            return object.Equals(obj1, obj2);
        }

        /// <summary>
        /// Formats one parameter value for DumpCommandAndParameters.
        /// </summary>
        private static string ParamToString(object value)
        {
            string result = string.Empty;
            bool resultCompleted = false;

            if (value == null)
            {
                resultCompleted = true;
                result = "NULL";
            }
            else
            {
                System.Type type = value.GetType();

                if (type == typeof(string))
                {
                    resultCompleted = true;
                    result = string.Format(@"'{0}'", value);
                }
                else if (type.IsArray)
                {
                    Array array = value as Array;
                    // A 16-element byte array is shown as a Guid. The check on element 0 also lets
                    // through an object array holding bytes.
                    if ((null != array) && (16 == array.Length) && (typeof(byte) == array.GetValue(0).GetType()))
                    {
                        try
                        {
                            // That object array fails this cast and falls back to ToString.
                            byte[] array16 = (byte[])value;
                            Guid guid = new Guid(array16);
                            result = guid.ToString();
                            resultCompleted = true;
                        }
                        catch (InvalidCastException)
                        {
                        }
                    }
                }
            }
            // Other arrays print their type name through ToString, for example System.Int32[].
            if (false == resultCompleted)
            {
                // fallback just call to string on the object
                result = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Private helper method for explicitly unrolling and cloning an array for certain special
        /// cases. This is useful in cases where we need to clone an array of objects.
        /// Only works for single dimensional arrays like 2D arrays can be represented as arrays of
        /// of single dimensional arrays.
        /// </summary>
        /// <typeparam name="T">Type of array we are copying.</typeparam>
        /// <param name="arrayToCopy">Array we are copying.</param>
        /// <returns>Newly alloted array containing a clone of each element from the original array.</returns>
        public static T[] DeepCopyArrayUsingClone<T>(T[] arrayToCopy) where T : ICloneable
        {
            // Each element's own Clone decides how deep the copy goes. A null element throws.
            T[] result = new T[arrayToCopy.Length];
            for (int x = 0; x < arrayToCopy.Length; x++)
                result[x] = (T)arrayToCopy[x].Clone();
            return result;
        }
        #endregion Methods for special arrays types
        
        #region Private static members for interface with tracing framework
        /// <summary>
        /// Returns a string with the command text and the values of its parameters. For a stored procedure
        /// a CALL statement with the parameter values is returned, otherwise each '?' placeholder in the
        /// command text is replaced by the value of the corresponding parameter.
        /// </summary>
        /// <param name="cmd">The command to format.</param>
        /// <returns>The command text with the parameter values filled in.</returns>
        public static string DumpCommandAndParameters(System.Data.IDbCommand cmd)
        {
            // A command with no parameters returns its text unchanged.
            string result = cmd.CommandText;

            if (0 != cmd.Parameters.Count)
            {
                if (System.Data.CommandType.StoredProcedure == cmd.CommandType)
                {
                    System.Text.StringBuilder stb = new System.Text.StringBuilder();

                    // For example, a procedure P with values 5 and null gives CALL P(5,NULL).
                    stb.AppendFormat("CALL {0}(", cmd.CommandText);

                    for (int i = 0; i < cmd.Parameters.Count; i++)
                    {
                        if (0 != i)
                            stb.Append(',');

                        System.Data.IDbDataParameter dataParameter = (System.Data.IDbDataParameter)cmd.Parameters[i];
                        
                        stb.Append(ParamToString(dataParameter.Value));
                    }

                    stb.Append(')');

                    result = stb.ToString();
                }
                else
                {
                    // Each '?' is filled by position. For example, "a=? and b=?" with 5 and "x"
                    // gives "a=5 and b='x'".
                    int qmIndex = result.IndexOf('?');


                    if (-1 != qmIndex) // don't bother if there are no parameters
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(result);

                        // Placeholders beyond the parameter count stay as '?', and parameters
                        // beyond the placeholders are not shown.
                        for (int i = 0; qmIndex < sb.Length && i < cmd.Parameters.Count; i++)
                        {
                            System.Data.IDbDataParameter dataParameter = (System.Data.IDbDataParameter)cmd.Parameters[i];
                            // After the replacement, qmIndex points at the inserted text, and the
                            // scan below moves it on to the next '?'.
                            sb.Replace(@"?", ParamToString(dataParameter.Value), qmIndex, 1);

                            // now skip to the next ?
                            for (; qmIndex < sb.Length && sb[qmIndex] != '?'; qmIndex++) ; // empty loop body to advance the counter
                        }
                        result = sb.ToString();
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
