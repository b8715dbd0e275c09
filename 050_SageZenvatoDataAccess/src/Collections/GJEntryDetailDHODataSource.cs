/*
 * Loads general journal entry detail lines, optionally narrowed to one parent entry identified by
 * its PostOrder. The key is recorded by the parent constructor or the PostOrderGJEntry setter. It
 * then drives a PostOrder condition in AppendToWhereClause and a direct child load through
 * GJEntryDetailDLO in GetAllData. A key of 0 means the entry is unsaved and returns an empty list.
 */
#pragma warning disable CS0067 // We can't remove entire chunks of code generated in ADA to remove unused events.
#pragma warning disable CS1591 // We can't add comments to data access code.
namespace Sage.Zenvato.DataAccess.Collections
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    
    public class GJEntryDetailDHODataSource : DHODataSource
    {
        /// <summary>
        /// Parent entry PostOrder; 0 marks an unsaved entry.
        /// </summary>
        int m_postOrderGJEntry;
        /// <summary>
        /// True once a key is recorded; never reset here.
        /// </summary>
        bool m_hasGJEntryKeyBeenSet;
        
        public GJEntryDetailDHODataSource() : this(false)
        {
        }
        
        public GJEntryDetailDHODataSource(bool async) : base(async)
        {
        }
        
        public GJEntryDetailDHODataSource(GJEntryDHO parent) : this(parent, false)
        {
        }
        
        public GJEntryDetailDHODataSource(GJEntryDHO parent, bool async) : this(async)
        {
            // Copies the parent's PostOrder; a null parent throws NullReferenceException.
            m_postOrderGJEntry = parent.PostOrder;
            m_hasGJEntryKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(GJEntryDetailDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return GJEntryDetailDLO.Instance;
            }
        }
        
        public int PostOrderGJEntry
        {
            [DebuggerStepThrough()]
            get
            {
                return m_postOrderGJEntry;
            }
            set
            {
                m_postOrderGJEntry = value;
                // Assigning 0 still sets the flag, so IsForNewParent becomes true.
                m_hasGJEntryKeyBeenSet = true;
            }
        }
        
        public bool IsGJEntryParentSet
        {
            get
            {
                return m_hasGJEntryKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                return (m_hasGJEntryKeyBeenSet && (m_postOrderGJEntry == 0));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasGJEntryKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasGJEntryKeyBeenSet)
            {
                if ((isFirstClause == false))
                {
                    // After a preceding clause the output is " AND ( PostOrder = ?)"; as the first
                    // clause it is " PostOrder = ?".
                    builder.Append(" AND (");
                }
                builder.Append(" PostOrder = ?");
                // Added together with its marker; the int is cast to uint to fit DbType.UInt32.
                EntityDLO.AddParameter(command, false, ":PostOrder", DbType.UInt32, ((uint)(m_postOrderGJEntry)));
                if ((isFirstClause == false))
                {
                    builder.Append(")");
                }
            }
        }
        
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable all = null;
            if (IsForNewParent)
            {
                // For an unsaved entry, an empty ArrayList is returned and the database is not
                // touched.
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsGJEntryParentSet)
                {
                    propNames = new String[] {
                            "PostOrder"};
                    key = new KeyInfo<int>(m_postOrderGJEntry);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = GJEntryDetailDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // Releases the operation even when Open or the load throws.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Only with no key set; filter reaches the base class here and nowhere else.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
