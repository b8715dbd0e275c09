using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Microsoft.VisualBasic;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Holding Object.  This class would be used to ferry data to and from the Data Layer to different callers.<p><b>***WARNING*** this grouped object is being made available for developers to access payment methods' custom fields.</b> This means that the structure may change in the future if those fields are no longer needed or structured the way they are today.</p>
    /// </summary>
    [Serializable()]
    public class PaymentMethodDHO : ZenvatoDHO
    {
        private int						m_recordNumber;
        private Guid					m_paymentMethodKey;
        private uint					m_areaKey;
        private uint					m_paymentMethodIndex;
		private string					m_paymentMethodDesc = String.Empty;
 
        /// <summary>
        /// Default constructor.
        /// </summary>
		public PaymentMethodDHO()
		{
		}

		/// <summary>
		/// Return the key for this DHO
		/// </summary>
        public override KeyInfoBase Key
		{
			get
			{
				// Composite key of record number and payment-method Guid; reading it also creates
				// the Guid if it is still empty.
				return new KeyInfo<int, Guid>(this.RecordNumber, this.PaymentMethodKey);
			}
		}

		#region Properties
		/// <summary>
		/// Record Number
		/// </summary>
		public int RecordNumber 
		{ 
			[DebuggerStepThrough()]       
			get { return m_recordNumber; }
			[DebuggerStepThrough()]       
			set { m_recordNumber = value; }
		}

		/// <summary>
		/// Payment Method Key
		/// </summary>
		public Guid PaymentMethodKey 
		{ 
			get 
			{ 
				// An empty key is replaced by a fresh Guid on first read, so the getter has a side
				// effect and a DHO never reports Guid.Empty.
				if (m_paymentMethodKey == System.Guid.Empty)
					m_paymentMethodKey = System.Guid.NewGuid();

				return m_paymentMethodKey; 
			}
			[DebuggerStepThrough()]       
			set { m_paymentMethodKey = value; }
		}

		/// <summary>
		/// Area Key
		/// </summary>
		public uint AreaKey 
		{ 
			[DebuggerStepThrough()]       
			get { return m_areaKey; }
			[DebuggerStepThrough()]       
			set { m_areaKey = value; }
		}

		/// <summary>
		/// Payment Method Index
		/// </summary>
		public uint PaymentMethodIndex 
		{ 
			[DebuggerStepThrough()]       
			get { return m_paymentMethodIndex; }
			[DebuggerStepThrough()]       
			set { m_paymentMethodIndex = value; }
		}

		/// <summary>
		/// Payment Method Set Description
		/// </summary>
		public string PaymentMethodDesc 
		{ 
			[DebuggerStepThrough()]       
			get { return m_paymentMethodDesc; }
			[DebuggerStepThrough()]       
			set { m_paymentMethodDesc = value; }
		}


		#endregion

		#region Overrides
		/// <summary>
		/// Return the group for a property
		/// </summary>
		/// <param name="propertyName">Property</param>
		/// <returns>Return group number for the property</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// -1 marks a property outside every group, which IsPropertyLoaded hands on to the base
			// class.
			int groupNumber = -1;

			switch(propertyName)
			{
				case "RecordNumber":
				case "PaymentMethodKey":
				case "AreaKey":
				case "PaymentMethodIndex":
				case "PaymentMethodDesc":
				case "Revision":
					groupNumber = 0;
					break;
            }

			return groupNumber;
		}

		/// <summary>
		/// Determine if a given property has been loaded in this DHO
		/// </summary>
		/// <param name="propertyName">Property</param>
		/// <returns>True if the DHO is considered loaded</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int testGroup = GetGroupNumber(propertyName);

			// A grouped property counts as loaded only when its whole group has been loaded.
			if (testGroup >= 0)
				return base.HasGroupBeenLoaded(testGroup);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Clone a DHO (so that we can use it and modify it without impacting the original DHO's properties)
		/// </summary>
		/// <returns>Cloned DHO</returns>
        public override object Clone()
		{
			// Adds no fields of its own to the copy; this only casts the base clone to this type.
			PaymentMethodDHO	dho	= (PaymentMethodDHO)base.Clone();
			return dho;
		}
		#endregion
	}
}
