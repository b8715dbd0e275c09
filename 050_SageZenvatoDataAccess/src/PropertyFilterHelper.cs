using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A helper class for constructing the where clause for PropertyFilter.
    /// </summary>
    public static class PropertyFilterHelper
    {
        /// <summary>
        /// Compose Where clause string from Object Model filter
        /// </summary>
        /// <param name="command">IDbCommand</param>
        /// <param name="filter">Property filter group.</param>
        /// <param name="columnDictionary">A dictionary of Enum to column name.</param>
        /// <param name="isFirstClause">Whether this is the first clause of the where statement.</param>
        /// <returns>Query string to query the Database.</returns>
        public static string ComposePropertyFilterGroup(
            IDbCommand command, PropertyFilterGroup filter, Dictionary<System.Enum, string> columnDictionary, bool isFirstClause)
        {
            // Tracks whether anything has been written yet; the first written piece gets the " AND
            // " joiner (unless isFirstClause) and the opening "((", later ones get ") AND (" or ")
            // OR (".
            bool firstFilter = true;
            StringBuilder clauseBuilder = new StringBuilder();
            string clause = string.Empty;
            // Filled by ComposePropertyFilter as an out parameter; its parameters must be added to
            // the command in the same order their "?" markers appear, since the placeholders are
            // positional.
            List<IDbDataParameter> whereParameterList = null;

            // We check for a filter on the group itself. We do not want an empty filter
            // to be treated as a true filter and thus we ignore it.
            if (!filter.IsEmpty)
            {
                //add where clause connecting filters
                if (!isFirstClause)
                    clauseBuilder.Append(" AND ");

                // A non-empty filter on the group itself is always in parenthesis.
                // This is to avoid semantic errors.
                clauseBuilder.Append("((");

                // We mark that we've already appended something since the first filter
                // need not be preceded by AND or OR.
                firstFilter = false;

                // Explicit call to ComposeFilter is used instead of virtual method calls.
                // This is to improve performance, since the method's implicit "this" parameter
                // is known at compile time.
                ComposePropertyFilter(filter, out clause, out whereParameterList, columnDictionary);

                // The group's own clause and its parameters are appended before any operand, which
                // keeps the "?" markers and the command's parameter list in the same order.
                clauseBuilder.Append(clause);

                for (int i = 0; i < whereParameterList.Count; i++)
                    command.Parameters.Add(whereParameterList[i]);
            }

            // Combine Operands
            for (int i = 0; i < filter.Operands.Count; i++)
            {
                // An operand may itself be a PropertyFilterGroup, which is handled by recursion
                // below.
                PropertyFilter operand = filter.Operands[i];

                // We check for an empty filter because we do not want to include it for
                // our purposes, and we want to avoid the AND or OR being dropped. A nested group
                // counts as empty when it has no filter of its own, so it is kept for its operands.
                if (!operand.IsEmpty || operand is PropertyFilterGroup)
                {
                    // We insert the operator if we've appended anything.
                    if (!firstFilter)
                    {
                        // An operand only gets a joiner when something was written before it. A
                        // Combination outside And and Or adds no joiner, leaving two clauses side
                        // by side.
                        switch (filter.Combination)
                        {
                            case PropertyFilterGroup.CombinationOperator.And:
                                clauseBuilder.Append(") AND (");
                                break;

                            case PropertyFilterGroup.CombinationOperator.Or:
                                clauseBuilder.Append(") OR (");
                                break;
                        }
                    }
                    else
                    {
                        //add where clause connecting filters
                        if (!isFirstClause)
                            clauseBuilder.Append(" AND ");

                        // A non-empty filter on the group itself is always in parenthesis.
                        // This is to avoid semantic errors.
                        clauseBuilder.Append("((");

                        // We mark that we've already appended something since the first filter
                        // need not be preceded by AND or OR.
                        firstFilter = false;
                    }

                    // We check whether the actual filter we're visiting is a group or not.
                    // Thus:
                    // We first dynamically downcast to determine which it is.
                    // We then explicitly call the correct Add method. This is to improve
                    // performance over virtual calls.
                    if (operand is PropertyFilterGroup)
                    {
                        // The nested group is passed true for isFirstClause so it does not add its
                        // own leading " AND "; it wraps itself in "((...))" and adds its
                        // parameters straight to the command.
                        clauseBuilder.Append(ComposePropertyFilterGroup(command, operand as PropertyFilterGroup, columnDictionary, true));
                    }
                    else
                    {
                        ComposePropertyFilter(operand, out clause, out whereParameterList, columnDictionary);
                        clauseBuilder.Append(clause);
                        for (int j = 0; j < whereParameterList.Count; j++)
                            command.Parameters.Add(whereParameterList[j]);
                    }
                }
            }

            // If we've appended a filter in the group itself, we need to close the pending parenthesis.
            if (!firstFilter)
                clauseBuilder.Append("))");

            // An empty group with only empty operands yields an empty string and adds no
            // parameters. Example: a non-empty group filter A with operands B and C combined by Or
            // gives "((A) OR (B) OR (C))".
            return clauseBuilder.ToString();
        }

        /// <summary>
        /// Compose clause segment for PropertyFilter
        /// </summary>
        /// <param name="filter">property filter.</param>
        /// <param name="clauseSegment">Output Clause.</param>
        /// <param name="clauseParameter">Output parameter.</param>
        /// <param name="columnDictionary">Column dictionary.</param>
        public static void ComposePropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter, Dictionary<System.Enum, string> columnDictionary)
        {
            // Dispatches on the runtime type. String and date/time filters have their own
            // composers; every other filter uses the generic path below.
            if (filter is StringPropertyFilter)
            {
                ComposeStringPropertyFilter(filter, out clauseSegment, out clauseParameter, columnDictionary);
            }
            else if (filter is DateTimePropertyFilter)
            {
                ComposeDateTimePropertyFilter(filter, out clauseSegment, out clauseParameter, columnDictionary);
            }
            else
            {
                clauseParameter = new List<IDbDataParameter>();
                // ColumnNameFromEnum returns null for an unmapped key, so the segment then starts
                // with no column name.
                clauseSegment = ColumnNameFromEnum(columnDictionary, filter.ComparisonData.Key);

                switch (filter.Comparison)
                {
                    case PropertyFilter.ComparisonOperator.Like:
                        clauseSegment += " LIKE ";
                        break;
                    case PropertyFilter.ComparisonOperator.EqualTo:
                        clauseSegment += " = ";
                        break;
                    case PropertyFilter.ComparisonOperator.GreaterThan:
                        clauseSegment += " > ";
                        break;
                    case PropertyFilter.ComparisonOperator.LessThan:
                        clauseSegment += " < ";
                        break;
                    case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                        clauseSegment += " <= ";
                        break;
                    case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                        clauseSegment += " >= ";
                        break;
                    case PropertyFilter.ComparisonOperator.In:
                        clauseSegment += " IN ";
                        break;
                    case PropertyFilter.ComparisonOperator.IsNull:
                        // IS NULL / IS NOT NULL takes no parameter; Not is applied here rather
                        // than by wrapping in NOT (...) below.
                        clauseSegment += " IS";
                        if (filter.Not)
                        {
                            clauseSegment += " NOT";
                        }

                        clauseSegment += " NULL ";
                        break;
                    default:
                        {
                            throw new System.InvalidOperationException("Unhandled PropertyFilter.ComparisonOperator encountered while constructing where clause.");
                        }
                }

                // Every comparison except Null binds its value through positional "?" parameters.
                if (filter.Comparison != PropertyFilter.ComparisonOperator.IsNull)
                {
                    // If the comparison is a list, format it accordingly
                    IList comparisonValue = filter.ComparisonData.Value as IList;

                    // If the value is not a list, simply append it
                    if (comparisonValue == null)
                    {
                        clauseSegment += "?";
                        clauseParameter.Add(CreateDbParameter(filter.ComparisonData.Value));
                    }
                    else
                    {
                        // Otherwise, append the delimited list
                        clauseSegment += "(";
                        // An IList value becomes one "?" per element, e.g. three items give
                        // "(?,?,?)". An empty list leaves only "(", and the trailing-comma removal
                        // then drops that bracket, giving "col IN )".
                        for (int i = 0; i < comparisonValue.Count; i++)
                        {
                            clauseSegment += "?,";
                            clauseParameter.Add(CreateDbParameter(comparisonValue[i]));
                        }

                        // Drops the trailing comma from the last "?," before closing the list.
                        clauseSegment = clauseSegment.Remove(clauseSegment.Length - 1) + ")";
                    }

                    if (filter.Not)
                    {
                        // The leading space keeps NOT from running into the text before it when
                        // segments are joined.
                        clauseSegment = string.Format(" NOT ({0})", clauseSegment);
                    }
                }
            }
        }

        /// <summary>
        /// Compose clause segment for instance of DateTimePropertyFilter.
        /// </summary>
        /// <param name="filter">Filter object</param>
        /// <param name="clauseSegment">clause segment generated</param>
        /// <param name="clauseParameter">clause parameter generated.</param>
        /// <param name="columnDictionary">property to database column map</param>
        private static void ComposeDateTimePropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter, Dictionary<System.Enum, string> columnDictionary)
        {
            // Builds a date/time expression that may be a column, NOW() or TIMESTAMPDIFF. It can
            // be followed by a comparison against one parameter.
            clauseParameter = new List<IDbDataParameter>();

            DateTimePropertyFilter dateTimefilter = filter as DateTimePropertyFilter;

            //first operand
            string operand0 = string.Empty;

            //second operand
            string operand1 = string.Empty;

            //parameter for timestampdiff
            string tsiParam = string.Empty;

            #region timestampdiff parameter
            // The SQL_TSI_* names are the interval keywords for TIMESTAMPDIFF; tsiParam stays
            // empty when no interval is required.
            if (dateTimefilter.IntervalRequired)
            {
                switch (dateTimefilter.Interval)
                {
                    case DateTimePropertyFilter.ComputeInterval.Year:
                        tsiParam = "SQL_TSI_YEAR";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Quarter:
                        tsiParam = "SQL_TSI_QUARTER";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Month:
                        tsiParam = "SQL_TSI_MONTH";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Week:
                        tsiParam = "SQL_TSI_WEEK";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Day:
                        tsiParam = "SQL_TSI_DAY";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Hour:
                        tsiParam = "SQL_TSI_HOUR";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Minute:
                        tsiParam = "SQL_TSI_MINUTE";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Second:
                        tsiParam = "SQL_TSI_SECOND ";
                        break;
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.Interval encountered while constructing where clause.");
                }
            }
            #endregion

            #region first operand
            // operand0 stays empty unless the filter asks for a first operand; with DateProperty
            // it is the whole expression.
            if (dateTimefilter.FirstOperandRequired)
            {
                operand0 += (ColumnNameFromEnum(columnDictionary, filter.ComparisonData.Key));
            }
            #endregion

            #region second operand
            if (dateTimefilter.SecondOperandRequired)
            {
                DateTimePropertyFilter.SecondOperandType kindOfSecondOperand = dateTimefilter.SecondOperandKind;
                switch (kindOfSecondOperand)
                {
                    case DateTimePropertyFilter.SecondOperandType.Property:
                        operand1 = ColumnNameFromEnum(columnDictionary, dateTimefilter.SecondOperandProperty);
                        break;
                    case DateTimePropertyFilter.SecondOperandType.Function:
                        List<IDbDataParameter> dbParams = null;
                        // A function second operand is composed by recursion. Its parameters are
                        // added before this filter's comparison parameter, matching the order of
                        // "?" in the final text.
                        ComposeDateTimePropertyFilter(dateTimefilter.SecondOperandFunction, out operand1, out dbParams, columnDictionary);
                        clauseParameter.AddRange(dbParams);
                        break;
                    case DateTimePropertyFilter.SecondOperandType.Value:
                        operand1 = "?";
                        clauseParameter.Add(CreateDbParameter(dateTimefilter.SecondOperandValue));
                        break;
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.SecondOperandKind encountered while constructing where clause.");
                }
            }
            #endregion

            #region filter function
            switch (dateTimefilter.Function)
            {
                case DateTimePropertyFilter.ScalarFunction.Now:
                    clauseSegment = " NOW()";
                    break;
                case DateTimePropertyFilter.ScalarFunction.TimeStampDifference:
                    // Example: Day, column "D" and a value operand give
                    // "TIMESTAMPDIFF(SQL_TSI_DAY,D,?)".
                    clauseSegment = string.Format("TIMESTAMPDIFF({0},{1},{2})", tsiParam, operand0, operand1);
                    break;
                case DateTimePropertyFilter.ScalarFunction.None:
                    clauseSegment = operand0;
                    break;
                default:
                    throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.ScalarFunction encountered while constructing where clause.");
            }
            #endregion

            #region comparison
            // With None, the expression is returned on its own, as when it is nested as a second
            // operand.
            if (filter.Comparison != PropertyFilter.ComparisonOperator.None)
            {
                #region comparison clause
                switch (filter.Comparison)
                {
                    case PropertyFilter.ComparisonOperator.EqualTo:
                        clauseSegment += " = ";
                        break;
                    case PropertyFilter.ComparisonOperator.GreaterThan:
                        clauseSegment += " > ";
                        break;
                    case PropertyFilter.ComparisonOperator.LessThan:
                        clauseSegment += " < ";
                        break;
                    case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                        clauseSegment += " <= ";
                        break;
                    case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                        clauseSegment += " >= ";
                        break;
                    case PropertyFilter.ComparisonOperator.IsNull:
                        clauseSegment += " IS";
                        if (filter.Not)
                        {
                            clauseSegment += " NOT";
                        }

                        clauseSegment += " NULL ";
                        break;
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.ComparisonOperator encountered while constructing where clause.");
                }
                #endregion

                if (filter.Comparison != PropertyFilter.ComparisonOperator.IsNull)
                {
                    // Unlike the generic path, the comparison value is always one parameter; lists
                    // are not expanded here.
                    clauseSegment += "?";
                    clauseParameter.Add(CreateDbParameter(filter.ComparisonData.Value));
                    if (filter.Not)
                    {
                        clauseSegment = string.Format(" NOT ({0})", clauseSegment);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Compose segment to be added to where clause for instance of StringPropertyFilter.
        /// </summary>
        /// <param name="filter">Instance of StringFilter.</param>
        /// <param name="clauseSegment">Clause Segment that gets added to where clause.</param>
        /// <param name="clauseParameter">List of parameters to be added to the query in case of parameterized query.</param>
        /// <param name="columnDictionary">The member to database column map.</param>
        private static void ComposeStringPropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter, Dictionary<System.Enum, string> columnDictionary)
        {
            // value starts as the raw comparison value; it is upper-cased for a case-insensitive
            // filter and rewritten for LIKE. It is bound in place of the raw value only when the
            // value is not a list.
            var value = filter.ComparisonData.Value;
            clauseParameter = new List<IDbDataParameter>();
            clauseSegment = ColumnNameFromEnum(columnDictionary, filter.ComparisonData.Key);

            //handle case insensitive comparison.
            if (!(filter as StringPropertyFilter).CaseSensitive)
            {
                // Case-insensitive matching upper-cases the column and a single string value, so
                // other operators compare UCASE(column) against the upper-cased value.
                clauseSegment = string.Format("UCASE({0})", clauseSegment);
                if (value is string)
                {
                    value = ((string)value).ToUpper();
                }
            }

            switch (filter.Comparison)
            {
                case PropertyFilter.ComparisonOperator.Like:
                    clauseSegment += " LIKE ";

                    // Wildcards are added only to string values. Example: Contains with "ab",
                    // case-insensitive, binds "%AB%".
                    if (filter.ComparisonData.Value.GetType() == typeof(string))
                    {
                        var Mode = (filter as StringPropertyFilter).Mode;
                        //find if other wild characters need to be added
                        switch (Mode)
                        {
                            case StringPropertyFilter.LikeComparisonMode.ExactMatch:
                                value = (string)filter.ComparisonData.Value;
                                break;
                            case StringPropertyFilter.LikeComparisonMode.BeginsWith:
                                value = (string)filter.ComparisonData.Value + "%";
                                break;
                            case StringPropertyFilter.LikeComparisonMode.Contains:
                                value = "%" + (string)filter.ComparisonData.Value + "%";
                                break;
                            case StringPropertyFilter.LikeComparisonMode.EndsWith:
                                value = "%" + (string)filter.ComparisonData.Value;
                                break;
                            default:
                                throw new System.InvalidOperationException(
                                    "Unhandled StringPropertyFilter.LikeComparisonMode encountered while constructing where clause.");
                        }
                    }

                    if (!(filter as StringPropertyFilter).CaseSensitive)
                    {
                        // This cast assumes value is a string; a non-string LIKE value that is
                        // case-insensitive throws InvalidCastException here.
                        value = ((string)value).ToUpper();
                    }

                    break;
                case PropertyFilter.ComparisonOperator.EqualTo:
                    clauseSegment += " = ";
                    break;
                case PropertyFilter.ComparisonOperator.GreaterThan:
                    clauseSegment += " > ";
                    break;
                case PropertyFilter.ComparisonOperator.LessThan:
                    clauseSegment += " < ";
                    break;
                case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                    clauseSegment += " <= ";
                    break;
                case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                    clauseSegment += " >= ";
                    break;
                case PropertyFilter.ComparisonOperator.In:
                    clauseSegment += " IN ";
                    break;
                case PropertyFilter.ComparisonOperator.IsNull:
                    clauseSegment += " IS";
                    if (filter.Not)
                    {
                        clauseSegment += " NOT";
                    }

                    clauseSegment += " NULL ";
                    break;
                default:
                    {
                        throw new System.InvalidOperationException("Unhandled StringPropertyFilter.ComparisonOperator encountered while constructing where clause.");
                    }
            }

            if (filter.Comparison != PropertyFilter.ComparisonOperator.IsNull)
            {
                // If the comparison is a list, format it accordingly
                IList comparisonValue = filter.ComparisonData.Value as IList;

                // If the value is not a list, simply append it
                if (comparisonValue == null)
                {
                    clauseSegment += "?";
                    // Binds the possibly wildcarded or upper-cased value, not the raw comparison
                    // value.
                    clauseParameter.Add(CreateDbParameter(value));
                }
                else
                {
                    // Otherwise, append the delimited list
                    clauseSegment += "(";
                    for (int i = 0; i < comparisonValue.Count; i++)
                    {
                        clauseSegment += "?,";
                        // List elements are bound as given, without wildcards or upper-casing.
                        clauseParameter.Add(CreateDbParameter(comparisonValue[i]));
                    }

                    clauseSegment = clauseSegment.Remove(clauseSegment.Length - 1) + ")";
                }

                if (filter.Not)
                {
                    clauseSegment = string.Format(" NOT ({0})", clauseSegment);
                }
            }
        }

        /// <summary>
        /// Create Dervived IDbParameter from value.
        /// </summary>
        /// <param name="value">value from which to derive db parameter.</param>
        /// <returns>IDbParameter equivalant to specified value.</returns>
        private static IDbDataParameter CreateDbParameterImpl(object value)
        {
            IDbDataParameter dataParameter = null;

            // value must not be null, or GetType throws. Types not listed below (e.g. decimal,
            // Guid, enums) fall through and return null.
            System.Type valueType = value.GetType();
            if (valueType == typeof(string))
            {
                string valueString = (string)value;
                // Parameters are created with an empty name because the SQL uses positional "?"
                // markers.
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueString, DbType.String);
            }
            else if (valueType == typeof(long) || valueType == typeof(long))
            {
                long valueLong = (long)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueLong, DbType.Int64);
            }
            else if (valueType == typeof(ulong) || valueType == typeof(ulong))
            {
                ulong valueulLong = (ulong)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueulLong, DbType.UInt64);
            }
            else if (valueType == typeof(int) || valueType == typeof(int))
            {
                int valueInt = (int)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueInt, DbType.Int32);
            }
            else if (valueType == typeof(uint) || valueType == typeof(uint))
            {
                uint valueulInt = (uint)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueulInt, DbType.UInt32);
            }
            else if (valueType == typeof(short) || valueType == typeof(short))
            {
                short valueShort = (short)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueShort, DbType.Int16);
            }
            else if (valueType == typeof(ushort) || valueType == typeof(ushort))
            {
                ushort valueushort = (ushort)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueushort, DbType.UInt16);
            }
            else if (valueType == typeof(bool))
            {
                bool valueBool = (bool)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueBool, DbType.Boolean);
            }
            else if (valueType == typeof(System.DateTime))
            {
                System.DateTime valueDateTime = (System.DateTime)value;
                dataParameter = DbManager.Instance.CreateParameter(string.Empty, valueDateTime, DbType.DateTime);
            }

            return dataParameter;
        }

        /// <summary>
        /// Create an IDbParameter from value.
        /// </summary>
        /// <param name="value">Value from which to construct parameter.</param>
        /// <returns>IDbParameter equivalant to value.</returns>
        public static IDbDataParameter CreateDbParameter(object value)
        {
            return CreateDbParameterImpl(value);
        }

        /// <summary>
        /// ColumnName from column Enum
        /// </summary>
        /// <param name="columnDictionary">column dictionary that maps column enum to Name. </param>
        /// <param name="value">parameter Name
        /// is of type System.Enum as the enum could be propertyEnum
        /// system Enum could be a property enum or any other enum are
        /// we could have used a generic version to make it comilation
        /// save .</param>
        /// <returns>column Name in string form.</returns>
        public static string ColumnNameFromEnum(Dictionary<System.Enum, string> columnDictionary, System.Enum value)
        {
            string columnName = null;
            try
            {
                // A missing key is swallowed and null is returned; a null key still makes the
                // dictionary throw ArgumentNullException.
                columnName = columnDictionary[value];
            }
            catch (KeyNotFoundException)
            {
            }

            return columnName;
        }
    }
}
