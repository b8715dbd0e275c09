/*
 * Holds the search criteria a query is built from, on top of the settings inherited from
 * QuerySettings: the columns to select, a group of property filters, a free-text search value,
 * distinct and hide-inactive flags, and an opaque query identifier. The select-column list and the
 * filter group are created empty on first read, so callers can add to them without a null check. A
 * second specification can be attached as a union, and attaching it marks that specification's
 * IsUnion flag.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Principal;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common.Filter;

#endregion

namespace Sage.Zenvato.Common.Query
{
    /// <summary>
    /// This object defines the search criteria and is the base object for all queries
    /// </summary>
    public class QuerySpecification : QuerySettings
    {
        #region Fields
        /// <summary>
        /// Queries are distinct by default until a caller clears this flag.
        /// </summary>
        private bool m_distinct = true;
        private bool m_hideInactive;
        private List<Enum> m_selectColumns;
        private PropertyFilterGroup m_propertyFilterGroup;
        private string m_searchValue;
        /// <summary>
        /// Only the UnionSpecification setter of another instance sets this; the class exposes no
        /// public setter.
        /// </summary>
        private bool m_isUnion = false;
        private QuerySpecification m_unionSpecification;
        private Object m_QueryID;
        #endregion

        #region Constructors

        /// <summary>
        /// The list is kept as passed, not copied, so the caller's later changes to it show up
        /// here; null is accepted and replaced by an empty list on first read.
        /// </summary>
        public QuerySpecification(List<Enum> selectColumns)
        {
            m_selectColumns = selectColumns;
        }

        #endregion

        #region Properties

        public bool Distinct
        {
            [DebuggerStepThrough]
            get { return m_distinct; }
            [DebuggerStepThrough]
            set { m_distinct = value; }
        }

        public bool HideInactive
        {
            [DebuggerStepThrough]
            get { return m_hideInactive; }
            [DebuggerStepThrough]
            set { m_hideInactive = value; }
        }

        public List<Enum> SelectColumns
        {
            get
            {
                if (m_selectColumns == null)
                {
                    m_selectColumns = new List<Enum>();
                }
                return m_selectColumns;
            }
            set
            {
                m_selectColumns = value;
            }
        }

        public PropertyFilterGroup Filters
        {
            [DebuggerStepThrough]
            get
            {
                if (m_propertyFilterGroup == null)
                {
                    m_propertyFilterGroup = new PropertyFilterGroup();
                }
                return m_propertyFilterGroup;
            }
            [DebuggerStepThrough]
            set { m_propertyFilterGroup = value; }
        }

        public string SearchValue
        {
            get { return m_searchValue; }
            set { m_searchValue = value; }
        }

        public bool IsUnion
        {
            get { return m_isUnion; }
        }


        public QuerySpecification UnionSpecification 
        { 
            get {return m_unionSpecification; }
            // Assigning null removes the link but leaves IsUnion true on the specification that
            // was attached before.
            set
            {
                m_unionSpecification = value;

                if (m_unionSpecification != null)
                {
                    // Setting the private field of another instance works because both objects are
                    // of this same class.
                    m_unionSpecification.m_isUnion = true;
                }
            }
        }

        /// <summary>
        /// Unique identifier synonymous to DbQueryDef object in DAO object
        /// </summary>
        public Object QueryID
        {
            [DebuggerStepThrough]
            get { return m_QueryID; }
            [DebuggerStepThrough]
            set { m_QueryID = value; }
        }

        #endregion  
    }
}
