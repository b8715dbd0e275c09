using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for TimeSpanStructData.
	/// </summary>
	public class TimeSpanStructData : ICloneable
	{
		protected uint m_hours;
		protected uint m_minutes;
		protected uint m_seconds;

		public TimeSpanStructData() {}
		public TimeSpanStructData(uint hours,uint minutes,uint seconds)
		{
			m_hours = hours;
			m_minutes = minutes;
			m_seconds = seconds;
		}

		//static operators to perform explict cast to and from these data types
		public static implicit operator TimeSpan(TimeSpanStructData theValue)	// Implicit user-defined conversion
			{return new TimeSpan((int)theValue.Hours,(int)theValue.Minutes,(int)theValue.Seconds);}

		/// <summary>
		/// TotalHours keeps spans over a day, e.g. 1 day 2 hours gives Hours 26; fractional parts
		/// go to Minutes and Seconds.
		/// </summary>
		public static explicit operator TimeSpanStructData(TimeSpan theValue)	// Explicit user-defined conversion
			{return new TimeSpanStructData((uint)theValue.TotalHours,(uint)theValue.Minutes,(uint)theValue.Seconds);}

		#region Member Properties

		public uint Hours
		{
			[DebuggerStepThrough] get {return m_hours;}
			[DebuggerStepThrough] set {m_hours = value;}
		}

		public uint Minutes
		{
			[DebuggerStepThrough] get {return m_minutes;}
			[DebuggerStepThrough] set {m_minutes = value;}
		}

		public uint Seconds
		{
			[DebuggerStepThrough] get {return m_seconds;}
			[DebuggerStepThrough] set {m_seconds = value;}
		}

		#endregion Member Properties

		#region Public Methods
		/// <summary>
		/// A shallow copy is full here because every field is a value type.
		/// </summary>
		public object Clone()
			{return this.MemberwiseClone();}
		#endregion Public Methods

		// you should not be overriding this function
		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			TimeSpanStructData o = obj as TimeSpanStructData;
			if (o == null) 
				return false;
			else
				return (m_hours == o.m_hours)
					&& (m_minutes == o.m_minutes)
					&& (m_seconds == o.m_seconds);
		}

		/// <summary>
		/// Sum of the parts, so 1:2:3 and 3:2:1 share a hash; equal values still hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)(m_hours + m_minutes + m_seconds);
		}
	}

	/// <summary>
	/// Container for a Time structure that reads from a database.
	/// </summary>
	public class TimeStructData : TimeSpanStructData
	{
		private AMorPMType m_AMorPM;

		public TimeStructData() {}
		public TimeStructData(uint hours,uint minutes,uint seconds,AMorPMType amorpm)
			: base(hours,minutes,seconds)
		{
			m_AMorPM = amorpm;
		}

		//static operators to perform explict cast to and from these data types
		public static implicit operator DateTime(TimeStructData theValue)	// Implicit user-defined conversion
		{
			int hours = (int)theValue.Hours;
			if (theValue.AMorPM == AMorPMType.PM)
				if (hours < 12) // not PM -- like 12 noon -- 12:30pm
					hours += 12;

			DateTime minTime = DateTime.MinValue;
			return new DateTime(minTime.Year, minTime.Month, minTime.Day, hours, (int)theValue.Minutes, (int)theValue.Seconds);
		}

		public static explicit operator TimeStructData(DateTime theValue)	// Explicit user-defined conversion
		{
			// Hour % 12 maps 0:30 to 0 AM and 12:30 to 0 PM, so these hours come back as 0, not
			// 12.
			return	new TimeStructData((uint) theValue.Hour % 12,
				(uint)theValue.Minute,
				(uint)theValue.Second,
				(theValue.Hour < 12 ? AMorPMType.AM : AMorPMType.PM));
		}

		#region Member Properties
		public AMorPMType AMorPM
		{
			[DebuggerStepThrough] get {return m_AMorPM;}
			[DebuggerStepThrough] set {m_AMorPM = value;}
		}
		#endregion Member Properties

		// you should not be overriding this function
		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			TimeStructData o = obj as TimeStructData;
			if (o == null) 
				return false;
			else
				return (m_AMorPM == o.m_AMorPM && base.Equals(obj));
		}

		public override int GetHashCode()
		{
			return (int)m_AMorPM + base.GetHashCode();
		}
	}
}
