/*
 * Evaluates small path expressions against objects by reflection, to read values and to assign
 * them. An expression is either a quoted literal or a dot-separated chain of terms. Each term is a
 * property name, an indexed list property such as Lines[0], or a method call with no argument or
 * one string argument. GetValue and SetValue split the chain and walk it through Term, and
 * SetValue hands the final term to SetTerm. Methods missing from the type are then searched as
 * extension methods through TypeExtension.
 */
using Sage.Data.Exchange.SyveVik.Properties;
using Sage.Zenvato.Domain.Entities;
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Sage.Data.Exchange.SyveVik
{
    internal static class EntityExtension
    {
        /// <summary>
        /// Reads the owning company (107 names it Context) through non-public binding flags, since the entity does not
        /// expose it publicly.
        /// </summary>
        public static Company GetEmbeddedCompany(this Entity entity)
        {
            return (Company)entity.GetType().GetProperty("Context", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(entity, null);
        }
    }

    public static class ReflectionHelper
    {
        /// <summary>
        /// Matches a whole expression wrapped in double quotes and captures the text without the
        /// quotes.
        /// </summary>
        private static Regex LiteralExpression = new Regex(@"^""(.*)""$");
        /// <summary>
        /// Matches Name() or Name("arg"); the empty alternative allows a call with no argument,
        /// which leaves group 2 empty.
        /// </summary>
        private static Regex MethodExpression = new Regex(@"^(\w+)\((?:|""(.*)"")\)$");
        /// <summary>
        /// Matches Name[index] with a run of decimal digits as the index, e.g. Lines[2].
        /// </summary>
        private static Regex ListExpression = new Regex(@"^(\w+)\[(\d+)\]$");
        /// <summary>
        /// Matches a bare identifier of word characters only, so terms with brackets or parentheses
        /// fall through to the other patterns.
        /// </summary>
        private static Regex PropertyExpression = new Regex(@"^(\w+)$");

        /// <summary>
        /// Returns null for a null expression and the inner text for a quoted literal, without
        /// touching entity. Any other expression is read as a dot path from entity: "Customer.Name"
        /// reads Customer and then that object's Name.
        /// </summary>
        public static object GetValue(string expression, object entity)
        {
            if (expression == null)
            {
                return null;
            }
            else
            {
                Match matcher = LiteralExpression.Match(expression);
                if (matcher.Success)
                {
                    return matcher.Groups[1].Value;
                }
                else
                {
                    return GetDotExpression(expression, entity);
                }
            }
        }

        /// <summary>
        /// Every term but the last is read through Term to reach the owning object, and only the
        /// last term is written. Example: Address.City reads Address from entity, then sets City on
        /// it. A null expression does nothing.
        /// </summary>
        public static void SetValue(string expression, object entity, object value)
        {
            if (expression == null)
            {
                return;
            }
            else
            {
                String[] terms = expression.Split(new Char[] { '.' });
                object result = entity;
                for (int i = 0; i < terms.Length; ++i)
                {
                    string term = terms[i];
                    // An empty segment, as in A..B or a trailing dot, throws before the last term
                    // is reached, so nothing is assigned.
                    if (string.IsNullOrWhiteSpace(term))
                    {
                        throw new ArgumentException(string.Format(Resources.MissingTermInExpression, expression));
                    }
                    else
                    {
                        if (i < terms.Length - 1)
                        {
                            result = Term(term, result);
                        }
                        else
                        {
                            SetTerm(term, result, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads each term in turn and feeds each result into the next term. Once a step yields
        /// null, the walk stops and returns null, so a null intermediate object reads as null
        /// instead of throwing.
        /// </summary>
        private static object GetDotExpression(string expression, object entity)
        {
            String[] terms = expression.Split(new Char[] { '.' });
            object result = entity;
            foreach (string term in terms)
            {
                if (string.IsNullOrWhiteSpace(term))
                {
                    throw new ArgumentException(string.Format(Resources.MissingTermInExpression, expression));
                }
                else
                {
                    if (result == null)
                    {
                        break;
                    }
                    else
                    {
                        result = Term(term, result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The final term must be a plain property name; list indexes and method calls throw
        /// IllegalTerm.
        /// </summary>
        private static void SetTerm(string term, object entity, object value)
        {
            Type type = entity.GetType();
            Match matcher = PropertyExpression.Match(term);
            if (matcher.Success)
            {
                string propertyName = matcher.Groups[1].Value;
                // The first lookup sees only public properties declared on the runtime type
                // itself. The plain GetProperty fallback also finds public inherited ones, so a
                // property declared on the type is found before an inherited property of the same
                // name.
                var infoProperty = type.GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (infoProperty == null)
                {
                    infoProperty = type.GetProperty(propertyName);
                }
                if (infoProperty == null)
                {
                    throw new ArgumentException(string.Format(Resources.MissingProperty, term));
                }
                // Converts the value to the property's type, so a JSON number or string can fill
                // an int, decimal or similar property. A JSON value (what the verbs pass) converts
                // itself, nullable and enum types included.
                Type targetType = Nullable.GetUnderlyingType(infoProperty.PropertyType) ?? infoProperty.PropertyType;
                // Worked cases: null assigns null. For a value that is not a token, a nullable
                // property uses its underlying type, so a long 5 set on an int? property becomes
                // int 5. An enum target parses a string by member name or numeric text, and turns
                // any other value into the enum through Enum.ToObject.
                object converted = value == null ? null
                    : value is Newtonsoft.Json.Linq.JToken ? Convert.ChangeType(value, infoProperty.PropertyType)
                    : targetType.IsEnum ? (value is string ? Enum.Parse(targetType, (string)value) : Enum.ToObject(targetType, value))
                    : Convert.ChangeType(value, targetType);
                infoProperty.SetValue(entity, converted, null);
            }
            else
            {
                throw new ArgumentException(string.Format(Resources.IllegalTerm, term));
            }
        }

        /// <summary>
        /// Tries the property pattern first, then the indexed list, then the method call, and
        /// throws IllegalTerm when none of the three matches.
        /// </summary>
        private static object Term(string term, object entity)
        {
            Type type = entity.GetType();
            Match matcher = PropertyExpression.Match(term);
            if (matcher.Success)
            {
                string propertyName = matcher.Groups[1].Value;
                // Uses the same two-step lookup as SetTerm: declared members first, then inherited
                // ones.
                var infoProperty = type.GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if (infoProperty == null)
                {
                    infoProperty = type.GetProperty(propertyName);
                }
                if (infoProperty == null)
                {
                    throw new ArgumentException(string.Format(Resources.MissingProperty, term));
                }
                return infoProperty.GetValue(entity, null);
            }
            matcher = ListExpression.Match(term);
            if (matcher.Success)
            {
                // The list property is found by a plain public lookup and must implement IList; a
                // null list throws MissingList. Lines[2] returns the third element, and an index
                // past the end is left to the list's own indexer.
                IList list = (IList)type.GetProperty(matcher.Groups[1].Value).GetValue(entity, null);
                if (list == null)
                {
                    throw new ArgumentException(string.Format(Resources.MissingList, term));
                }
                else
                {
                    return list[System.Int32.Parse(matcher.Groups[2].Value)];
                }
            }
            matcher = MethodExpression.Match(term);
            if (matcher.Success)
            {
                string method = matcher.Groups[1].Value;
                string arg = matcher.Groups[2].Value;

                string parameterTypeName = null;
                if (!String.IsNullOrEmpty(arg))
                {
                    parameterTypeName = arg;
                }
                var isExtensionMethod = false;
                // The argument is always a string, so this looks for an instance method with no
                // parameters or exactly one string parameter.
                var infoMethod = type.GetMethod(method, parameterTypeName == null ? new Type[0] : new Type[] { parameterTypeName.GetType() });
                if (infoMethod == null) // try for an extension method
                {
                    isExtensionMethod = true;
                    // Falls back to an extension method found by name alone, whose first parameter
                    // must be exactly the entity's runtime type. For example, EndOfDayBalance() on
                    // an object whose runtime type is Account resolves to
                    // AccountExtensions.EndOfDayBalance.
                    infoMethod = type.GetExtensionMethod(method);
                }
                if (infoMethod == null)
                {
                    throw new ArgumentException(string.Format(Resources.MissingMethod, term));
                }
                else
                {
                    // Extension methods are static, so they are invoked with a null target and the
                    // entity as their first argument; instance methods are invoked on the entity
                    // itself.
                    if (string.IsNullOrWhiteSpace(arg))
                    {
                        if (isExtensionMethod)
                            return infoMethod.Invoke(null, new object[] { entity });
                        else
                            return infoMethod.Invoke(entity, null);
                    }
                    else
                    {
                        if (isExtensionMethod)
                            return infoMethod.Invoke(null, new object[] { entity, arg });
                        else
                            return infoMethod.Invoke(entity, new string[] { arg });
                    }
                }
            }
            throw new ArgumentException(string.Format(Resources.IllegalTerm, term));
        }
    }
}
