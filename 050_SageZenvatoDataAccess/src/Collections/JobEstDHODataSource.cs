/*
 * Serves JobEstDHO records through JobEstDLO.Instance, optionally narrowed to the estimates of one
 * job. The job's RecordNumber is the key, set from a JobDHO passed to a constructor or through the
 * JobRecordNumberJob setter. Either way a flag is raised that controls filtering and child
 * loading. A set key of 0 marks an unsaved job, and GetAllData then returns an empty list without
 * opening the operation.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
	using Sage.Zenvato.DataAccess;
#region JobEstDHODataSource

	public class JobEstDHODataSource : DHODataSource
	{
		#region Data members

		// Foreign keys
		private int m_jobRecordNumberJob;
		/// <summary>
		/// The flag separates a key set to 0 from the default 0.
		/// </summary>
		private bool m_hasJobKeyBeenSet = false;
		#endregion

		#region DHODataSource methods

		public JobEstDHODataSource ()
			: this (false) { }

		public JobEstDHODataSource (bool async)
			: base (async) {  }

		public JobEstDHODataSource (JobDHO parent)
			: this (parent, false)
		{}

		public JobEstDHODataSource (
			JobDHO parent, 
			bool async)
			: this (async)
		{ 
      // The parent's RecordNumber is copied at construction and not refreshed.
      m_jobRecordNumberJob = parent.RecordNumber;
			m_hasJobKeyBeenSet = true;
		}

		protected override Type ItemType
		{
			get 
			{
				return typeof(JobEstDHO); 
			}
		}

		protected override EntityDLO DLO 
		{ 
			get { return JobEstDLO.Instance; }
		}

    public int JobRecordNumberJob
    {
      [ System.Diagnostics.DebuggerStepThrough () ]
      get {return m_jobRecordNumberJob;}
      set 
      { 
        // Assigning any value, 0 included, raises the flag.
        m_jobRecordNumberJob = value; 
        m_hasJobKeyBeenSet = true;
      }
    }

    public bool IsJobParentSet
    {
      get {return m_hasJobKeyBeenSet;}
    }

    public override bool IsForNewParent
    {
      get
      {
        return
          (m_hasJobKeyBeenSet && m_jobRecordNumberJob == 0)
          ;
      }
    }

    public override bool HasAParent
    {
      get
      {
        return
          (m_hasJobKeyBeenSet)
          ;
      }
    }

    /// <summary>
    /// If isFirstClause is false, this yields " AND ( JobRecordNumber = ?)"; otherwise it yields
    /// the bare condition. The matching UInt32 parameter is added to command.
    /// </summary>
    public override void AppendToWhereClause (IDbCommand command, StringBuilder builder, bool isFirstClause)
    {
      if (m_hasJobKeyBeenSet)
      {
        if (!isFirstClause)
          builder.Append(" AND (");
        builder.Append(" JobRecordNumber = ?");
        EntityDLO.AddParameter (command, false, ":JobRecordNumber", DbType.UInt32, (UInt32)m_jobRecordNumberJob);
        if (!isFirstClause)
          builder.Append(")");
      }
    }

    public override IEnumerable GetAllData(
      EntitySortOrder filter)
    {
      IEnumerable coll = null;   
      if ( this.IsForNewParent)
      {
        coll = new ArrayList();
      }
      else
      {
        string[] columns = null;
        KeyInfoBase parentKey = null;
        if ( IsJobParentSet)
        {
          // This column name is quoted and qualified with "Est", while AppendToWhereClause writes
          // the bare JobRecordNumber.
          columns = new string[] { "\"Est\".\"JobRecordNumber\""};
          parentKey = new KeyInfo<int>(m_jobRecordNumberJob);
        }
        if ( null != parentKey)
        {
          try
          {
            // The operation is opened before the load and released in finally, even when
            // LoadChildrenOf throws.
            this.Operation.Open();
            coll = JobEstDLO.Instance.LoadChildrenOf(parentKey, columns, this.Operation);
          }
          finally{this.ReleaseOperation ();}
        }
        else
        {
          coll = base.GetAllData(filter);
        }
      }
      return coll;
    }
		#endregion DHODataSource methods
	}
  #endregion JobEstDHODataSource
}
