/*
 * Holds the single set of job default settings as a serializable data object that JobDefaultsDLO
 * fills from a reader and writes back through insert and update parameters. Every persisted
 * property belongs to load group 0, so one group load marks them all as loaded. The key is built
 * from Guid. Guid and CustomFields both create their values lazily on first read, so reading Key
 * or CustomFields can change the object's state. Clone copies the custom field entries so that the
 * copy and the original do not share them.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	using Sage.Zenvato.DataTypes;

	// This purpose of this class is to transfer data between 
	// database or other persistent data store and the user interface.

	[Serializable]
	public class JobDefaultsDHO : Sage.Zenvato.DataAccess.ZenvatoDHO
	{
		/// <summary>
		/// Backing fields for the group 0 properties; JobDefaultsDLO reads every one of them from a
		/// single row, in the column order it selects.
		/// </summary>
		ushort m_accountingModule;
		int m_appLaborBurdenAccnt;
		CustomFieldData[] m_customFields;
		Guid m_guid;
		int m_laborBurdenAccnt;
		decimal m_laborBurdenPercent;
		int m_payRetainageAccnt;
		uint m_progBillingMethod;
		int m_recRetainageAccnt;
		decimal m_retainagePercent;
		bool m_showAPJobWarningForTrx;
		bool m_showARJobWarningForTrx;

		#region Constructor(s)

		public JobDefaultsDHO()
		{
		}

		#endregion

		#region Key Property

		/// <summary>
		/// Reading Key goes through the Guid getter, so an object with an empty Guid gets a new
		/// random one the first time its key is asked for.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				return new KeyInfo<Guid>(Guid);
			}
		}

		#endregion

		#region Property Methods

		public ushort AccountingModule
		{
			[DebuggerStepThrough]
			get
			{
				return m_accountingModule;
			}
			[DebuggerStepThrough]
			set
			{
				m_accountingModule = value;
			}
		} // AccountingModule Property


		public int AppLaborBurdenAccnt
		{
			[DebuggerStepThrough]
			get
			{
				return m_appLaborBurdenAccnt;
			}
			[DebuggerStepThrough]
			set
			{
				m_appLaborBurdenAccnt = value;
			}
		} // AppLaborBurdenAccnt Property


		/// <summary>
		/// Lazily assigns a new Guid when the stored one is System.Guid.Empty, so assigning
		/// Guid.Empty does not stick: the next read replaces it.
		/// </summary>
		public Guid Guid
		{
			get
			{
				if (m_guid == System.Guid.Empty)
				{
					m_guid = System.Guid.NewGuid();
				}

		 		return m_guid;
			}
			[DebuggerStepThrough]
			set
			{
				m_guid = value;
			}
		} // Guid Property


		public int LaborBurdenAccnt
		{
			[DebuggerStepThrough]
			get
			{
				return m_laborBurdenAccnt;
			}
			[DebuggerStepThrough]
			set
			{
				m_laborBurdenAccnt = value;
			}
		} // LaborBurdenAccnt Property


		public decimal LaborBurdenPercent
		{
			[DebuggerStepThrough]
			get
			{
				return m_laborBurdenPercent;
			}
			[DebuggerStepThrough]
			set
			{
				m_laborBurdenPercent = value;
			}
		} // LaborBurdenPercent Property


		public int PayRetainageAccnt
		{
			[DebuggerStepThrough]
			get
			{
				return m_payRetainageAccnt;
			}
			[DebuggerStepThrough]
			set
			{
				m_payRetainageAccnt = value;
			}
		} // PayRetainageAccnt Property


		public uint ProgBillingMethod
		{
			[DebuggerStepThrough]
			get
			{
				return m_progBillingMethod;
			}
			[DebuggerStepThrough]
		    set
			{
				m_progBillingMethod = value;
			}
		} // ProgBillingMethod Property


		public int RecRetainageAccnt
		{
			[DebuggerStepThrough]
			get
			{
				return m_recRetainageAccnt;
			}
			[DebuggerStepThrough]
			set
			{
				m_recRetainageAccnt = value;
			}
		} // RecRetainageAccnt Property


		public decimal RetainagePercent
		{
			[DebuggerStepThrough]
			get
			{
				return m_retainagePercent;
			}
			[DebuggerStepThrough]
		    set
			{
				m_retainagePercent = value;
			}
		} // RetainagePercent Property


		public bool ShowAPJobWarningForTrx
		{
			[DebuggerStepThrough]
			get
			{
				return m_showAPJobWarningForTrx;
			}
			[DebuggerStepThrough]
			set
			{
				m_showAPJobWarningForTrx = value;
			}
		} // ShowAPJobWarningForTrx Property


		public bool ShowARJobWarningForTrx
		{
			[DebuggerStepThrough]
			get
			{
				return m_showARJobWarningForTrx;
			}
			[DebuggerStepThrough]
			set
			{
				m_showARJobWarningForTrx = value;
			}
		} // ShowARJobWarningForTrx Property

		/// <summary>
		/// Creates five default CustomFieldData entries on first read when none are set. The DLO
		/// indexes entries 0 to 4 on load, insert and update, so an assigned array needs at least
		/// five entries.
		/// </summary>
		public CustomFieldData[] CustomFields
		{
			get
			{
				if (m_customFields == null)
				{
					m_customFields = new CustomFieldData[5];
		
					for (int i = 0; i < 5; i++)
					{
						m_customFields[i] = new CustomFieldData();
					}
				}
		
				return m_customFields;
			}
			[DebuggerStepThrough]
			set
			{
				m_customFields = value;
			}
		}

		#endregion

		#region Methods

        /// <summary>
        /// Maps each persisted property name, including Revision from the base class, to load group
        /// 0. Any other name returns -1, which IsPropertyLoaded treats as a property of the base
        /// class.
        /// </summary>
        public override int GetGroupNumber(String propertyName)
		{
			
			switch(propertyName)
			{				
				case "AccountingModule":
				case "AppLaborBurdenAccnt":
				case "CustomFields":
				case "Guid":
				case "LaborBurdenAccnt":
				case "LaborBurdenPercent":
				case "PayRetainageAccnt":
				case "ProgBillingMethod":
				case "RecRetainageAccnt":
				case "RetainagePercent":
				case "Revision":
				case "ShowAPJobWarningForTrx":
				case "ShowARJobWarningForTrx":
					return 0;

				default:
					return -1;
			}
		}

		/// <summary>
		/// For example, "RetainagePercent" gives 0 and is answered by HasGroupBeenLoaded(0), while
		/// an unknown name gives -1 and is passed to the base implementation.
		/// </summary>
		public override bool IsPropertyLoaded(String propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);

			// If the group number is NOT from the base class (therefore it is from the "default" base class)
			// then test it against the loaded groups. 
			// Otherwise use the base class implementation of this method.
			if (groupNumber >= 0)
				return HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}


		/// <summary>
		/// Starts from the base clone, then gives it the array returned by
		/// Helpers.DeepCopyArrayUsingClone, so edits to one object's custom field entries do not
		/// show in the other; when this object's array is null nothing is copied.
		/// </summary>
		public override object Clone()
		{
			JobDefaultsDHO clone = (JobDefaultsDHO)base.Clone();

			if (m_customFields != null)
			{
				clone.m_customFields = Helpers.DeepCopyArrayUsingClone<CustomFieldData>(m_customFields);
			}
			return clone;
		} // Clone method

		#endregion
	}
}
