/*
 * Holds one external application's access record as plain settable fields. Most of its strings
 * start empty, so they read as non-null until a caller assigns one. The record is identified by
 * RecordNumber alone, wrapped in an Int32 key. Every name listed in GetGroupNumber, including
 * Revision, belongs to load group 0. So asking whether any of them is loaded reduces to whether
 * group 0 has been loaded, and unrecognised names fall back to the base class check.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data holder for an external application's access record.
	/// </summary>
	[Serializable]
	public class APIApplicationAccessDHO : ZenvatoDHO
	{
		/// <summary>
		/// constructor
		/// </summary>
		public APIApplicationAccessDHO() : base()
		{	}

		#region EntityDHO Overridden Methods

		/// <summary>
		/// Key
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// A new key object is built on every read, so a key taken before RecordNumber
				// changes keeps the old number.
				return new KeyInfo<Int32>(RecordNumber);
			}
		}

		#endregion

		/// <summary>
		/// Record Number
		/// </summary>
		public Int32 RecordNumber
		{
			[DebuggerStepThrough]
			get
			{
				return m_recordNumber;
			}
			[DebuggerStepThrough]
			set
			{
				m_recordNumber = value;
			}
		}

		/// <summary>
		/// Checksum key
		/// </summary>
		public String ChecksumKey
		{
			[DebuggerStepThrough]
			get { return m_checksumKey; }
			[DebuggerStepThrough]
			set { m_checksumKey = value; }
		}

		/// <summary>
		/// Application name
		/// </summary>
		public String Name
		{
			[DebuggerStepThrough]
			get { return m_name; }
			[DebuggerStepThrough]
			set { m_name = value; }
		}

		/// <summary>
		/// Product Name
		/// </summary>
		public String ProductName
		{
			[DebuggerStepThrough]
			get { return m_productName; }
			[DebuggerStepThrough]
			set { m_productName = value; }
		}

		/// <summary>
		/// Version
		/// </summary>
		public String Version
		{
			[DebuggerStepThrough]
			get { return m_version; }
			[DebuggerStepThrough]
			set { m_version = value; }
		}

		/// <summary>
		/// Publisher
		/// </summary>
		public String Publisher
		{
			[DebuggerStepThrough]
			get { return m_publisher; }
			[DebuggerStepThrough]
			set { m_publisher = value; }
		}

		/// <summary>
		/// Signing authority
		/// </summary>
		public String SigningAuthority
		{
			[DebuggerStepThrough]
			get { return m_signingAuthority; }
			[DebuggerStepThrough]
			set { m_signingAuthority = value; }
		}

		/// <summary>
		/// Certificate hash
		/// </summary>
		public String CertificateHash
		{
			[DebuggerStepThrough]
			get { return m_certificateHash; }
			[DebuggerStepThrough]
			set { m_certificateHash = value; }
		}

		/// <summary>
		/// Application checksum
		/// </summary>
		public String ApplicationChecksum
		{
			[DebuggerStepThrough]
			get { return m_applicationChecksum; }
			[DebuggerStepThrough]
			set { m_applicationChecksum = value; }
		}

		/// <summary>
		/// Supplemental Description
		/// </summary>
		public String SupplementalDescription
		{
			[DebuggerStepThrough]
			get { return m_supplementalDescription; }
			[DebuggerStepThrough]
			set { m_supplementalDescription = value; }
		}

		/// <summary>
		/// Supplemental Checksum
		/// </summary>
		public String SupplementalChecksum
		{
			[DebuggerStepThrough]
			get { return m_supplementalChecksum; }
			[DebuggerStepThrough]
			set { m_supplementalChecksum = value; }
		}

		/// <summary>
		/// Access
		/// </summary>
		public AuthorizationResult Access
		{
			[DebuggerStepThrough]
			get { return m_access; }
			[DebuggerStepThrough]
			set { m_access = value; }
		}

		/// <summary>
		/// DEK ID
		/// </summary>
		public Int32 DEKId
		{
			[DebuggerStepThrough]
			get { return m_dekId; }
			[DebuggerStepThrough]
			set { m_dekId = value; }
		}

		/// <summary>
		/// Validation Check
		/// </summary>
		public String ValidationCheck
		{
			[DebuggerStepThrough]
			get { return m_validationCheck; }
			[DebuggerStepThrough]
			set { m_validationCheck = value; }
		}

		/// <summary>
		/// User Name
		/// </summary>
		public String UserName
		{
			[DebuggerStepThrough]
			get { return m_userName; }
			[DebuggerStepThrough]
			set { m_userName = value; }
		}

		/// <summary>
		/// Maps a property name to its load group. Each listed name returns 0, and any other string
		/// returns -1, including a name that differs only in letter case. A new property needs its
		/// name added here, or IsPropertyLoaded will hand it to the base class instead of the group
		/// 0 check.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch(propertyName)
			{
				case "RecordNumber":
				case "ChecksumKey":
				case "Name":
				case "ProductName":
				case "Version":
				case "Publisher":
				case "SigningAuthority":
				case "CertificateHash":
				case "ApplicationChecksum":
				case "SupplementalDescription":
				case "SupplementalChecksum":
				case "Access":
				case "DEKId":
				case "Revision":
				case "ValidationCheck":
				case "UserName":
					{
						return 0;
					}
			}

			return -1;
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNum = GetGroupNumber(propertyName);

			// Example: "Name" gives group 0, so the answer is HasGroupBeenLoaded(0); "Foo" gives
			// -1 and is answered by base.IsPropertyLoaded("Foo").
			return (groupNum >= 0) ? HasGroupBeenLoaded(groupNum) : base.IsPropertyLoaded (propertyName);
		}

		/// <summary>
		/// Clone the Entity
		/// </summary>
		/// <returns>a Clone of the DHO</returns>
		public override Object Clone()
		{
			// No fields are copied here, so the clone holds whatever the base clone copies. The
			// cast throws InvalidCastException if the base returns an object of another type.
			APIApplicationAccessDHO apia = (APIApplicationAccessDHO)base.Clone();

			return apia;
		}

		#region Fields
		private Int32 m_recordNumber;
		/// <summary>
		/// Starting at String.Empty means an unset string never reads as null. The setters store
		/// whatever they are given, including null.
		/// </summary>
		private String m_checksumKey = String.Empty;
		private String m_name = String.Empty;
		private String m_productName = String.Empty;
		private String m_version = String.Empty;
		private String m_publisher = String.Empty;
		private String m_signingAuthority = String.Empty;
		private String m_certificateHash = String.Empty;
		private String m_applicationChecksum = String.Empty;
		private String m_supplementalDescription = String.Empty;
		private String m_supplementalChecksum = String.Empty;
		/// <summary>
		/// Until assigned, Access holds its enum's zero value and the two Int32 fields hold 0.
		/// </summary>
		private AuthorizationResult m_access;
		private Int32 m_dekId;
		private String m_validationCheck = String.Empty;
		private String m_userName = String.Empty;
		#endregion
	}
}
