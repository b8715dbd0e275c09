using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the Data Hiding Object (DHO) for the NotificationAddMsg table.
	/// </summary>
	[Serializable]
	public class NotificationAdditionalMessageDHO : ZenvatoDHO
	{
		#region Private Member Variables

		private int m_recordNumber;
		/// <summary>
		/// Starts empty rather than null so a new record can be written without first setting a
		/// message.
		/// </summary>
		private string m_additionalMessage = string.Empty;

		#endregion

		/// <summary>
		/// Constructs the NotificationAdditionalMessageDHO class.
		/// </summary>
		public NotificationAdditionalMessageDHO() 
		{
		}

		/// <summary>
		/// This identifies a unique row in the notification add msg table.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// The key is built fresh from RecordNumber on each call, so it reflects the number
				// assigned after an insert.
				return new KeyInfo<int>(RecordNumber);
			}
		}

		/// <summary>
		/// The Id of a notification.
		/// </summary>
		public int RecordNumber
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
		/// The additional message of the notification.
		/// </summary>
		public string AdditionalMessage
		{
			[DebuggerStepThrough]
			get 
			{
				return m_additionalMessage;
			}
			[DebuggerStepThrough]
			set
			{
				m_additionalMessage = value;
			}
		}


		/// <summary>
		/// See base class for description.
		/// </summary>
		/// <param name="propertyName">The property to examine.</param>
		/// <returns>ZERO if it is in the NotificationAdditionalMessageDLO.MINIVALUES
		/// NOTES: this function is case sensitive</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "RecordNumber":
				case "AdditionalMessage":
					// Both properties belong to the one group this table has; any other name
					// returns -1.
					return NotificationAdditionalMessageDLO.MINIVALUES;
			}

			return -1;
		}

		/// <summary>
		/// This is an over-ride to determine if the properties in the given group have been loaded.
		/// For example sometimes the group number might not have been previously loaded but the individual
		/// properties have been loaded.
		/// </summary>
		/// <param name="propertyName">The property to check if it has been loaded NOTES: this funcion is case sensitive</param>
		/// <returns>True if the property, or all the properties in the group have been loaded.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int group = GetGroupNumber(propertyName);
			// A property in a known group counts as loaded only when its whole group has been
			// fetched; other names fall back to the base check.
			if (group >= 0)
			{
				return base.HasGroupBeenLoaded(group);
			}

			return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// If you create a new child class then you need to override this so that it returns a new
		///	instance of a clone of the object. 
		/// </summary>
		/// <returns>A new DHO that inherits from NotificationAdditionalMessageDHO.</returns>
		public override object Clone()
		{
			// No extra fields need copying here beyond what the base clone does.
			NotificationAdditionalMessageDHO dho = (NotificationAdditionalMessageDHO) base.Clone();
			return dho;
		}

	}
}
