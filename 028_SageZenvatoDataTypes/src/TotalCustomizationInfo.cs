/*
 * Describes a total query shown on a form: its name, total type and result type, plus two holder
 * objects. One holder keeps nullable status filters and the other keeps display flags, and the
 * public properties read and write them. Subclasses supply the date range and its display text,
 * and may change how the post status is read. The copy constructor clones both holders, so a copy
 * can be changed without touching the source. TotalCustomizationInfoCollection is a typed
 * BasicList of these objects.
 */
using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.DataTypes
{
	public class TotalCustomizationInfoCollection : BasicList < TotalCustomizationInfo >
	{
		/// <summary>
		/// Initializes a new instance of the <see cref = "TotalCustomizationInfoCollection" /> class.
		/// </summary>
		public TotalCustomizationInfoCollection ()
		{
		} // TotalCustomizationInfoCollection()
	} // class TotalCustomizationInfoCollection: BasicList

	/// <summary>
	/// This class is here to represent the different data about the total queries that are displayed on the form..
	/// </summary>
	[Serializable ()]
	public abstract class TotalCustomizationInfo
	{
		/// <summary>
		/// The Debug.Assert checks run only in debug builds, so in a release build a null name or
		/// an undefined enum value is stored as given.
		/// </summary>
		public TotalCustomizationInfo ( string queryName, TotalTypes totalQueryType, ResultTypes totalResultType )
		{
			Debug.Assert ( queryName != null, "query name cannot be null" );
			Debug.Assert ( Enum.IsDefined ( typeof ( TotalTypes ), totalQueryType ) , "Invalid Total type" );
			Debug.Assert ( Enum.IsDefined ( typeof ( ResultTypes ), totalResultType ) , "Invalid Result type" );

			m_totalQueryName = queryName;
			m_totalQueryType = totalQueryType;
			m_totalResultType = totalResultType;
			// New holders start with every status filter and ShowDuration set to null and
			// ReverseSum set to false.
			m_statusFilterTypes = new StatusFilterTypes ();
			m_queryInformationTypes = new QueryInformationTypes ();
		} // TotalCustomizationInfo ()

		#region Clone

		public TotalCustomizationInfo ( TotalCustomizationInfo src )
		{
			m_totalQueryName = src.m_totalQueryName;
			m_totalQueryType = src.m_totalQueryType;
			m_totalResultType = src.m_totalResultType;

			// Clone returns new holder objects, so filter changes on the copy are not seen by src.
			// src must not be null, because its fields are read directly.
			m_statusFilterTypes = ( StatusFilterTypes ) src.m_statusFilterTypes.Clone ();
			m_queryInformationTypes = ( QueryInformationTypes ) src.m_queryInformationTypes.Clone ();
		} // TotalCustomizationInfo ( src )
		#endregion Clone


		#region Accessors

		#region QueryType

		/// <summary>
		/// Gets or sets the total query type determines the base query that will be used.
		/// </summary>
		public virtual TotalTypes TotalQueryType
		{
			get { return m_totalQueryType; }
			set { m_totalQueryType = value; }
		} // TotalQueryType	

		#endregion QueryType

		#region ResultType

		public ResultTypes TotalResultType
		{
			get { return m_totalResultType; }
			set { m_totalResultType = value; }
		} // TotalResultType
		#endregion ResultType

		#region QueryName

		public string QueryName
		{
			get { return m_totalQueryName; }
			set { m_totalQueryName = value; }
		} // QueryName

		#endregion QueryName

		#region PostStatus

		public PostStatusFilterType? PostStatus
		{
			[DebuggerStepThrough ()]
			get { return GetPostStatusInternal (); }
			set
			{
				// A value is stored only when the filter already has one and the new value is
				// non-null; a null filter stays null, and assigning null is ignored. For example,
				// on a new object PostStatus stays null after any assignment unless a subclass
				// writes the field directly.
				if ( m_statusFilterTypes.m_postStatus.HasValue && value.HasValue )
				{
					m_statusFilterTypes.m_postStatus = value;
				}
			}
		} // PostStatus

		/// <summary>
		/// This is virtual so a subclass can change what PostStatus reports; the setter still
		/// writes the field itself.
		/// </summary>
		protected virtual PostStatusFilterType? GetPostStatusInternal ()
		{
			return m_statusFilterTypes.m_postStatus;
		} // GetPostStatusInternal
		#endregion PostStatus

		#region OpenStatus

		public OpenStatusFilterType? OpenStatus
		{
			[DebuggerStepThrough ()]
			get { return m_statusFilterTypes.m_openStatus; }
			set
			{
				// Same rule as PostStatus: only an existing filter can be replaced, and only with
				// a non-null value.
				if ( m_statusFilterTypes.m_openStatus.HasValue && value.HasValue )
				{
					m_statusFilterTypes.m_openStatus = value;
				}
			}
		} // OpenStatus
		#endregion OpenStatus

		#region AcceptedStatusFilterType

		public AcceptedStatusFilterType? AcceptedStatus
		{
			[DebuggerStepThrough ()]
			get { return m_statusFilterTypes.m_acceptedStatus; }
			set
			{
				if ( m_statusFilterTypes.m_acceptedStatus.HasValue && value.HasValue )
				{
					m_statusFilterTypes.m_acceptedStatus = value;
				}
			}
		} // AcceptedStatus
		#endregion AcceptedStatusFilterType

		#region ConvertedStatusFilterType

		public ConvertedStatusFilterType? ConvertedStatus
		{
			[DebuggerStepThrough ()]
			get { return m_statusFilterTypes.m_convertedStatus; }
			set
			{
				if ( m_statusFilterTypes.m_convertedStatus.HasValue && value.HasValue )
				{
					m_statusFilterTypes.m_convertedStatus = value;
				}
			}
		} // ConvertedStatus
		#endregion ConvertedStatusFilterType

		#region ReverseSum

		/// <summary>
		///  show data descending 998 to 1.
		/// </summary>
		public bool ReverseSum
		{
			[DebuggerStepThrough ()]
			get { return m_queryInformationTypes.m_reverseSum; }

			// Unlike the nullable flags, ReverseSum is a plain bool, and its setter stores every
			// value.
			[DebuggerStepThrough ()]
			set { m_queryInformationTypes.m_reverseSum = value; }
		} // ReverseSum
		#endregion ReverseSum

		#region ShowDuration

		/// <summary>
		/// true to show duration
		/// </summary>
		public bool? ShowDuration
		{
			[DebuggerStepThrough ()]
			get { return m_queryInformationTypes.m_showDuration; }
			set
			{
				if ( m_queryInformationTypes.m_showDuration.HasValue && value.HasValue )
				{
					m_queryInformationTypes.m_showDuration = value;
				}
			}
		} // ShowDuration
		#endregion ShowDuration

		#region DateRange

		/// <summary>
		/// Each subclass computes the date range; the base class keeps no date state.
		/// </summary>
		public abstract FromToDateData DateRange
		{
			get;
		} // DateRange
		#endregion DateRange

		#region DateDisplayString

		public abstract string DateDisplayString
		{
			get;
		} // DateDisplayString
		#endregion DateDisplayString

		#endregion Accessors


		#region Data Members

		private string m_totalQueryName;
		private TotalTypes m_totalQueryType;
		private ResultTypes m_totalResultType;

		/// <summary>
		/// The fields are public, so subclasses can use the protected holders below to set a filter
		/// that is still null, which the public setters cannot do.
		/// </summary>
		[Serializable ()]
		public class StatusFilterTypes : ICloneable
		{
			public PostStatusFilterType? m_postStatus;
			public OpenStatusFilterType? m_openStatus;
			public AcceptedStatusFilterType? m_acceptedStatus;
			public ConvertedStatusFilterType? m_convertedStatus;

			#region Clone

			public object Clone ()
			{
				// All four fields are nullable value types, so copying them gives an independent
				// holder.
				StatusFilterTypes filter = new StatusFilterTypes ();

				filter.m_postStatus = m_postStatus;
				filter.m_openStatus = m_openStatus;
				filter.m_acceptedStatus = m_acceptedStatus;
				filter.m_convertedStatus = m_convertedStatus;

				return filter;
			} // Clone ()
			#endregion Clone
		} // class StatusFilterTypes

		[Serializable ()]
		public class QueryInformationTypes : ICloneable
		{
			public bool m_reverseSum;
			public bool? m_showDuration;

			#region Clone

			public object Clone ()
			{
				QueryInformationTypes info = new QueryInformationTypes ();

				info.m_reverseSum = m_reverseSum;
				info.m_showDuration = m_showDuration;

				return info;
			} // Clone ()
			#endregion Clone
		} // class QueryInformationTypes

		protected StatusFilterTypes m_statusFilterTypes;

		protected QueryInformationTypes m_queryInformationTypes;
		#endregion Data Members
	} // class TotalCustomizationInfo
} // namespace Sage.Zenvato.DataTypes
