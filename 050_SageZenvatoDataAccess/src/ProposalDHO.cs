/*
 * Holds one proposal record in memory. The constructor stamps the journal identifiers, scalar
 * properties keep the proposal-specific values, and the list of detail rows is created only on
 * first access to ProposalDetails. Every property declared here belongs to load group 0, so
 * IsPropertyLoaded asks the base whether group 0 has been loaded and sends any other name to the
 * base's own check. Clone relies on the base copy for inherited state, then gives the copy its own
 * detail list when the original already has one loaded.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Diagnostics;

	using TProperty = Sage.Zenvato.DataTypes.PropertyEnums.ProposalProperty;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataAccess.Collections;


	//--------------------------------------------------------------------------------
	/// <summary>
	///		ProposalDHO Class.
	/// </summary>
	//--------------------------------------------------------------------------------
	[Serializable]
	public class ProposalDHO : OrderDHO
	{
		#region Constructor

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Default constructor.
		/// </summary>
		//--------------------------------------------------------------------------------
		public ProposalDHO() : base()
		{
			// Runs after the base constructor, so these three journal settings replace whatever
			// the base assigned and mark each new instance as a proposal.
			JournalKey.Journal = Sage.Zenvato.DataTypes.JournalType.JrnlQuotes;
			ExtendedType = Sage.Zenvato.DataTypes.JournalTypesEx.XJTProposal;
			JournalEx = Sage.Zenvato.DataTypes.JournalExType.ProposalEx;
		}

		#endregion // Constructor
				
		#region Public Properties

		//--------------------------------------------------------------------------------
		/// <summary>
		///		The key for this DHO.
		/// </summary>
		//--------------------------------------------------------------------------------
		public override KeyInfoBase Key
		{
			// A fresh key object is built from JournalGUID on every read, so the key always
			// reflects the current JournalGUID rather than a cached value.
			get
			{
				return new KeyInfo<Guid>(JournalGUID);
			}
		}

		public ushort ProposalAccepted
		{
			[DebuggerStepThrough]
			get { return m_proposalAccepted;  }
			[DebuggerStepThrough]
			set { m_proposalAccepted = value; }
		}

		public DateTime? DateDue
		{
			[DebuggerStepThrough]
			get { return m_dateDue;  }
			[DebuggerStepThrough]
			set { m_dateDue = value; }
		}

		public uint EmpRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_empRecordNumber;  }
			[DebuggerStepThrough]
			set { m_empRecordNumber = value; }
		}

		public string Comment
		{
			[DebuggerStepThrough]
			get { return m_comment;  }
			[DebuggerStepThrough]
			set { m_comment = value; }
		}
		
		public string Comment2
		{
			[DebuggerStepThrough]
			get { return m_comment2;  }
			[DebuggerStepThrough]
			set { m_comment2 = value; }
		}

        public DateTime? GoodThruDate
        {
            [DebuggerStepThrough]
            get { return m_goodThruDate; }
            [DebuggerStepThrough]
            set { m_goodThruDate = value; }
        }

        public string Comment3
        {
            [DebuggerStepThrough]
            get { return m_comment3; }
            [DebuggerStepThrough]
            set { m_comment3 = value; }
        }

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Returns true if the ProposalDetails list has been loaded.
		/// </summary>
		//--------------------------------------------------------------------------------
		public bool HasProposalDetailsBeenLoaded { get { return (m_proposalDetails != null); } }

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Contained ProposalDetails.
		/// </summary>
		//--------------------------------------------------------------------------------
		public EntityDHOList ProposalDetails
		{
			get
			{
				// Creating the list here is the point at which HasProposalDetailsBeenLoaded turns
				// true. The data source is handed this proposal, and later reads return the same
				// list object.
				if (m_proposalDetails == null)
				{
					m_proposalDetails = new EntityDHOList(new ProposalDetailDHODataSource(this));
				}

				return m_proposalDetails;
			}
		}

		#endregion // Public Properties

		#region Public Methods

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Gets the group number for the specified property.
		///	</summary>
		//--------------------------------------------------------------------------------
		public override int GetGroupNumber(string propertyName)
		{
			// Every proposal-level property, including the detail list, maps to group 0. For
			// example, "Comment3" returns 0, while any name not listed falls through to -1.
			switch (propertyName)
			{
			case "ProposalAccepted":
			case "DateDue":
			case "EmpRecordNumber":
			case "Comment":
			case "Comment2":
            case "Comment3":
			case "ProposalDetails":
            case "GoodThruDate":
				return 0;
			}
			
			return -1;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Returns true if the property is loaded; false otherwise.
		///	</summary>
		//--------------------------------------------------------------------------------
		public override bool IsPropertyLoaded(string propertyName)
		{
			// A non-negative group means the name is declared in this class, so loading is judged
			// per group; -1 sends inherited names to the base check instead.
			int groupNumber = GetGroupNumber(propertyName);
			
			if (groupNumber >= 0)
				return base.HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Creates a copy of this DHO.
		///	</summary>
		//--------------------------------------------------------------------------------
		public override object Clone()
		{
            // The cast assumes base.Clone produces a ProposalDHO instance.
            ProposalDHO newProposal = (ProposalDHO)base.Clone();

            // Only an already loaded list is copied. Building a new list and copying the entries
            // into it keeps the copy from holding the original's list object; an unloaded list
            // stays unloaded and is not fetched here.
            if (m_proposalDetails != null)
            {
                // The data source here is built with a second argument of false, unlike the
                // one-argument form used by the lazy ProposalDetails getter.
                ProposalDetailDHODataSource proposalDetailsDS = new ProposalDetailDHODataSource(this, false);
                newProposal.m_proposalDetails = new EntityDHOList(proposalDetailsDS);
                newProposal.m_proposalDetails.CopyFrom(m_proposalDetails);
            }

            return newProposal;
		}

		#endregion // Public Methods
		
		#region Private Data Members

        private ushort m_proposalAccepted;
        private DateTime? m_dateDue;
        private uint m_empRecordNumber;
        /// <summary>
        /// The three comment fields start as empty strings rather than null, so a new proposal
        /// reads back "" until a value is set.
        /// </summary>
        private string m_comment = String.Empty;
        private string m_comment2 = String.Empty;
        private string m_comment3 = String.Empty;
        private DateTime? m_goodThruDate;

		// Child collections
		private EntityDHOList m_proposalDetails;
		#endregion // Private Data Members
	}
}
