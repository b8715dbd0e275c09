using System;
using System.Diagnostics;

using Sage.Zenvato.Common;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Project: DataAccess.
	/// 
	/// File: EnvironmentSettingDHO.cs
	///
	/// Description: Contains an Environment Setting record
	/// 
	/// Business rules: none
	/// </summary>
	[Serializable]
	public class EnvironmentSettingDHO : ZenvatoDHO
	{
		//
		// EnvironmentSettingDHO constructor
		//
		#region EnvironmentSettingDHO Constructor
		
		/// <summary>
		/// EnvironmentSettingDHO constructor
		/// </summary>
		public EnvironmentSettingDHO()
		{
		}

		#endregion
		
		//
		// Define the one way on how to identify this object
		//
		#region Definition of the primary key(s)

		///<summary>
		/// This method will return the key that makes this object unique from the others
		///</summary>
		///<value>The <see cref="KeyInfoBase">Key</see> overide</value>
		public override KeyInfoBase Key
		{
			get
			{
				// The identity is always the GUID. Reading GuidKey here gives a fresh object its
				// GUID, so the key and later inserts share the same value.
				return (new KeyInfo<Guid>(this.GuidKey));
			}
		}
		
		#endregion
	

		//
		// Property definitions here
		//
		#region Public Property Methods

		/// <summary>
		/// Get or sets RecordNumber.
		/// </summary>
        public int RecordNumber
		{
            [DebuggerStepThrough()]
            get { return m_recordNumber; }
            [DebuggerStepThrough()]
            set { m_recordNumber = value; }
		}

		/// <summary>
		/// Get or sets GuidKey.
		/// </summary>
		public Guid GuidKey
		{
			get 
			{
			    // An empty GUID stands for "not yet assigned". The first read fixes a new GUID, so
			    // this getter never returns Guid.Empty. Setting Guid.Empty makes the next read
			    // generate a different GUID.
			    if (m_guidKey == Guid.Empty)
			    {
			        m_guidKey = Guid.NewGuid();
			    }

				return (m_guidKey); 
			}
			[DebuggerStepThrough()]
			set { m_guidKey = value; }
		}

		/// <summary>
		/// Get or sets Category.
		/// </summary>
        public string Category
		{
            [DebuggerStepThrough()]
            get { return m_category; }
            [DebuggerStepThrough()]
            set { m_category = value; }
		}

		/// <summary>
		/// Get or sets ValueName.
		/// </summary>
        public string ValueName
		{
            [DebuggerStepThrough()]
            get { return m_valueName; }
            [DebuggerStepThrough()]
            set { m_valueName = value; }
		}

		/// <summary>
		/// Get or sets NumericValue.
		/// </summary>
        public int NumericValue
		{
            [DebuggerStepThrough()]
            get { return m_numericValue; }
            [DebuggerStepThrough()]
            set { m_numericValue = value; }
		}

		/// <summary>
		/// Get or sets DateTimeValue.
		/// </summary>
        public DateTime? DateTimeValue
		{
            [DebuggerStepThrough()]
            get { return m_dateTimeValue; }
            [DebuggerStepThrough()]
            set { m_dateTimeValue = value; }
		}

		/// <summary>
		/// Get or sets TextValue.
		/// </summary>
        public string TextValue
		{
            [DebuggerStepThrough()]
            get { return m_textValue; }
            [DebuggerStepThrough()]
            set { m_textValue = value; }
		}
		
		#endregion	  


		#region Private Member Variables
		
		/// <summary>
		/// RecordNumber is filled from the database: by the insert's output parameter or when the
		/// row is read back. It stays 0 until then.
		/// </summary>
		private int m_recordNumber;
        private Guid m_guidKey;
		/// <summary>
		/// The string fields start as empty strings, not null, so a new object writes empty text
		/// rather than NULL unless a caller sets null.
		/// </summary>
		private string m_category = string.Empty;
		private string m_valueName = string.Empty;
		private int m_numericValue;
		/// <summary>
		/// This is nullable so that a setting with no date value can round-trip as NULL.
		/// </summary>
		private DateTime? m_dateTimeValue;
		private string m_textValue = string.Empty;
		
		#endregion	  

		#region IDatabaseObject Members

		/// <summary>
		/// <see cref="EntityDHO.GetGroupNumber"/>
		/// </summary>
		/// <remarks>
		/// Objects with simple primative types are included in group 0.
		/// In cases where there are many properties, they will be divided up into 
		/// logical sub-groups so that the DHO can be loaded in pieces on demand.
		/// </remarks>
		public override int GetGroupNumber(string propertyName)
		{
			// Every mapped property, including Revision, is in group 0, so one load fills the
			// whole record. A name not listed returns -1, and IsPropertyLoaded then defers to the
			// base class.
			switch (propertyName)
			{
				case "GuidKey":
				case "RecordNumber":
				case "Category":
				case "ValueName":
				case "NumericValue":
				case "DateTimeValue":
				case "TextValue":
				case "Revision":
					return(0);
				default:
					return(-1);
			}
		}

		/// <summary>
		/// <see cref="EntityDHO.IsPropertyLoaded"/>
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// A negative group means the name is not one of this record's columns, so the base
			// class decides.
			if (groupNumber < 0)
			{
			    return (base.IsPropertyLoaded(propertyName));
			}

		    return(this.HasGroupBeenLoaded(groupNumber));
		}
		
		#endregion

		#region ICloneableEx Members
	
		/// <summary>
		/// Shallow clone of this object, and all properties set at the time of cloning.  This excludes indirectly owned objects.
		/// </summary>
		public override object Clone()
		{ 
			// The clone comes from the base class. No field here holds an owned object, so nothing
			// extra is copied.
			EnvironmentSettingDHO cloned = (EnvironmentSettingDHO) base.Clone();
			return cloned;
		}

		#endregion
	}
}
