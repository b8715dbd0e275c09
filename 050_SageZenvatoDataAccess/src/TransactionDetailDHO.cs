using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/*! \file TransactionDetailDHO.cs
		\brief Definition of the data-holder class TransactionDetailDHO.
	*/

	#region Data-Holder Object
	/*!
		\brief Data-holder object (DHO) that holds data corresponding
		to rows in the TransactionDetail table.

		Reference the product documentation for specific rules and more information
		on how to use this data access object.

		This code is automatically generated.
	*/
	[Serializable]
	public abstract class TransactionDetailDHO : ZenvatoDHO
	{
		/*!
			\brief Create a new TransactionDetailDHO object.
		*/
		public TransactionDetailDHO() : base()
		{
			// The field initializers leave both values at the enum's zero value. None is assigned
			// explicitly so that new rows start with it.
			JournalRowEx = JournalRowExType.None;
			LinkJournalRowEx = JournalRowExType.None;
		}

		/// <summary>
		/// Key information.
		/// </summary>
		public override KeyInfoBase Key
		{
			// Reading the key goes through the GUID getter. On a new row, reading the key
			// therefore assigns the GUID that the row keeps from then on.
			get { return new KeyInfo<Guid>(GUID); }
		}

		#region Database Columns

		/*!
			\brief Amount property (SDK type 9).
		*/
		public decimal Amount
		{
			[DebuggerStepThrough]
			get { return m_amount; }
			[DebuggerStepThrough]
			set
			{
				m_amount = value;
			}
		}

		/*!
			\brief DateCleared property (SDK type 17).
		*/
		public DateTime? DateCleared
		{
			[DebuggerStepThrough]
			get { return m_dateCleared; }
			[DebuggerStepThrough]
			set
			{
				m_dateCleared = value;
			}
		}

		/*!
			\brief DistNumber property (SDK type 2).
		*/
		public uint DistNumber
		{
			[DebuggerStepThrough]
			get { return m_distNumber; }
			[DebuggerStepThrough]
			set
			{
				m_distNumber = value;
			}
		}

		/*!
			\brief GLAcntNumber property (SDK type 1).
		*/
		public int GLAcntNumber
		{
			[DebuggerStepThrough]
			get { return m_GLAcntNumber; }
			[DebuggerStepThrough]
			set
			{
				m_GLAcntNumber = value;
			}
		}

		/*!
			\brief GUID property (SDK type 13).
		*/
		public Guid GUID
		{
			get
			{
				// Give records without a GUID a new one.
				if (m_GUID == Guid.Empty)
				{
					m_GUID = Guid.NewGuid();
				}
				return m_GUID;
			}
			[DebuggerStepThrough]
			set
			{
				m_GUID = value;
			}
		}

		/*!
			\brief IncludeinGL property (SDK type 16).
		*/
		public bool IncludeinGL
		{
			[DebuggerStepThrough]
			get { return m_includeinGL; }
			[DebuggerStepThrough]
			set
			{
				m_includeinGL = value;
			}
		}

		/*!
			\brief Journal property (SDK type of enumeration JournalType).
		*/
		public Sage.Zenvato.DataTypes.JournalType Journal
		{
			[DebuggerStepThrough]
			get { return m_journal; }
			[DebuggerStepThrough]
			set
			{
				m_journal = value;
			}
		}

		/*!
			\brief PostOrder property (SDK type 1).
		*/
		public int PostOrder
		{
			[DebuggerStepThrough]
			get { return m_postOrder; }
			[DebuggerStepThrough]
			set
			{
				m_postOrder = value;
			}
		}

		/*!
			\brief RowDate property (SDK type 17).
		*/
		public DateTime RowDate
		{
			[DebuggerStepThrough]
			get { return m_rowDate; }
			[DebuggerStepThrough]
			set
			{
				m_rowDate = value;
			}
		}

		/*!
			\brief RowDescription property (SDK type 3).
		*/
		public string RowDescription
		{
			[DebuggerStepThrough]
			get { return m_rowDescription; }
			[DebuggerStepThrough]
			set
			{
				m_rowDescription = value;
			}
		}

		/*!
			\brief RowNumber property (SDK type 2).
		*/
		public uint RowNumber
		{
			[DebuggerStepThrough]
			get { return m_rowNumber; }
			[DebuggerStepThrough]
			set
			{
				m_rowNumber = value;
			}
		}

		/*!
			\brief RowType property (SDK type of enumeration JrnlRowType).
		*/
		public Sage.Zenvato.DataTypes.JrnlRowType RowType
		{
			[DebuggerStepThrough]
			get { return m_rowType; }
			[DebuggerStepThrough]
			set
			{
				m_rowType = value;
			}
		}

		/*!
			\brief CostRecordNumber property (SDK type 1).
		*/
		public int CostRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_costRecordNumber; }
			[DebuggerStepThrough]
			set
			{
				m_costRecordNumber = value;
			}
		}

		/*!
			\brief JobRecordNumber property (SDK type 1).
		*/
		public int JobRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_jobRecordNumber; }
			[DebuggerStepThrough]
			set
			{
				m_jobRecordNumber = value;
			}
		}

		/*!
			\brief PhaseRecordNumber property (SDK type 1).
		*/
		public int PhaseRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_phaseRecordNumber; }
			[DebuggerStepThrough]
			set
			{
				m_phaseRecordNumber = value;
			}
		}

		/*!
			\brief JournalRowEx property (SDK type of enumeration JournalRowExType).
		*/
		public Sage.Zenvato.DataTypes.JournalRowExType JournalRowEx
		{
			[DebuggerStepThrough]
			get { return m_JournalRowEx; }
			[DebuggerStepThrough]
			set
			{
				m_JournalRowEx = value;
			}
		}

		/*!
			\brief LinkJournalRowEx property (SDK type of enumeration JournalRowExType).
		*/
		public Sage.Zenvato.DataTypes.JournalRowExType LinkJournalRowEx
		{
			[DebuggerStepThrough]
			get { return m_LinkJournalRowEx; }
			[DebuggerStepThrough]
			set
			{
				m_LinkJournalRowEx = value;
			}
		}

		#endregion

		/*!
			\brief Returns the index number of the field group that contains
			the given property.
			\param propertyName Property name.
			\returns Group number.
		*/
		public override int GetGroupNumber(string propertyName)
		{
			#region Switch statement for Amount, DateCleared, DistNumber, GLAcntNumber, GUID, IncludeinGL, Journal, PostOrder, Revision, RowDate, RowDescription, RowNumber, RowType, CostRecordNumber, JobRecordNumber, PhaseRecordNumber, JournalRowEx, LinkJournalRowEx
		// Every column property belongs to field group 0, so loading group 0 loads all of them.
		switch (propertyName)
		{
		case "Amount":
		case "DateCleared":
		case "DistNumber":
		case "GLAcntNumber":
		case "GUID":
		case "IncludeinGL":
		case "Journal":
		case "PostOrder":
		case "Revision":
		case "RowDate":
		case "RowDescription":
		case "RowNumber":
		case "RowType":
		case "CostRecordNumber":
		case "JobRecordNumber":
		case "PhaseRecordNumber":
		case "JournalRowEx":
		case "LinkJournalRowEx":
			return 0;
		}
		#endregion

		// An unknown name returns -1. IsPropertyLoaded then passes that name on to the base class.
		return -1;
		}

		/*!
			\brief Returns whether the given property has been loaded already.
			\param propertyName Property name (case-sensitive).
			\returns True if property was loaded, false otherwise.
		*/
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// Group numbers start at 0, so only -1 means the property is not one of this class's
			// columns.
			if (groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}

		/*!
			\brief Return a complete copy of this object and all its properties.
			\returns Deep copy of this object.
		*/
		public override object Clone()
		{
			// The copy comes entirely from base.Clone. This class adds no copying of its own
			// fields.
			TransactionDetailDHO clone = ((TransactionDetailDHO)(base.Clone()));

			return clone;
		}

		#region Members

		/*!
			\brief Backing field for Amount.
		*/
		private decimal m_amount = new decimal();

		/*!
			\brief Backing field for DateCleared.
		*/
		private DateTime? m_dateCleared = null;

		/*!
			\brief Backing field for DistNumber.
		*/
		private uint m_distNumber = new uint();

		/*!
			\brief Backing field for GLAcntNumber.
		*/
		private int m_GLAcntNumber = new int();

		/*!
			\brief Backing field for GUID.
		*/
		private Guid m_GUID = new Guid();

		/*!
			\brief Backing field for IncludeinGL.
		*/
		private bool m_includeinGL = new bool();

		/*!
			\brief Backing field for Journal.
		*/
		private JournalType m_journal = new JournalType();

		/*!
			\brief Backing field for PostOrder.
		*/
		private int m_postOrder = new int();

		/*!
			\brief Backing field for RowDate.
		*/
		private DateTime m_rowDate = new DateTime();

		/*!
			\brief Backing field for RowDescription.
		*/
		private string m_rowDescription = string.Empty;

		/*!
			\brief Backing field for RowNumber.
		*/
		private uint m_rowNumber = new uint();

		/*!
			\brief Backing field for RowType.
		*/
		private JrnlRowType m_rowType = new JrnlRowType();

		/*!
			\brief Backing field for CostRecordNumber.
		*/
		private int m_costRecordNumber = new int();

		/*!
			\brief Backing field for JobRecordNumber.
		*/
		private int m_jobRecordNumber = new int();

		/*!
			\brief Backing field for PhaseRecordNumber.
		*/
		private int m_phaseRecordNumber = new int();

		/*!
			\brief Backing field for JournalRowEx.
		*/
		private JournalRowExType m_JournalRowEx = new JournalRowExType();

		/*!
			\brief Backing field for LinkJournalRowEx.
		*/
		private JournalRowExType m_LinkJournalRowEx = new JournalRowExType();

		#endregion
	}

	#endregion
}
