using System;
using System.Text;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.DataAccess
{
    #region MaintenanceDLO

	/// <summary>
	/// This is the base class for Maintenance objects
	/// </summary>
	public abstract class MaintenanceDLO : ZenvatoDLO
	{		
		/// <summary>
		/// Constructor
		/// </summary>
		protected MaintenanceDLO() : base() { }


        /// <summary>
        /// Compared against the inactive column when hiding inactive records, so only rows holding
        /// this value are returned.
        /// </summary>
        const string CHECK_BOX_VALUE = @"0";

		public override void AppendWhereClause(IDbCommand command,
											   StringBuilder whereText,
											   EntitySortOrder filter,
											   EntityDHO dho,
											   bool isForEnumerator,
											   bool isMovingForward)
		{
			// Length is taken before the base call so that any text the base appends can be
			// detected; an unchanged length means no clause exists yet.
			int beginLen = whereText.Length;
			base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
			bool firstClause = beginLen == whereText.Length;

			// Handle adding in the inactive colum name to the where clause
			InActiveFilter inActiveFilter = filter as InActiveFilter;
			// All three conditions must hold; an empty InactiveColumnName lets a table opt out of
			// inactive filtering.
			if ((inActiveFilter != null) && (inActiveFilter.HideInActiveRecords) &&
				(!string.IsNullOrEmpty(InactiveColumnName)))
			{
				bool addParen = false;
				if (!firstClause)
				{
					whereText.Append(" AND (");
					addParen = true;
				}
				// Cleared so the generic filter below prefixes its own AND after the inactive
				// clause.
				firstClause = false;

				// The value is written into the SQL literally rather than as a parameter, so it
				// adds nothing to the command's parameter list.
				whereText.AppendFormat(" {0} = {1}", InactiveColumnName, CHECK_BOX_VALUE);
				if (addParen)
				{
					whereText.Append(" )");
				}
			}

			// Handle Generic filter
			GenericFilter theFilter = filter as GenericFilter;
			if (theFilter != null)
			{
				string genericWhereClause = GenericWhereClause(theFilter, command);
				// An empty result means the filter had no values or no list or range, so nothing,
				// not even AND, is appended.
				if (genericWhereClause.Length > 0)
				{
					if (!firstClause)
					{
						whereText.Append(" AND ");
					}
					whereText.Append(genericWhereClause);
				}
			}
		}


		#region protected abstract Members

		/// <summary>
		/// Name of the InactiveColumnName on the underlying DLO Table
		/// </summary>
		protected abstract string InactiveColumnName { get; }


		/// <summary>
		/// Converts DLO specific properties into a field type that can be parameterized over a database
		/// </summary>
		/// <param name="value">Property name</param>
		/// <returns>The SQL type the parameter will be encoded as</returns>
		protected virtual DbType TypeFromEnum(System.Enum value)
		{
			// Any subclass whose filters reach GenericWhereClause must override this, or building
			// the clause throws.
			throw new NotImplementedException();
		}

		#endregion


		#region protected methods

		/// <summary>
		/// Add a new parameter to a given SQL statement
		/// </summary>
		/// <param name="command">A database command that parameters are being added to</param>
		/// <param name="type">The type of parameter</param>
		/// <param name="name">The name of the parameter</param>
		/// <param name="paramValue">The value of the parameter.</param>
		protected void AppendParameter(IDbCommand command, DbType type, String name, Object paramValue)
		{
			// The parameter is added to the command in call order; the SQL uses positional ?
			// markers, so the order of calls must match the order of markers in the text.
			IDbDataParameter param = command.CreateParameter();
			param.ParameterName = name;
			param.DbType = type;
			param.Value = paramValue;
			command.Parameters.Add(param);
		}


		/// <summary>
		/// Creates a WHERE clause for the generic filter
		/// </summary>
		/// <param name="theFilter">The filter to base the WHERE clause with</param>
		/// <param name="command">Parameters are added to this command</param>
		/// <returns>A WHERE clause</returns>
		protected string GenericWhereClause(GenericFilter theFilter, IDbCommand command)
		{
			return GenericWhereClause(theFilter, command, false);
		}


		/// <summary>
		/// Creates a WHERE clause for the generic filter
		/// </summary>
		/// <param name="theFilter">The filter to base the WHERE clause with</param>
		/// <param name="command">Parameters are added to this command</param>
		/// <param name="exclude">True if the opposite of WHERE filter should be used</param>
		/// <returns>A WHERE clause</returns>
		protected string GenericWhereClause(GenericFilter theFilter, IDbCommand command, bool exclude)
		{
			// Stays empty for a null filter, so the caller appends nothing.
			string result = string.Empty;

			if (theFilter != null)
			{
				string propName;
				DbType vType;
				StringBuilder whereClause;

				whereClause = new StringBuilder();
				propName = ColumnNameFromEnum(theFilter.Property);
				// Called before the list or range is checked, so an override is needed even when
				// neither is set.
				vType = TypeFromEnum(theFilter.Property);

				// A selection list takes precedence; a range is used only when the list is null.
				if (theFilter.SelectionList != null)
				{
					System.Collections.ArrayList valList = theFilter.SelectionList.Values;
					int valCount = valList.Count;
					// An empty list yields an empty clause rather than "IN ()", which would not be
					// valid SQL.
					if (valCount > 0)
					{
						for (int idx = 0; idx < valCount; idx++)
						{
							if (idx == 0)
							{
                                whereClause.AppendFormat(" {0} IN ( ?", propName);
							}
							else
							{
								whereClause.Append(", ?");
							}

							// Names are suffixed with the index to keep them unique, e.g. column
							// Code with three values gives Code0, Code1 and Code2.
							String name = DbManager.Instance.FormatParameter($"{propName}{idx}");
							AppendParameter(command, vType, name, valList[idx]);
						}//end for

                        whereClause.AppendFormat(")");
					}//end if count > 0
				}//end SelectionList
				else if (theFilter.SelectionRange != null)
				{
					// The builder is always empty at this point, so the AND is never written.
					if (whereClause.Length > 0)
						whereClause.Append(" AND ");

					string firstOp;
					if (theFilter.SelectionRange.IncludeStartAt)
						firstOp = "<=";
					else
						firstOp = "<";

					string secOp;
					if (theFilter.SelectionRange.IncludeEndAt)
						secOp = "<=";
					else
						secOp = "<";

                    // This renders as "(start op column) AND (column op end)". The first operator
                    // follows IncludeStartAt and the second follows IncludeEndAt.
                    whereClause.AppendFormat(" ( (? {1} {0}) AND ({0} {2} ?) )", propName, firstOp, secOp);

					// The start parameter must be added before the end parameter to match the
					// order of the two ? markers above.
					string startAtId = DbManager.Instance.FormatParameter(propName + "_L");
					AppendParameter(command, vType, startAtId, theFilter.SelectionRange.StartAt);

					string endAtId = DbManager.Instance.FormatParameter(propName + "_R");
					AppendParameter(command, vType, endAtId, theFilter.SelectionRange.EndAt);
				}//end else if

				result = whereClause.ToString();
				// The Exclude property is used; the exclude argument plays no part in the result.
				if ((theFilter.Exclude) && (result.Length > 0))
				{
					result = string.Format(" NOT ({0})", result);
				}
			}//end if

			return result;
		}

		#endregion protected methods
	}

	#endregion MaintenanceDLO
}
