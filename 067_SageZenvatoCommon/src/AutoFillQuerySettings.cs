/*
 * Holds what an autofill lookup needs: a table, a column, a distinct flag and WHERE clause text,
 * to which the longer constructor can add a filter that drops null and empty column values.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
	public class AutoFillQuerySettings : QuerySettings
	{
	#region Variables

		private string m_TableName;
		private string m_ColumnName;
		private bool m_Distinct;
		private string m_WhereClause;

	#endregion


	#region Constructors

		public AutoFillQuerySettings()
		{
			m_TableName = "";
			m_ColumnName = "";
			m_Distinct = false;
			m_WhereClause = "";
		}

		public AutoFillQuerySettings(string tableName, string columnName, bool distinct, string whereClause)
			:this(tableName, columnName, distinct, whereClause, false)
		{
		}

		public AutoFillQuerySettings(string tableName, string columnName, bool distinct, string whereClause, bool includeBlanks)
		{
			m_TableName = tableName;
			m_ColumnName = columnName;
			m_Distinct = distinct;
			m_WhereClause = whereClause;
			
			// A passed clause must already begin with WHERE, since the keyword is only added when
			// it is empty; an empty clause for column Name becomes " WHERE ( (Name IS NOT NULL)
			// AND (Name <> '') )".
			if(false == includeBlanks)
			{
				if(string.IsNullOrEmpty(whereClause))
				{
					m_WhereClause = " WHERE ";
				}
				else
				{
					m_WhereClause += " AND ";
				}

				m_WhereClause += "( (" + columnName + " IS NOT NULL) AND (" + columnName + " <> '') )";
			}
		}

	#endregion

	#region Properties

		public string TableName
		{
			get
			{
				return m_TableName; 
			}
			set
			{
			    m_TableName=value; 
			}
		}

		public string ColumnName
		{
			get
			{
				return m_ColumnName; 
			}
			// Changing the column later leaves the filter text built from the old column in
			// WhereClause.
			set
			{
				m_ColumnName=value; 
			}
		}

		public bool Distinct
		{
			get
			{
				return m_Distinct;
			}
			set
			{
				m_Distinct=value;
			}
		}

		public virtual string WhereClause
		{
			get{ return m_WhereClause; }
			set{ m_WhereClause = value; }
		}

	#endregion

	} // class AutoFillQuerySettings

} // namespace Sage.Zenvato.Common
