/*
 * Loads attachments, optionally narrowed to those belonging to one attachment bundle identified by
 * its Guid. Once the bundle key is recorded by the parent constructor or the
 * BundleGuidAttachmentBundle setter, AppendToWhereClause adds a BundleGuid condition to queries
 * built by the base class. GetAllData then fetches the children through
 * AttachmentDLO.LoadChildrenOf. Guid.Empty is treated as a bundle not yet saved and yields an
 * empty list. Without a recorded key, all behaviour comes from DHODataSource.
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
    
    public class AttachmentDHODataSource : DHODataSource
    {
        /// <summary>
        /// Guid of the parent bundle; Guid.Empty marks a bundle with no stored attachments yet.
        /// </summary>
        Guid m_bundleGuidAttachmentBundle;
        /// <summary>
        /// Becomes true when a bundle key is recorded and is never reset by this class.
        /// </summary>
        bool m_hasAttachmentBundleKeyBeenSet;
        
        public AttachmentDHODataSource() : this(false)
        {
        }
        
        public AttachmentDHODataSource(bool async) : base(async)
        {
        }
        
        public AttachmentDHODataSource(AttachmentBundleDHO parent) : this(parent, false)
        {
        }
        
        public AttachmentDHODataSource(AttachmentBundleDHO parent, bool async) : this(async)
        {
            // Takes the parent's Guid once at construction; a null parent throws
            // NullReferenceException.
            m_bundleGuidAttachmentBundle = parent.Guid;
            m_hasAttachmentBundleKeyBeenSet = true;
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(AttachmentDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                return AttachmentDLO.Instance;
            }
        }
        
        public Guid BundleGuidAttachmentBundle
        {
            [DebuggerStepThrough()]
            get
            {
                return m_bundleGuidAttachmentBundle;
            }
            set
            {
                m_bundleGuidAttachmentBundle = value;
                // Assigning Guid.Empty still sets the flag, which makes IsForNewParent true.
                m_hasAttachmentBundleKeyBeenSet = true;
            }
        }
        
        public bool IsAttachmentBundleParentSet
        {
            get
            {
                return m_hasAttachmentBundleKeyBeenSet;
            }
        }
        
        public override bool IsForNewParent
        {
            get
            {
                return (m_hasAttachmentBundleKeyBeenSet && (m_bundleGuidAttachmentBundle == Guid.Empty));
            }
        }
        
        public override bool HasAParent
        {
            get
            {
                return m_hasAttachmentBundleKeyBeenSet;
            }
        }
        
        public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasAttachmentBundleKeyBeenSet)
            {
                // A preceding clause causes the condition to be wrapped, giving " AND ( BundleGuid
                // = ?)"; as the first clause it is just " BundleGuid = ?".
                if ((isFirstClause == false))
                {
                    builder.Append(" AND (");
                }
                builder.Append(" BundleGuid = ?");
                // The Guid is added through the dedicated Guid helper rather than AddParameter, in
                // the same step as its marker.
                EntityDLO.AddGuidParameter(command, false, ":BundleGuid", m_bundleGuidAttachmentBundle);
                if ((isFirstClause == false))
                {
                    builder.Append(")");
                }
            }
        }
        
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable all = null;
            // For an unsaved bundle an empty ArrayList is returned and no database operation is
            // opened.
            if (IsForNewParent)
            {
                all = new ArrayList();
            }
            else
            {
                string[] propNames = null;
                KeyInfoBase key = null;
                if (IsAttachmentBundleParentSet)
                {
                    propNames = new String[] {
                            "BundleGuid"};
                    key = new KeyInfo<Guid>(m_bundleGuidAttachmentBundle);
                }
                if ((key != null))
                {
                    try
                    {
                        this.Operation.Open();
                        all = AttachmentDLO.Instance.LoadChildrenOf(key, propNames, this.Operation);
                    }
                    finally
                    {
                        // The finally block releases the operation even if opening or loading
                        // fails.
                        this.ReleaseOperation();
                    }
                }
                else
                {
                    // Only used with no bundle key; the sort order reaches the base class here but
                    // is not used by the child load above.
                    all = base.GetAllData(filter);
                }
            }
            return all;
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
