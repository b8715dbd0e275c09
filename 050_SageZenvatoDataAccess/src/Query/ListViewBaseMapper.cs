using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Maps list-view field names to SQL expressions. In normal mode the map holds SQL strings.
	/// When BuildSchemaComplexityMap is true it holds complexity levels instead, and the lookup
	/// methods check which mode is active.
	/// </summary>
	public abstract class ListViewBaseMapper : IEnumerable
	{
        /// <summary>
        /// Level -1 columns are always included. Levels 0 and up are included only when the field
        /// is in RequiredMapperFields. A level also selects the FROM fragment with the same number.
        /// </summary>
        protected const int REQUIRED_SQL = -1;
        // The level the customer, employee and deposits maps give their always-selected key columns.
        protected const int UNUSED_FLAG = REQUIRED_SQL;
        protected const int DEFAULT_SQL_LEVEL = 0;
        protected const int SQL_COMPLEX_LVL_1 = 1;
        protected const int SQL_COMPLEX_LVL_2 = 2;
        protected const int SQL_COMPLEX_LVL_3 = 3;
        protected const int SQL_COMPLEX_LVL_4 = 4;
        protected const int SQL_COMPLEX_LVL_5 = 5;
        protected const int SQL_COMPLEX_LVL_6 = 6;
        protected const int SQL_COMPLEX_LVL_7 = 7;

		public ListViewBaseMapper()
		{ }

        public ListViewBaseMapper(RequiredMapperFields requiredFields)
            : this()
        {
            this.m_requiredFields = requiredFields;
        }

        public virtual string FromField
        {
            get { return this.CalculateFromClause(); }
        }

        public string ViewName
        {
            get { return this.m_viewName; }
            set { this.m_viewName = value; }
        }

        public object RuntimeData
        {
            get { return this.m_runtimeData; }
            set { this.m_runtimeData = value; }
        }

        public RequiredMapperFields RequireFields
        {
            get { return this.m_requiredFields; }
            set
            {
                this.m_requiredFields = value;
                this.m_isInitialized = false;
            }
        }

        /// <summary>
        /// Changing the mode empties the map so the two kinds of values never mix. The map is
        /// rebuilt by the next Initialize that runs.
        /// </summary>
        public bool BuildSchemaComplexityMap
        {
            get { return this.m_buildSchemaComplexityMap; }
            set
            {
                this.m_buildSchemaComplexityMap = value;
                this.m_isInitialized = false;

                this.m_schemaMap.Clear();
                this.m_groupByFields.Clear();
                this.m_referencedFromLevels.Clear();
            }
        }

        /// <summary>
        /// Returns at least 0, so a map that uses only level -1 reports 0.
        /// </summary>
        protected int HighestSqlComplexityLevel
        {
            get
            {
                int highestComplexity = 0;
                if (this.m_referencedFromLevels.Count > 0)
                {
                    this.m_referencedFromLevels.Sort();
                    highestComplexity = Math.Max(highestComplexity, 
                        this.m_referencedFromLevels[this.m_referencedFromLevels.Count - 1]);
                } 
                return highestComplexity;
            }
        }

        public ListViewQueryFilterContainer Filters
        {
            get { return this.m_filter; }
            set { this.m_filter = value; }
        }

        /// <summary>
        /// Does nothing once initialized. Assigning RequireFields or calling Reinitialize forces a
        /// full rebuild on the next call.
        /// </summary>
        public void Initialize()
        {
            if (this.m_isInitialized)
            {
                return;
            }

            this.m_schemaMap.Clear();
            this.m_groupByFields.Clear();
            this.m_referencedFromLevels.Clear();

            this.BuildSchemaMap();

            this.m_isInitialized = true;
        }

        public void Reinitialize()
        {
            this.m_isInitialized = false;
        }

		protected abstract void BuildSchemaMap(); 

		/// <summary>
		/// used toe access a database field name from the view field name
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public string GetSchemaName(string fieldName)
		{
            if (this.m_buildSchemaComplexityMap)
            {
                throw new Exception("GetSchemaName cannot be used when true == m_buildSchemaComplexityMap because the hash table is not built for generating SQL");
            }

			if (!this.m_isInitialized)
			{
				this.Initialize();
			}

			string schemaName = string.Empty;
			if (m_schemaMap.ContainsKey(fieldName))
			{
				foreach (DictionaryEntry entry in this.m_schemaMap)
				{
					if( fieldName.CompareTo(entry.Key as string) == 0)
					{
						schemaName = entry.Value as string;
						break;
					}
				}
			}
			return schemaName;
		}
        /// <summary>
        /// used toe access a database field name from the view field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetFieldName(string dbSchemaName)
        {
            if (this.m_buildSchemaComplexityMap)
            {
                throw new Exception("GetFieldName cannot be used when true == m_buildSchemaComplexityMap because the hash table is not built for generating SQL");
            }

            if (!this.m_isInitialized)
            {
                this.Initialize();
            }

            string fieldName = string.Empty;
            if (this.m_schemaMap.ContainsValue(dbSchemaName))
            {
                foreach (DictionaryEntry entry in this.m_schemaMap) 
                {
                    if (dbSchemaName.CompareTo(entry.Value as string) == 0)
                    {
                        fieldName = entry.Key as string;
                        break;
                    }
                }
            }
            return fieldName;
        }
        /// <summary>
        /// Used to access the sql complexity for a field from the view field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public int GetFieldSqlComplexity(string fieldName)
        {
            if (!this.m_buildSchemaComplexityMap)
            {
                throw new Exception("GetFieldSqlComplexity cannot be used when false == m_buildSchemaComplexityMap because the hash table is built for generating SQL");
            }

            if (!this.m_isInitialized)
            {
                this.Initialize();
            }

            int sqlComplexity = 0;
            if (this.m_schemaMap.ContainsKey(fieldName))
            {
                foreach (DictionaryEntry entry in this.m_schemaMap)
                {
                    if (fieldName.CompareTo(entry.Key as string) == 0)
                    {
                        try
                        {
                            sqlComplexity = (int)entry.Value;
                            break;
                        }
                        catch (Exception) { /*bury cast failure in debug */}
                    }
                }
            }
            return sqlComplexity;
        }

        /// <summary>
        /// Returns the temp tables to create, with their create commands 
        /// and the action to be taken when a table exists
        /// </summary>
        public virtual TempTableInfo[] GetTempTableInfo()
        {
            // Null means the view needs no temporary tables.
            return null;
        }

        public virtual void PostCreateTempTables(TempTableInfo[] tempTables)
        {
        }

        public virtual string GetPreQueries(int index, object runtimeData)
        {
            return string.Empty;
        }

        public virtual string GetPostQueries(int index, object runtimeData)
        {
            return string.Empty;
        }

        public virtual void AddStandardFilters(ListViewQueryFilterContainer filter)
        {}

        public virtual string GroupByFields
        {
            get
            {
                return string.Join(",", this.m_groupByFields.ToArray());
            }
        }

		/// <summary>
		/// Formats the date as year-month-day for use inside SQL literals.
		/// </summary>
		public static string Convert2SQLDate(DateTime theDate)
		{
			return theDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
		} 

        /// <summary>
        /// Returns the condition of the first TransactionDate filter. Returns an empty string when
        /// there is no filter or no match.
        /// </summary>
        protected static string GetTrxDateFilterCondition(ListViewQueryFilterContainer filters)
        {
            string condition = string.Empty;
            if (filters != null)
            {
                for (int i=0; i<filters.Count; i++)
                {
                    if (filters[i].FieldName == "TransactionDate")
                    {
                        condition = filters[i].Condition;
                        break;
                    }
                }
            }
            return condition;
        }

        /// <summary>
        /// Returns the condition of the first TrxIsPosted filter. Returns an empty string when
        /// there is no filter or no match.
        /// </summary>
        protected static string GetIsPostedFilterCondition(ListViewQueryFilterContainer filters)
        {
            string condition = string.Empty;
            if (filters != null)
            {
                for (int i = 0; i < filters.Count; i++)
                {
                    if (filters[i].FieldName == "TrxIsPosted")
                    {
                        condition = filters[i].Condition;
                        break;
                    }
                }
            }
            return condition;
        }

        /// <summary>
        /// Adds a map from an schema name to a field name
        /// </summary>
        /// <param name="schemaName">EX JrnlHdr.JournalEx</param>
        /// <param name="fieldName">EX JournalEx</param>
		protected void AddSchemaMap(string dbSchemaName, string fieldName)
        {
			this.AddSchemaMap(dbSchemaName, fieldName, false);
        }

        /// <summary>
        /// Adds a map from an schema name to a field name
        /// </summary>
        /// <param name="schemaName">EX JrnlHdr.JournalEx</param>
        /// <param name="fieldName">EX JournalEx</param>
        protected void AddSchemaMap(string dbSchemaName, string fieldName, bool isGroupByField)
        {
            // Keyed by field name. Hashtable.Add throws ArgumentException if the same field name
            // is mapped twice in one build.
            m_schemaMap.Add(fieldName, dbSchemaName);
            if (isGroupByField)
            {
                this.m_groupByFields.Add(fieldName);
            }
        }
        /// <summary>
        /// Add a map to the schema. Determines whether to add FROM based on the required fields collection
        /// and also if field is required to be in the FROM clause due to lvl of complexity needed for the 
        /// data aggregation
        /// </summary>
        /// <param name="dbSchemaName"></param>
        /// <param name="fieldName"></param>
        /// <param name="sqlComplexityLevel">complexity lvl equates to fromClauseIndex for safety (0 is first in FROM, n is last in FROM)</param>
        protected void AddSchemaMap(string dbSchemaName, string fieldName, int sqlComplexityLevel)
        {
            this.AddSchemaMap(dbSchemaName, fieldName, sqlComplexityLevel, false);
        }

        /// <summary>
        /// Add a map to the schema. Determines whether to add FROM based on the required fields collection
        /// and also if field is required to be in the FROM clause due to lvl of complexity needed for the 
        /// data aggregation
        /// </summary>
        /// <param name="dbSchemaName"></param>
        /// <param name="fieldName"></param>
        /// <param name="sqlComplexityLevel">complexity lvl equates to fromClauseIndex for safety (0 is first in FROM, n is last in FROM)</param>
        protected void AddSchemaMap(string dbSchemaName, string fieldName, int sqlComplexityLevel, bool isGroupByField)
        {
            // In complexity mode every field is recorded with its level, whether or not it was
            // requested.
            if (this.m_buildSchemaComplexityMap == true)
            {
                this.AddComplexityMap(dbSchemaName, fieldName, sqlComplexityLevel);
            }
            else
            {
                if (null == this.m_requiredFields)
                {
                    throw new Exception("m_requiredFields is null.  To use this implemenation of SchemaMap a RequiredMapperFields is required");
                }

                // Skips optional columns the caller did not request. Their FROM level then stays
                // unreferenced, so its joins are left out.
                if (sqlComplexityLevel > REQUIRED_SQL && false == m_requiredFields.Contains(new RequiredMapField(fieldName)))
                {
                    return;
                }

                // Records the level once so its FROM fragment is emitted a single time.
                if (false == m_referencedFromLevels.Contains(sqlComplexityLevel))
                {
                    m_referencedFromLevels.Add(sqlComplexityLevel);
                }

                this.AddSchemaMap(dbSchemaName, fieldName, isGroupByField);
            }
        }

        protected void AddComplexityMap(string dbSchemaName, string fieldName, int sqlComplexityLevel)
        {
            m_schemaMap.Add(fieldName, sqlComplexityLevel);
        }

        /// <summary>
        /// By default a second fragment for a level is appended to the first. Pass false to replace
        /// it instead.
        /// </summary>
        protected void AddFromFieldMap(int sqlComplexityLevel, string sFromSql, bool bAppendToExisting)
        {
            if (false == this.FromClauseDictionary.ContainsKey(sqlComplexityLevel))
            {
                this.FromClauseDictionary.Add(sqlComplexityLevel, sFromSql);
            }
            else
            {
                if (bAppendToExisting)
                {
                    this.FromClauseDictionary[sqlComplexityLevel] += sFromSql;
                }
                else
                {
                    this.FromClauseDictionary[sqlComplexityLevel] = sFromSql;
                }
            }
        }

        protected void AddFromFieldMap(int sqlComplexityLevel, string sFromSql)
        {
            this.AddFromFieldMap(sqlComplexityLevel, sFromSql, true);
        }

        /// <summary>
        /// Emits fragments in ascending level order, so -1 (the base table) comes first and later
        /// joins can refer to it. Referenced levels with no fragment are skipped, and an empty
        /// string is returned when nothing is registered.
        /// </summary>
        protected string CalculateFromClause()
        {
            StringBuilder sb = new StringBuilder();

            //for each referenced from level, get the from string added by child and 
            //build the complete from clause
            if ((this.FromClauseDictionary.Count > 0) && (this.m_referencedFromLevels.Count > 0))
            {
                this.m_referencedFromLevels.Sort();
                foreach (int level in this.m_referencedFromLevels)
                {
                    if (FromClauseDictionary.ContainsKey(level))
                    {
                        sb.Append(FromClauseDictionary[level]);
                    }
                }
            }

            return sb.ToString();
        }
        private Dictionary<int, string> FromClauseDictionary
        {
            get
            {
                if (this.m_FromClauseDictionary == null)
                {
                    this.m_FromClauseDictionary = new Dictionary<int, string>();
                }
                return this.m_FromClauseDictionary;
            }
        }

        #region IEnumerable Members
        /// <summary>
        /// Enumerating triggers Initialize, so a fresh mapper yields the full map for the current
        /// mode.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (this.m_isInitialized == false)
            {
                this.Initialize();
            }
            return this.m_schemaMap.GetEnumerator();
        }

        #endregion

        private RequiredMapperFields m_requiredFields;
        private bool m_isInitialized;
        private bool m_buildSchemaComplexityMap;
        private Hashtable m_schemaMap = new Hashtable();
        private List<string> m_groupByFields = new List<string>();
        private object m_runtimeData;
        private ListViewQueryFilterContainer m_filter;
        private string m_viewName = string.Empty;
        /// <summary>
        /// Filled only in SQL mode, as columns at each level are added.
        /// </summary>
        protected List<int> m_referencedFromLevels = new List<int>();
        private Dictionary<int, string> m_FromClauseDictionary;
    }
}
