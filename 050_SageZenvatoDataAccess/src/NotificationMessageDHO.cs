using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// The Data Hiding Object (DHO) for the NotificationMsg table that NotificationMessageDLO reads
	/// and writes (RecordNumber, Message); NotificationDHO.Message holds one.
	/// </summary>
	[Serializable]
	public class NotificationMessageDHO : ZenvatoDHO
	{
		private int m_recordNumber;
		private string m_message = string.Empty;

		public NotificationMessageDHO()
		{
		}

		/// <summary>
		/// One row of the message table, by RecordNumber (the key NotificationMessageDLO.GetKeyFromReader builds).
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<int>(RecordNumber); }
		}

		public int RecordNumber
		{
			[DebuggerStepThrough] get { return m_recordNumber; }
			[DebuggerStepThrough] set { m_recordNumber = value; }
		}

		public string Message
		{
			[DebuggerStepThrough] get { return m_message; }
			[DebuggerStepThrough] set { m_message = value; }
		}

		/// <summary>
		/// Both columns are in the DLO's only group, 0.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "RecordNumber":
				case "Message":
					return 0;
			}
			return -1;
		}

		public override object Clone()
		{
			return (NotificationMessageDHO)base.Clone();
		}
	}
}
