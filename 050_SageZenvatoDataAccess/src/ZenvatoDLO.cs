/*
 * Builds the SQL that entity data objects send to the database: WHERE clauses from property
 * filters, typed and encrypted command parameters, row locks, range deletes and row counts.
 * AppendWhereClause is the entry point for filters. It hands groups to ComposePropertyFilterGroup,
 * which recurses through nested groups, and single filters to ComposePropertyFilter, which passes
 * string and date/time filters to their own composers. Each composer writes positional ?
 * placeholders and returns matching parameters, made through CreateDbParameter, in placeholder
 * order, and the caller adds them to the command in that order. Static helpers read key, payment
 * terms, address and encrypted columns from a reader. Paired Add/Set helpers either add a
 * parameter or, on a reused command, update the one already there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes.KeyInfoWrapper;
using Pervasive.Data.SqlClient;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Base class for table objects whose primary key is a GUID column. Filter conditions quote the
	/// column names that ColumnNameFromEnum returns, and commands use TableName and BOName for the
	/// table and procedure names.
	/// </summary>
	public abstract class ZenvatoDLO : EntityDLO
	{
		/// <summary>Property groups every table has: Default is group 0, the row itself.</summary>
		public enum GroupType
		{
			Default = 0,
		}

		protected ZenvatoDLO()
			: base()  
		{
		}

        /// <summary>
        /// GetKeyFromReader reads the key from column 0 of the reader, so a result set read through
        /// it must put this column first.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get 
            {
                return "GUID";
            }
        }

        public override string RevisionColumnNames
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Lets the base class write its own conditions first, then adds this filter's condition.
        /// Comparing the builder length before and after the base call shows whether anything was
        /// written, so the filter's text gets a leading AND only when earlier text exists. A filter
        /// that is neither a PropertyFilterGroup nor a PropertyFilter adds nothing here.
        /// </summary>
        public override void AppendWhereClause(IDbCommand command, System.Text.StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
        {
            int originalLength = whereText.Length;
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
            bool firstClause = (originalLength == whereText.Length);

            // Checked before PropertyFilter because a group is itself a PropertyFilter:
            // ComposePropertyFilterGroup passes a group to ComposePropertyFilter. With the checks
            // reversed, only the group's own condition would be composed and its operands would be
            // dropped.
            if (filter is PropertyFilterGroup)
            {
                whereText.Append(ComposePropertyFilterGroup(command, (PropertyFilterGroup)filter, firstClause));
            }
            else if (filter is PropertyFilter)
            {
                string clauseSegment;
                List<IDbDataParameter> clauseParameter = null;

                // Fills clauseSegment with the condition text and clauseParameter with one
                // parameter per ? placeholder, in the order the placeholders appear.
                ComposePropertyFilter((PropertyFilter)filter, out clauseSegment, out clauseParameter);

                // Add connecting boolean operator if there are previous clauses.
                if (!firstClause)
                    whereText.Append(" AND ");

                // Surround each clause in parenthesis.
                whereText.Append("(" + clauseSegment + ")");

                // Add clause parameter(s) to the command.
                foreach (IDbDataParameter parameter in clauseParameter)
                    command.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Returns the group's SQL text and adds the group's parameters directly to the command, so
        /// parameters go on in the same left-to-right order as their ? marks. The group's own
        /// condition, if not empty, comes first, followed by each operand that has content, all
        /// joined by the group's Combination. Example: with condition A, operands B and C, Or, and
        /// earlier clauses present, the result is " AND (A) OR (B) OR (C)". A group with nothing to
        /// write returns an empty string and adds no parameters.
        /// </summary>
        public string ComposePropertyFilterGroup(IDbCommand command, PropertyFilterGroup filter, bool isFirstClause)
		{
			// True while nothing has been written yet. Once the first piece is written it turns
			// false, later pieces are joined with the Combination operator, and a closing
			// parenthesis is added at the end.
			bool isCompositionOperatorNeededNext = true;
			StringBuilder whereText = new StringBuilder();
			string clauseSegment = string.Empty;
            List<IDbDataParameter> clauseParameter = null;
			
			if (!filter.IsEmpty)
			{
				// Add connecting boolean operator if there are previous clauses.
				if (!isFirstClause)
					whereText.Append(" AND ");
                
				whereText.Append("(");

                isCompositionOperatorNeededNext = false;
                // The group's own condition is composed as if the group were a single
                // PropertyFilter, and its parameters are added before any operand's parameters.
                ComposePropertyFilter(filter, out clauseSegment, out clauseParameter);

                whereText.Append(clauseSegment);
                // Add clause parameter(s) to the command.
                for (int i = 0; i < clauseParameter.Count; i++)
                    command.Parameters.Add(clauseParameter[i]);
            }

			// Operands are composed in list order, so their text and parameters follow that order.
			for (int index = 0; index < filter.Operands.Count; index++)
			{
				PropertyFilter operand = filter.Operands[index];
				
				// Empty operands add neither text nor parameters, so they never leave a dangling
				// operator. A nested group counts as empty when it has no filter of its own, so it
				// is kept when it has operands.
				if (!operand.IsEmpty || (operand is PropertyFilterGroup && ((PropertyFilterGroup)operand).Operands.Count > 0))
				{
					// Only And and Or write a joining operator here. Any other Combination value
					// writes no joining text.
					if (!isCompositionOperatorNeededNext)
					{
						switch (filter.Combination)
						{
							case PropertyFilterGroup.CombinationOperator.And:
								whereText.Append(") AND (");
								break;
							
							case PropertyFilterGroup.CombinationOperator.Or:
								whereText.Append(") OR (");
								break;
						}
					}
					else
					{
						// Add connecting boolean operator if there are previous clauses.
						if (!isFirstClause)
							whereText.Append(" AND ");

						whereText.Append("(");
						isCompositionOperatorNeededNext = false;
					}

					if (operand is PropertyFilterGroup)
					{
                        // A nested group adds its own parameters to the command as it goes. Here
                        // only its text is appended. It is passed true for isFirstClause, since it
                        // follows the "(" or operator written above and needs no leading " AND ".
                        clauseSegment = ComposePropertyFilterGroup(command, (PropertyFilterGroup)operand, true);
                        whereText.Append(clauseSegment);
					}
					else
					{
                        // A plain operand's parameters are added right after its text, behind the
                        // parameters of earlier operands.
                        ComposePropertyFilter(operand, out clauseSegment, out clauseParameter);

						whereText.Append(clauseSegment);
						// Add clause parameter(s) to the command.
						for (int i = 0; i < clauseParameter.Count; i++)
							command.Parameters.Add(clauseParameter[i]);
					}
				}
			}

			// Closes the parenthesis that was opened before the first piece. When nothing was
			// written, no parenthesis was opened, none is closed, and the result is empty.
			if (!isCompositionOperatorNeededNext)
			{
				whereText.Append(")");
			}

			return whereText.ToString();
		}

        /// <summary>
        /// Produces one condition of the form "column" operator placeholder, together with its
        /// parameters. String and date/time filters go to their own composers, and all other
        /// filters go through the switch below. Examples: EqualTo with value 5 gives "Col" = ? and
        /// one parameter. In with a list of three values gives "Col" IN (?,?,?) and three
        /// parameters in list order. IsNull gives "Col" IS NULL with no parameter.
        /// </summary>
        public void ComposePropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter)
        {
            // These subclasses need mode-specific or function-specific text, so they are sent to
            // their own composers, and the early return skips the generic path.
            if (filter is StringPropertyFilter)
            {
                ComposeStringPropertyFilter(filter, out clauseSegment, out clauseParameter);
                return;
            }

            if (filter is DateTimePropertyFilter)
            {
                ComposeDateTimePropertyFilter(filter, out clauseSegment, out clauseParameter);
                return;
            }

            // A new list is made on each call, and the caller adds its items to the command.
            clauseParameter = new List<IDbDataParameter>();

            clauseSegment = "\"" + ColumnNameFromEnum(filter.ComparisonData.Key) + "\"";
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
                case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                    clauseSegment += " >= ";
                    break;
                case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                    clauseSegment += " <= ";
                    break;
                case PropertyFilter.ComparisonOperator.In:
                    clauseSegment += " IN ";
                    break;
                // IsNull applies Not itself by writing IS NOT NULL, because the value and Not
                // handling below is skipped for IsNull and no parameter is sent.
                case PropertyFilter.ComparisonOperator.IsNull:
                    clauseSegment += " IS";
                    if (filter.Not)
                        clauseSegment += " NOT";
                    clauseSegment += " NULL ";
                    break;
                // Operators not listed here, such as None, throw instead of producing a clause
                // with no operator.
                default:
                    throw new System.InvalidOperationException("Unhandled PropertyFilter.ComparisonOperator encountered while constructing where clause.");
            }

            if (PropertyFilter.ComparisonOperator.IsNull != filter.Comparison)
            {
                // A value that implements IList becomes a parenthesised list with one placeholder
                // per item. Any other value becomes a single placeholder. A string does not
                // implement IList, so it stays one value.
                IList clauseArray = filter.ComparisonData.Value as IList;

                if (null == clauseArray)
                {
                    // A single value under In still needs parentheses, which gives IN (?).
                    if (PropertyFilter.ComparisonOperator.In == filter.Comparison)
                        clauseSegment += "(?)";
                    else
                        clauseSegment += "?";
                    clauseParameter.Add(CreateDbParameter(filter.ComparisonData.Value));
                }
                else
                {
                    clauseSegment += "(";
                    for (int i = 0; i < clauseArray.Count; i++)
                    {
                        clauseSegment += "?,";
                        clauseParameter.Add(CreateDbParameter(clauseArray[i]));
                    }
                    // Drops the trailing comma the loop leaves before closing the list. For
                    // example, three items give (?,?,?).
                    clauseSegment = clauseSegment.Remove(clauseSegment.Length - 1) + ")";
                }

                // For In, NOT is placed in front of the whole condition without extra parentheses.
                // For every other operator the condition is wrapped, so "Col" = ? becomes NOT
                // ("Col" = ?).
                if (filter.Not)
                {
                    if (filter.Comparison == PropertyFilter.ComparisonOperator.In)
                    {
                        clauseSegment = " NOT" + clauseSegment;
                    }
                    else
                    {
                        clauseSegment = String.Format(" NOT ({0})", clauseSegment);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a date/time expression and, when Comparison is not None, compares it with one
        /// parameter. Function selects the expression: NOW(), TIMESTAMPDIFF(interval, first,
        /// second), or the bare column. The second operand can be another column, a value sent as a
        /// parameter, or a nested DateTimePropertyFilter composed by a recursive call. The nested
        /// filter's parameters are added first, matching placeholder order. Example: a day
        /// difference between the column and NOW(), compared GreaterThan with 30, gives
        /// TIMESTAMPDIFF(SQL_TSI_DAY,"Col", NOW()) &gt; ? and one parameter holding 30.
        /// </summary>
        private void ComposeDateTimePropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter)
        {
            clauseParameter = new List<IDbDataParameter>();

            DateTimePropertyFilter dateTimeFilter = filter as DateTimePropertyFilter;

            string intervalText = String.Empty;
            string firstOperandText = String.Empty;
            string secondOperandText = String.Empty;

            // Each of the three pieces is built only when the filter marks it as required. A piece
            // that is not required stays an empty string.
            if (dateTimeFilter.IntervalRequired)
            {
                switch (dateTimeFilter.Interval)
                {
                    case DateTimePropertyFilter.ComputeInterval.Year:
                        // These are the ODBC interval keywords that TIMESTAMPDIFF takes as its
                        // first argument.
                        intervalText = "SQL_TSI_YEAR";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Quarter:
                        intervalText = "SQL_TSI_QUARTER";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Month:
                        intervalText = "SQL_TSI_MONTH";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Week:
                        intervalText = "SQL_TSI_WEEK";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Day:
                        intervalText = "SQL_TSI_DAY";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Hour:
                        intervalText = "SQL_TSI_HOUR";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Minute:
                        intervalText = "SQL_TSI_MINUTE";
                        break;
                    case DateTimePropertyFilter.ComputeInterval.Second:
                        intervalText = "SQL_TSI_SECOND ";
                        break;
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.Interval encountered while constructing where clause.");
                }
            }

            if (dateTimeFilter.FirstOperandRequired)
            {
                firstOperandText = "\"" + ColumnNameFromEnum(filter.ComparisonData.Key) + "\"";
            }

            if (dateTimeFilter.SecondOperandRequired)
            {
                DateTimePropertyFilter.SecondOperandType secondOperandType = dateTimeFilter.SecondOperandKind;

                switch (secondOperandType)
                {
                    case DateTimePropertyFilter.SecondOperandType.Property:
                        secondOperandText = "\"" + ColumnNameFromEnum(dateTimeFilter.SecondOperandProperty) + "\"";
                        break;
                    case DateTimePropertyFilter.SecondOperandType.Function:
                        List<IDbDataParameter> parameters;
                        // Recurses on the nested filter. Its text becomes the second argument, and
                        // its parameters are added here, before any parameter this filter adds for
                        // its own comparison.
                        ComposeDateTimePropertyFilter(dateTimeFilter.SecondOperandFunction, out secondOperandText, out parameters);
                        clauseParameter.AddRange(parameters);
                        break;
                    case DateTimePropertyFilter.SecondOperandType.Value:
                        secondOperandText = "?";
                        clauseParameter.Add(CreateDbParameter(dateTimeFilter.SecondOperandValue));
                        break;
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.SecondOperandKind encountered while constructing where clause.");
                }
            }

            // Now ignores the operand texts built above. None uses only the first operand, so it
            // is empty unless FirstOperandRequired is set.
            switch (dateTimeFilter.Function)
            {
                case DateTimePropertyFilter.ScalarFunction.Now:
                    clauseSegment = " NOW()";
                    break;
                case DateTimePropertyFilter.ScalarFunction.TimeStampDifference:
                    clauseSegment = String.Format("TIMESTAMPDIFF({0},{1},{2})", intervalText, firstOperandText, secondOperandText);
                    break;
                case DateTimePropertyFilter.ScalarFunction.None:
                    clauseSegment = firstOperandText;
                    break;
                default:
                    throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.ScalarFunction encountered while constructing where clause.");
            }

            // With None the expression stays bare, with no operator and no parameter. This is the
            // form needed when this filter is the nested second operand of another filter.
            if (filter.Comparison != PropertyFilter.ComparisonOperator.None)
            {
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
                    case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                        clauseSegment += " >= ";
                        break;
                    case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                        clauseSegment += " <= ";
                        break;
                    // Like and In are not accepted here and fall through to the default, which
                    // throws.
                    case PropertyFilter.ComparisonOperator.IsNull:
                        {
                            clauseSegment += " IS";
                            if (filter.Not)
                                clauseSegment += " NOT";
                            clauseSegment += " NULL ";
                            break;
                        }
                    default:
                        throw new System.InvalidOperationException("Unhandled DateTimePropertyFilter.ComparisonOperator encountered while constructing where clause.");
                }

                if (PropertyFilter.ComparisonOperator.IsNull != filter.Comparison)
                {
                    // Unlike the generic composer, this path never expands a list: the comparison
                    // value always becomes a single placeholder and a single parameter.
                    clauseSegment += "?";
                    clauseParameter.Add(CreateDbParameter(filter.ComparisonData.Value));
                    if (filter.Not)
                        clauseSegment = String.Format(" NOT ({0})", clauseSegment);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the generic composer, with two differences. For Like, a
        /// string value gets % wildcards according to Mode. For Not, the condition is always
        /// wrapped in NOT (...), In included. Example: Contains with "ab" gives "Col" LIKE ? and
        /// the parameter "%ab%".
        /// </summary>
        private void ComposeStringPropertyFilter(PropertyFilter filter, out string clauseSegment, out List<IDbDataParameter> clauseParameter)
        {
            // value is what a single placeholder receives. Only the Like branch replaces it. List
            // values ignore it and use their raw items.
            Object value = filter.ComparisonData.Value;

            clauseParameter = new List<IDbDataParameter>();

            clauseSegment = "\"" + ColumnNameFromEnum(filter.ComparisonData.Key) + "\"";
            switch (filter.Comparison)
            {
                case PropertyFilter.ComparisonOperator.Like:
                    {
                        clauseSegment += " LIKE ";
                        // The PropertyFilter does not know what the value is when evaluating string
                        // LIKE filters, so we must change the value as appropriate based on the Mode.
                        if (filter.ComparisonData.Value.GetType() == typeof(string))
                        {
                            switch ((filter as StringPropertyFilter).Mode)
                            {
                                // Mimic EntitySortOrder.Like
                                case StringPropertyFilter.LikeComparisonMode.ExactMatch:
                                    value = (string)(filter.ComparisonData.Value);
                                    break;
                                // Mimic EntitySortOrder.LikeBeginsWith
                                case StringPropertyFilter.LikeComparisonMode.BeginsWith:
                                    // For the input "ab": BeginsWith sends "ab%", Contains sends
                                    // "%ab%", and EndsWith sends "%ab".
                                    value = (string)(filter.ComparisonData.Value) + "%";
                                    break;
                                case StringPropertyFilter.LikeComparisonMode.Contains:
                                    value = "%" + (string)(filter.ComparisonData.Value) + "%";
                                    break;
                                case StringPropertyFilter.LikeComparisonMode.EndsWith:
                                    value = "%" + (string)(filter.ComparisonData.Value);
                                    break;
                                default:
                                    throw new System.InvalidOperationException("Unhandled StringPropertyFilter.LikeComparisonMode encountered while constructing where clause.");
                            }
                        }
                        break;
                    }
                case PropertyFilter.ComparisonOperator.EqualTo:
                    clauseSegment += " = ";
                    break;
                case PropertyFilter.ComparisonOperator.GreaterThan:
                    clauseSegment += " > ";
                    break;
                case PropertyFilter.ComparisonOperator.LessThan:
                    clauseSegment += " < ";
                    break;
                case PropertyFilter.ComparisonOperator.GreaterThanEqualTo:
                    clauseSegment += " >= ";
                    break;
                case PropertyFilter.ComparisonOperator.LessThanEqualTo:
                    clauseSegment += " <= ";
                    break;
                case PropertyFilter.ComparisonOperator.In:
                    clauseSegment += " IN ";
                    break;
                case PropertyFilter.ComparisonOperator.IsNull:
                    {
                        clauseSegment += " IS";
                        if (filter.Not)
                            clauseSegment += " NOT";
                        clauseSegment += " NULL ";
                        break;
                    }
                default:
                    throw new System.InvalidOperationException("Unhandled StringPropertyFilter.ComparisonOperator encountered while constructing where clause.");
            }

            if (PropertyFilter.ComparisonOperator.IsNull != filter.Comparison)
            {
                // A list value is expanded into (?,?,...) from its raw items, so Like wildcards
                // are never applied to list items.
                IList clauseArray = filter.ComparisonData.Value as IList;

                if (null == clauseArray)
                {
                    clauseSegment += "?";
                    clauseParameter.Add(CreateDbParameter(value));
                }
                else
                {
                    clauseSegment += "(";
                    for (int i = 0; i < clauseArray.Count; i++)
                    {
                        clauseSegment += "?,";
                        clauseParameter.Add(CreateDbParameter(clauseArray[i]));
                    }
                    clauseSegment = clauseSegment.Remove(clauseSegment.Length - 1) + ")";
                }

                // Here NOT wraps every operator, In included, so "Col" IN (?,?) becomes NOT ("Col"
                // IN (?,?)).
                if (filter.Not)
                    clauseSegment = String.Format(" NOT ({0})", clauseSegment);
            }
        }

        /// <summary>
        /// Turns a filter value into a parameter, choosing the form by the value's runtime type. A
        /// PasswordKey is encrypted and sent as binary sized to the encrypted length. An enum is
        /// sent as its Int32 value through the base method. A bool or byte is sent as DbType.Byte.
        /// Any other value goes to the base method. value.GetType() throws on null, so callers must
        /// pass a non-null value.
        /// </summary>
        public override IDbDataParameter CreateDbParameter(object value)
        {
            IDbDataParameter dbParam = null;
            System.Type type = value.GetType();

            if (type == typeof(PasswordKey))
            {
                PasswordKey key = (PasswordKey)value;
                byte[] buffer = ZenvatoHelpers.GetIt(13);
                byte[] encryptedBytes = Encryption.EncryptStringAsByteArray(key.Password, EncryptionLevel.Level1, buffer, 17);
                dbParam = DbManager.Instance.CreateParameter("", encryptedBytes, DbType.Binary, ParameterDirection.Input, encryptedBytes.Length);
            }
            else if (type.IsEnum)
            {
                Enum e = (Enum)value;
                // Convert.ToInt32 throws OverflowException for an enum whose underlying value is
                // outside the Int32 range.
                dbParam = base.CreateDbParameter(Convert.ToInt32(e));
            }
            else if (type == typeof(bool) || type == typeof(byte))
            {
                byte b = 0;
                if (type == typeof(bool))
                {
                    // Convert.ToByte on a bool gives 1 for true and 0 for false.
                    b = Convert.ToByte((bool)value);
                }
                else
                {
                    b = (byte)value;
                }
                dbParam = DbManager.Instance.CreateParameter("", b, DbType.Byte);
            }
            else
            { 
                dbParam = base.CreateDbParameter(value);
            }
            return dbParam; 
        }

        // Used by InsertGroup()
        protected override void GetInsertCommandForGroup(out string sqlCommand, out CommandType commandType)
        {
            // The insert procedure is named after BOName with Insert appended. For example, BOName
            // Customer calls CustomerInsert.
            sqlCommand = this.BOName + "Insert";
            commandType = CommandType.StoredProcedure;
        }

        public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
        {
            // By default, all Zenvato tables will use a Guid as their primary key.
            return new KeyInfo<System.Guid>(GetGuid(reader, 0));
        }

        /// <summary>
        /// Chooses the reader getter from the runtime type of the sample key passed in, not from
        /// its value. Only Guid, string, uint, int, ushort and short keys are handled, and any
        /// other type throws ArgumentException. The key is always read from column 0.
        /// </summary>
        protected virtual KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase keyInfo = null;

            if (keyInfoType is KeyInfo<System.Guid>)
            {
                keyInfo = new KeyInfo<System.Guid>(GetGuid(reader, 0));
            }
            else if (keyInfoType is KeyInfo<string>)
            {
                keyInfo = new KeyInfo<string>(GetString(reader, 0));
            }
            else if (keyInfoType is KeyInfo<uint>)
            {
                keyInfo = new KeyInfo<uint>(GetUInt32(reader, 0));
            }
            else if (keyInfoType is KeyInfo<int>)
            {
                keyInfo = new KeyInfo<int>(GetInt32(reader, 0));
            }
            else if (keyInfoType is KeyInfo<ushort>)
            {
                keyInfo = new KeyInfo<ushort>(GetUInt16(reader, 0));
            }
            else if (keyInfoType is KeyInfo<short>)
            {
                keyInfo = new KeyInfo<short>(GetInt16(reader, 0));
            }
            else
            {
                throw new System.ArgumentException("Unknown KeyInfo<> type encountered while translating key data.");
            }

            return keyInfo;
        }

        public override Revision GetRevisionFromReader(IDataRecord reader, int columnIndex)
        {
            // Revisions are read as unsigned 32-bit numbers from the given column.
            return new IntRevision((GetUInt32(reader, columnIndex)));
        }

        /// <summary>
        /// Reads nine consecutive columns starting at the given index, in a fixed order: due days,
        /// discount days, discount percent, credit limit, then five flags stored as bytes. For
        /// example, a start of 10 reads columns 10 through 18, so the SELECT must list them in that
        /// order.
        /// </summary>
        public static void PullTermsFromReader(IDataRecord reader, PaymentTermsData terms, int termsStartingColumnIndex)
        {
            terms.DueDays = GetUInt16(reader, termsStartingColumnIndex);
            terms.DiscountDays = GetUInt16(reader, termsStartingColumnIndex + 1);
            terms.DiscountPercent = GetDecimal(reader, termsStartingColumnIndex + 2);
            terms.CreditLimit = GetDecimal(reader, termsStartingColumnIndex + 3);
            terms.ChargeInterest = GetBooleanByte(reader, termsStartingColumnIndex + 4);
            terms.IsCOD = GetBooleanByte(reader, termsStartingColumnIndex + 5);
            terms.IsPrepay = GetBooleanByte(reader, termsStartingColumnIndex + 6);
            terms.DayIsActual = GetBooleanByte(reader, termsStartingColumnIndex + 7);
            terms.IsDueMonthEnd = GetBooleanByte(reader, termsStartingColumnIndex + 8);
        }

        /// <summary>
        /// Reads seven consecutive string columns. For example, a start of 4 reads columns 4 to 10
        /// as name, two address lines, city, state, zip and country.
        /// </summary>
        public static void PullNameAndAddressFromReader(IDataRecord reader, NameAndAddressData address, int addressStartingColumnIndex)
        {
            address.Name = GetString(reader, addressStartingColumnIndex);
            address.Address1 = GetString(reader, addressStartingColumnIndex + 1);
            address.Address2 = GetString(reader, addressStartingColumnIndex + 2);
            address.City = GetString(reader, addressStartingColumnIndex + 3);
            address.State = GetString(reader, addressStartingColumnIndex + 4);
            address.Zip = GetString(reader, addressStartingColumnIndex + 5);
            address.Country = GetString(reader, addressStartingColumnIndex + 6);
        }

        /// <summary>
        /// Locks the row with SELECT ... FOR UPDATE on the revision and key columns, then runs an
        /// UPDATE with the same conditions, which must affect exactly one row. If the SELECT finds
        /// no row, no UPDATE runs, retVal stays 0, and StaleRecordException is thrown after the
        /// using block. Database errors are logged and rethrown, or replaced by DbManager's
        /// translated exception when that is a different object.
        /// </summary>
        public override void Lock(EntityDHO dho, DbOperationContext dbOperation)
        {
            int retVal = 0;

            using (IDbCommand command = dbOperation.CreateCommand())
            {
                IntRevision idRevision = (IntRevision)dho.Revision;

                // The revision number is written into the SQL text as a literal, while key values
                // are sent as named parameters.
                string sqlCommand = String.Format("SELECT {0} FROM {1} WHERE ({0} = {2})",
                                                  DbManager.Instance.FormatIdentifier(RevisionColumnNames),
                                                  DbManager.Instance.FormatTableName(TableName),
                                                  idRevision.RevisionNumber.ToString());

                string[] keyColumns = LookupKeyColumnNames(dho.Key);

                IDbDataParameter[] keyParams;

                // A key that yields no valid parameters skips both commands and throws
                // RecordNotFoundException.
                bool isValidKey = CreateDbParametersForKey(dho.Key, out keyParams);
                if (isValidKey)
                {
                    for (int i = 0; i < keyColumns.Length; i++)
                    {
                        // Each key column adds AND (column = parameter) and gives its parameter
                        // the same formatted name, so keyParams must be in the same order as
                        // keyColumns.
                        string p = DbManager.Instance.FormatParameter(keyColumns[i]);
                        sqlCommand += String.Format(" AND ({0} = {1})",
                                            DbManager.Instance.FormatIdentifier(keyColumns[i]),
                                            p);
                        keyParams[i].ParameterName = p;
                        command.Parameters.Add(keyParams[i]);
                    }
                    // Asks the database to lock the selected row for the transaction that
                    // dbOperation runs in.
                    sqlCommand += " FOR UPDATE";

                    command.CommandText = sqlCommand;
                    command.CommandType = CommandType.Text;

                    try
                    {
                        Log.Debug(LogFile.LogCategory.Performance, "Executing lock command");
                        using (IDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                        {
                            if (reader.Read())
                            {
                                // The reader is closed so that no open reader remains on the
                                // operation's connection while the UPDATE runs.
                                reader.Close();

                                using (IDbCommand innerCommand = dbOperation.CreateCommand())
                                {
                                    // If someone else got to it first, then the value in the database will 
                                    // be different than our cookie and the update will fail.
                                    sqlCommand = String.Format("UPDATE {0} SET {1} = {2} WHERE ({1} = {2})",
                                                                DbManager.Instance.FormatTableName(TableName),
                                                                DbManager.Instance.FormatIdentifier(RevisionColumnNames),
                                                                idRevision.RevisionNumber.ToString());

                                    // New key parameters are created for the second command
                                    // instead of reusing the objects already added to the first.
                                    if (CreateDbParametersForKey(dho.Key, out keyParams))
                                    {
                                        for (int i = 0; i < keyColumns.Length; i++)
                                        {
                                            string p = DbManager.Instance.FormatParameter(keyColumns[i]);
                                            sqlCommand += String.Format(" AND ({0} = {1})",
                                                                        DbManager.Instance.FormatIdentifier(keyColumns[i]),
                                                                        p);
                                            keyParams[i].ParameterName = p;
                                            innerCommand.Parameters.Add(keyParams[i]);
                                        }
                                        innerCommand.CommandText = sqlCommand;
                                        innerCommand.CommandType = CommandType.Text;

                                        // The affected-row count. A value of 1 means this caller
                                        // matched the revision and holds the row.
                                        retVal = innerCommand.ExecuteNonQuery();
                                        Log.Debug(LogFile.LogCategory.Performance, "Finished executing lock command");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ZenvatoLogFile.Instance.WillLogError(LogFile.LogCategory.Performance))
                        {
                            Log.ErrorFormat(LogFile.LogCategory.Performance, "Exception caught while locking an object: {0}", ex);
                        }

                        Exception mappedException = DbManager.Instance.TranslateDatabaseException(ex);

                        // When translation returns the same exception, the bare throw keeps its
                        // original stack trace.
                        if (ex == mappedException)
                            throw;

                        throw mappedException;
                    }
                }
                else
                {
                    throw new RecordNotFoundException(dho.Key.ToString(), "Lock unavailable - no record matches the given key");
                }
            }

            if (retVal != 1)
            {
                // Someone else used the DLO to get the record and perform an update, but our revision value is now out of date.
                // Yes, 'retVal' may be 0 if two appservers complete the Lock and then the same call to Commit occurs; 
                // In that case, the Commit code will actually throw the exception.
                throw new StaleRecordException("Lock unavailable due to old revision");
            }
        }
                                            
        /// <summary>
        /// Releases the lock by rolling back and closing the operation's transaction, which
        /// discards any uncommitted changes made through dbOperation. Outside a transaction it does
        /// nothing, and dho is not used.
        /// </summary>
        public override void Unlock(EntityDHO dho, DbOperationContext dbOperation)
        {
            if (dbOperation.IsInATransaction)
            {
                dbOperation.Rollback();
                dbOperation.Close();
            }
        }

        /// <summary>
        /// isReusingCmd selects between adding a new parameter and updating the value of the one
        /// already on the command under that name, so a command run repeatedly keeps one parameter
        /// per name.
        /// </summary>
        public static IDbDataParameter AddLongvarcharParameter(IDbCommand cmd, bool isReusingCmd, string paramName, object value)
        {
            if (isReusingCmd)
            {
                return SetLongvarcharParameter(cmd, paramName, value);
            }
            return AddLongvarcharParameter(cmd, paramName, value);
        }

        public static IDbDataParameter AddLongvarcharParameter(IDbCommand cmd, string paramName, object value)
        {
            // The parameter is typed directly as the provider's LongVarChar, and a null value is
            // sent as DBNull.Value.
            IDbDataParameter retVal = new PsqlParameter
            { 
                ParameterName = paramName,
                PsqlDbType = PsqlDbType.LongVarChar,
                Value = value == null ? DBNull.Value : value,
                Direction = ParameterDirection.Input
            };

            cmd.Parameters.Add(retVal);
            return retVal;
        }

        public static IDbDataParameter SetLongvarcharParameter(IDbCommand cmd, string parameterName, object value)
        {
            IDbDataParameter parameter;
            // The parameter must already be on the command under this name, added by the Add
            // overload on an earlier pass. The returned index is not used.
            int index = FindParameter(cmd, parameterName, out parameter);
            parameter.Value = value == null ? DBNull.Value : value;
            return parameter;
        }

        /// <summary>
        /// DeleteRange: will delete multiple records using a where clause
        /// </summary>
        /// <returns> returns number of rows affected</returns>
        public int DeleteRange(PropertyFilter filter)
        {
            int retVal = 0;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    // Only for the RAW provider is the command recorded as LastCommand, on both
                    // this object and the operation context.
                    if (EntityDLO.DatabaseProvider == EntityDLO.SupportedDatabases.RAW)
                    {
                        this.LastCommand = new LastDbCommand(command, LastDbOperationType.Other);
                        dbOperation.LastCommand = this.LastCommand;
                    }

                    StringBuilder sql = new StringBuilder();
                    // DeleteFrom and Where are SQL fragments looked up by name. DeleteFrom is a
                    // format string that takes the table name.
                    string format = SqlStringManager.GetString("DeleteFrom");
                    sql.AppendFormat(format, TableName);

                    sql.AppendFormat(" {0} ", SqlStringManager.GetString("Where"));

                    // Runs with no dho, not for an enumerator, and moving forward. It adds the
                    // filter's parameters to the command in the same order as their placeholders
                    // in sql.
                    AppendWhereClause(command, sql, filter, null, false, true);

                    command.CommandText = sql.ToString();

                    // Log the command, which could be huge...
                    Log.DebugFormat(LogFile.LogCategory.Database, "Deleting {0}(s): {1}",
                                    this.GetType().Name,
                                    Helpers.DumpCommandAndParameters(command));

                    // Allow other operations to take place after the command is created but before executing it.
                    this.PreExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);

                    // The number of rows deleted, which is also the method's result.
                    retVal = command.ExecuteNonQuery();

                    Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} {1}(s)",
                                         retVal,
                                         this.GetType().Name);

                    // Allow other operations to take place after executing the command but before returning the data.
                    this.PostExecuteCommand(DbOperationType.Delete, null, 0, dbOperation, command);
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// Counts the rows in TableName, restricted by WhereFilter when that string is non-empty.
        /// The WHERE text is inserted as written, without parameters. The scalar result is
        /// converted to long, so any integer type the provider returns is accepted.
        /// </summary>
        public long GetCount(DbOperationContext dbOperation)
        {
            string select = SqlStringManager.GetString("SelectCount");
            long retVal = 0;

            using (IDbCommand command = dbOperation.CreateCommand())
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendFormat(select, TableName);
                string whereFilter = WhereFilter;
                if (whereFilter != null && whereFilter.Length > 0)
                {
                    sql.AppendFormat(" {0} {1}", SqlStringManager.GetString("Where"), whereFilter);
                }
                command.CommandText = sql.ToString();
                command.CommandType = CommandType.Text;
                retVal = Convert.ToInt64(command.ExecuteScalar());
            }

            return retVal;
        }
        /// <summary>
        /// Reads a binary column, decrypts it in place, and turns bytes into characters one per
        /// byte, stopping at the first zero byte or the end. Example: decrypted bytes 0x41 0x42
        /// 0x00 0x43 give "AB". An empty column returns an empty string without decrypting.
        /// Decryption overwrites the byte array taken from the record.
        /// </summary>
        public static string GetEncryptedString(IDataRecord record, int columnIndex, EncryptionLevel level, byte[] key)
        {
            byte[] encryptedData = (byte[])record[columnIndex];

            StringBuilder builder = new StringBuilder(encryptedData.Length);
            if (encryptedData.Length == 0)
            {
                builder.Length = 0;
            }
            else
            {
                Encryption.DecryptInPlace(level, encryptedData, key);

                for (int i = 0; (i < encryptedData.Length) && (encryptedData[i] != 0); i++)
                {
                    builder.Append((char)encryptedData[i]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reads a text column, trims trailing spaces, decodes Base64, decrypts, and reads
        /// characters up to the first zero byte. Only trailing spaces are trimmed, so any other
        /// whitespace reaches the Base64 decoder.
        /// </summary>
        public static string GetEncryptedBase64String(IDataRecord record, int columnIndex, EncryptionLevel level, byte[] key)
        {
            string encryptedDataString = record.GetString(columnIndex);
            encryptedDataString = encryptedDataString.TrimEnd(' ');

            StringBuilder builder = new StringBuilder(encryptedDataString.Length);
            if (encryptedDataString.Length == 0)
            {
                builder.Length = 0;
            }
            else
            {
                char[] encryptedChars = encryptedDataString.ToCharArray();
                // Convert.FromBase64CharArray throws FormatException if the text is not valid
                // Base64.
                byte[] encryptedData = Convert.FromBase64CharArray(encryptedChars, 0, encryptedDataString.Length);

                byte[] decryptedData = Encryption.Decrypt(level, encryptedData, key);
                for (int i = 0; (i < decryptedData.Length) && (decryptedData[i] != 0); i++)
                {
                    builder.Append((char)decryptedData[i]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Decrypts a binary column in place and copies its raw bytes into Int16 values in platform
        /// byte order.
        /// </summary>
        public static Int16[] GetEncryptedInt16Array(IDataRecord record, int columnIndex, EncryptionLevel level, byte[] key)
        {
            byte[] encryptedData = (byte[])record[columnIndex];

            Encryption.DecryptInPlace(level, encryptedData, key);

            // The element count rounds up to whole Int16 values: 5 bytes give (5 + 1) / 2 = 3
            // elements, and the final element has one byte left at zero.
            Int16[] value = new Int16[(encryptedData.Length + 1) / Marshal.SizeOf(typeof(Int16))];
            Buffer.BlockCopy(encryptedData, 0, value, 0, encryptedData.Length);

            return value;
        }

        /// <summary>
        /// Chooses between updating the named parameter on a reused command and adding a new one,
        /// as AddLongvarcharParameter does.
        /// </summary>
        public static IDbDataParameter AddEncryptedBase64StringParameter(
            IDbCommand command, 
            bool isReusingCmd,
            string parameterName,
            string value,
            EncryptionLevel level,
            byte[] key)
        {
            if (isReusingCmd)
            {
                return SetEncryptedBase64StringParameter(command, parameterName, value, level, key);
            }
            else
            {
                return AddEncryptedBase64StringParameter(command, parameterName, value, level, key);
            }
        }

        public static IDbDataParameter AddEncryptedBase64StringParameter(
            IDbCommand command,
            string parameterName,
            string value,
            EncryptionLevel level,
            byte[] key)
        {
            // Encrypts and encodes the value as text, sent as a string parameter sized to that
            // text. GetEncryptedBase64String reads such text back by decoding Base64 and
            // decrypting with the same level and key.
            string encryptedValue = Encryption.EncodeAndEncrypt(value, level, key);

            IDbDataParameter encryptedParameter = DbManager.Instance.CreateParameter(parameterName, encryptedValue,
                DbType.String, ParameterDirection.Input, encryptedValue.Length);
            command.Parameters.Add(encryptedParameter);

            return encryptedParameter;
        }

        /// <summary>
        /// Re-encrypts the value and updates both Value and Size, because the encoded length can
        /// change with the new value.
        /// </summary>
        public static IDbDataParameter SetEncryptedBase64StringParameter(IDbCommand cmd, string parameterName, string value, EncryptionLevel level, byte[] key)
        {
            IDbDataParameter parameter;
            int index = FindParameter(cmd, parameterName, out parameter);

            string encodedEncryptedValue = Encryption.EncodeAndEncrypt(value, level, key);
            parameter.Value = encodedEncryptedValue;
            parameter.Size = encodedEncryptedValue.Length;
            return parameter;
        }

        /// <summary>
        /// Chooses between updating the named parameter on a reused command and adding a new one.
        /// </summary>
        public static IDbDataParameter AddEncryptedStringParameter(
            IDbCommand command, 
            bool isReusingCmd,
            string parameterName, 
            string value,
            EncryptionLevel level,
            byte[] key,
            int columnWidth)
        {
            if (isReusingCmd)
            {
                return SetEncryptedStringParameter(command, parameterName, value, level, key, columnWidth);
            }
            else
            {
                return AddEncryptedStringParameter(command, parameterName, value, level, key, columnWidth);
            }
        }

        public static IDbDataParameter AddEncryptedStringParameter(
            IDbCommand command,
            string parameterName,
            string value,
            EncryptionLevel level,
            byte[] key,
            int columnWidth)
        {
            // Encrypts to a byte array using columnWidth and sends it as binary sized to the
            // result. GetEncryptedString reads such a column back, stopping at the first zero
            // byte.
            byte[] encryptedValue = Encryption.EncryptStringAsByteArray(value, level, key, columnWidth);
            IDbDataParameter encryptedParameter = DbManager.Instance.CreateParameter(parameterName, encryptedValue,
                DbType.Binary, ParameterDirection.Input, encryptedValue.Length);
            command.Parameters.Add(encryptedParameter);

            return encryptedParameter;
        }

        public static IDbDataParameter SetEncryptedStringParameter(IDbCommand command, string parameterName, string value, 
                                                            EncryptionLevel level, byte[] key, int columnWidth)
        {
            IDbDataParameter parameter;
            int index = FindParameter(command, parameterName, out parameter);

            // Updates both Value and Size from the newly encrypted bytes.
            byte[] encryptedValue = Encryption.EncryptStringAsByteArray(value, level, key, columnWidth);
            parameter.Value = encryptedValue;
            parameter.Size = encryptedValue.Length;
            return parameter;
        }

        /// <summary>
        /// Chooses between updating the named parameter on a reused command and adding a new one.
        /// </summary>
        public static IDbDataParameter AddEncryptedInt16ArrayParameter(
            IDbCommand command, 
            bool isReusingCmd,
            string parameterName, 
            Int16[] value,
            EncryptionLevel level,
            byte[] key)
        {
            if (isReusingCmd)
            {
                return SetEncryptedInt16ArrayParameter(command, parameterName, value, level, key);
            }
            else
            {
                return AddEncryptedInt16ArrayParameter(command, parameterName, value, level, key);
            }
        }

        public static IDbDataParameter AddEncryptedInt16ArrayParameter(
            IDbCommand command,
            string parameterName,
            Int16[] value,
            EncryptionLevel level,
            byte[] key)
        {
            // Encrypts the Int16 values as bytes. GetEncryptedInt16Array reverses this with the
            // same level and key.
            byte[] encryptedValue = Encryption.EncryptBytes(value, level, key);
            IDbDataParameter encryptedParameter = DbManager.Instance.CreateParameter(parameterName, encryptedValue,
                DbType.Binary, ParameterDirection.Input, encryptedValue.Length);
            command.Parameters.Add(encryptedParameter);

            return encryptedParameter;
        }

        public static IDbDataParameter SetEncryptedInt16ArrayParameter(IDbCommand cmd, string parameterName, Int16[] value, EncryptionLevel level, byte[] key)
        {
            IDbDataParameter parameter;
            int index = FindParameter(cmd, parameterName, out parameter);

            // Re-encrypts the new array and updates both Value and Size, because the byte length
            // follows the array length.
            byte[] encryptedValue = Encryption.EncryptBytes(value, level, key);
            parameter.Value = encryptedValue;
            parameter.Size = encryptedValue.Length;
            return parameter;
        }
	}
}
