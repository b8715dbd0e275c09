/*
 * Wraps a UPSPackageData record in a change-tracking component that a parent object owns under a
 * named property. Every public property reads straight from the wrapped record. A setter only acts
 * when the new value differs from the current one: it calls PrePropertySet with the old and new
 * values, writes the record, and then calls PostPropertySet. The internal Data property swaps the
 * whole record without those calls. Clone copies the record and builds a new component that keeps
 * the same parent and property name.
 */
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>The UPS Package component class used to communicate with the UPS Shipping.</summary>
	public class UPSPackage : ValidatingComponent
	{
        #region Private Members
        /// <summary>
        /// Holds every value the properties expose, since this class keeps no other state of its
        /// own; while it is null, every property getter throws.
        /// </summary>
        private UPSPackageData m_data;
		#endregion

		#region Constructors
		/// <summary>Default constructor.</summary>
		public UPSPackage( ITracksChanges parent, string parentPropertyName )
            : base( parent, parentPropertyName )
		{
            // Starts from a fresh record, so the properties read whatever defaults UPSPackageData
            // gives them.
            m_data = new UPSPackageData();
		}

		/// <summary>
		/// Stores the given record as it is, without any check. Clone relies on this and passes
		/// null when the source has no record.
		/// </summary>
		public UPSPackage(ITracksChanges parent, string parentPropertyName, UPSPackageData data) 
            : base( parent, parentPropertyName )
		{
            m_data = data;
		}

        /// <summary>
        /// Forwards the values to the UPSPackageData constructor in the same order as its own
        /// parameters.
        /// </summary>
        public UPSPackage( ITracksChanges parent, string parentPropertyName, Int16 caseNumber, PackageType package, decimal weight, decimal height,
                           decimal width, decimal length, decimal insuredValue, bool hasAdditionalHandling, string trackingNumber )
            : base( parent, parentPropertyName )
		{
            m_data = new UPSPackageData(caseNumber, package, weight, height, width, length, insuredValue, hasAdditionalHandling, trackingNumber);
		}
		#endregion

		#region Internal Properties
        /// <summary>
        /// Both accessors work on the whole record, and the setter does not call PrePropertySet or
        /// PostPropertySet, so replacing the record this way sends out no per-property notices.
        /// </summary>
        internal UPSPackageData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }
		#endregion

		#region Public Properties
        public Int16 CaseNumber
        {
            [DebuggerStepThrough]
            get { return m_data.CaseNumber; }
            set
            {
                // Setting a value equal to the current one does nothing, so no Pre or Post call
                // happens.
                if (CaseNumber != value)
                {
                    // The old value is read through the getter before the write, so PrePropertySet
                    // sees the value that is about to be replaced.
                    PrePropertySet("CaseNumber", CaseNumber, value);
                    try
                    {
                        m_data.CaseNumber = value;
                    }
                    finally
                    {
                        // Runs even if the write throws. If PrePropertySet itself throws, neither
                        // the write nor this call happens.
                        PostPropertySet("CaseNumber", value);
                    }
                }
            }
        }

        public decimal Weight
        {
			[DebuggerStepThrough]
			get { return m_data.Weight; }
            set
            {
                // Decimal equality ignores scale, so changing Weight from 5.0 to 5.00 counts as no
                // change and sends no notice.
                if (Weight != value)
                {
                    PrePropertySet("Weight", Weight, value);
                    try
                    {
                        m_data.Weight = value;
                    }
                    finally
                    {
                        PostPropertySet("Weight", value);
                    }
                }
            }
        }

        public decimal Height
        {
			[DebuggerStepThrough]
			get { return m_data.Height; }
            set
            {
                if (Height != value)
                {
                    PrePropertySet("Height", Height, value);
                    try
                    {
                        // The same pattern repeats for each dimension, so Height, Width and Length
                        // each send their own notice under their own name.
                        m_data.Height = value;
                    }
                    finally
                    {
                        PostPropertySet("Height", value);
                    }
                }
            }
        }

        public decimal Width
        {
			[DebuggerStepThrough]
			get { return m_data.Width; }
            set
            {
                if (Width != value)
                {
                    PrePropertySet("Width", Width, value);
                    try
                    {
                        m_data.Width = value;
                    }
                    finally
                    {
                        PostPropertySet("Width", value);
                    }
                }
            }
        }           

        public decimal Length
        {
			[DebuggerStepThrough]
			get { return m_data.Length; }
            set
            {
                if (Length != value)
                {
                    PrePropertySet("Length", Length, value);
                    try
                    {
                        m_data.Length = value;
                    }
                    finally
                    {
                        PostPropertySet("Length", value);
                    }
                }
            }
        }

        public decimal InsuredValue
        {
			[DebuggerStepThrough]
			get { return m_data.InsuredValue; }
            set
            {
                if (InsuredValue != value)
                {
                    PrePropertySet("InsuredValue", InsuredValue, value);
                    try
                    {
                        // InsuredValue follows the same guard as the dimensions, with no range
                        // check, so zero or negative values are stored as given.
                        m_data.InsuredValue = value;
                    }
                    finally
                    {
                        PostPropertySet("InsuredValue", value);
                    }
                }
            }
        }             

       
        public bool HasAdditionalHandling
        {
			[DebuggerStepThrough]
			get { return m_data.HasAdditionalHandling; }
            set
            {
                // A bool can only flip, so every set that passes this guard toggles the flag and
                // sends one notice.
                if (HasAdditionalHandling != value)
                {
                    PrePropertySet("HasAdditionalHandling", HasAdditionalHandling, value);
                    try
                    {
                        m_data.HasAdditionalHandling = value;
                    }
                    finally
                    {
                        PostPropertySet("HasAdditionalHandling", value);
                    }
                }
            }
        }

        public PackageType Package
        {
			[DebuggerStepThrough]
			get { return m_data.Package; }
            set
            {
                if (Package != value)
                {
                    PrePropertySet("Package", Package, value);
                    try
                    {
                        m_data.Package = value;
                    }
                    finally
                    {
                        PostPropertySet("Package", value);
                    }
                }
            }
        }           

        public string TrackingNumber
        {
			[DebuggerStepThrough]
			get { return m_data.TrackingNumber; }
            set
            {
                // String != compares by value, so setting the same text again does nothing. A
                // change from null to "" still counts and sends notices.
                if (TrackingNumber != value)
                {
                    PrePropertySet("TrackingNumber", TrackingNumber, value);
                    try
                    {
                        m_data.TrackingNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("TrackingNumber", value);
                    }
                }
            }
        }           
        #endregion

        #region Clone Members
        /// <summary>Clones the object.</summary>
        public override object Clone()
        {
            // When the source has no record, the clone also gets none instead of a new default
            // one.
            UPSPackageData data = null;

            // The record is copied through its own Clone, so later edits to the copy go to a
            // separate record, as far as UPSPackageData.Clone copies it.
            if (m_data != null)
                data = (UPSPackageData)m_data.Clone();

            // The clone keeps the same Parent and ParentPropertyName as the source. Only the
            // record is copied, and the three-argument constructor makes no Pre or Post calls.
            return new UPSPackage( Parent, ParentPropertyName, data );
        }
        #endregion
    }
}
