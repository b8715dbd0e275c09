/*
 * Serializable holder for six option settings: four flags, a ushort and a string, compared by
 * value. Equals checks every field, and GetHashCode mixes the same fields so that equal objects
 * hash alike. Clone builds a new instance through the full constructor. Because strings are
 * immutable, the copy shares no changeable state with the original.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for StandardOptionData.
	/// </summary>
	[Serializable]
	public class StandardOptionData : ICloneable
	{
		#region Member Properties
		public bool ForceDraft
		{
			set {m_forceDraft = value;}
			get {return m_forceDraft;}
		}
		private bool m_forceDraft = false;

		public bool RecordChangedWarning
		{
			set {m_recordChangedWarning = value;}
			get {return m_recordChangedWarning;}
		}
		private bool m_recordChangedWarning = false;

		public ushort Unused_char
		{
			set {m_unused_char = value;}
			get {return m_unused_char;}
		}
		private ushort m_unused_char = 0;

		public string UnusedOptions
		{
			set {m_unusedOptions = value;}
			get {return m_unusedOptions;}
		}
		private string m_unusedOptions;

		public bool UseExtraMargin
		{
			set {m_useExtraMargin = value;}
			get {return m_useExtraMargin;}
		}
		private bool m_useExtraMargin = false;

		public bool UseFastFileOpen
		{
			set {m_useFastFileOpen = value;}
			get {return m_useFastFileOpen;}
		}
		private bool m_useFastFileOpen = false;
		#endregion Member Properties

		#region Constructors
		public StandardOptionData()
		{
		}

		/// <summary>
		/// Copies each argument into its field. unusedOptions may be null, and both Equals and
		/// GetHashCode handle a null string.
		/// </summary>
		public StandardOptionData(bool forceDraft, bool recordChangedWarning, ushort unusedChar, string unusedOptions, bool useExtraMargin, bool useFastFileOpen)
		{
			m_forceDraft = forceDraft;
			m_recordChangedWarning = recordChangedWarning;
			m_unused_char = unusedChar;
			m_unusedOptions = unusedOptions;
			m_useExtraMargin = useExtraMargin;
			m_useFastFileOpen = useFastFileOpen;
		}

		#endregion Constructors

		#region Public Methods
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			StandardOptionData o = obj as StandardOptionData;
			// Null or any other type gives false. The string field is compared by value through
			// ==, so two null strings count as equal.
			if (o == null) 
				return false;
			else
				return (m_forceDraft == o.m_forceDraft)
					&& (m_recordChangedWarning == o.m_recordChangedWarning)
					&& (m_unused_char == o.m_unused_char)
					&& (m_unusedOptions == o.m_unusedOptions)
					&& (m_useExtraMargin == o.m_useExtraMargin)
					&& (m_useFastFileOpen == o.m_useFastFileOpen);
		}

		/// <summary>
		/// Hashes the fields that Equals compares, so two objects that Equals calls equal hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			// Each flag sets its own low bit, and the ushort is shifted left 4 to clear them. For
			// example, with only ForceDraft and UseFastFileOpen true, the char 0 and a null
			// string, the result is 1 ^ 8 = 9.
			return (m_unusedOptions == null ? 0 : m_unusedOptions.GetHashCode()) ^ (m_unused_char << 4)
				^ (m_forceDraft ? 1 : 0) ^ (m_recordChangedWarning ? 2 : 0) ^ (m_useExtraMargin ? 4 : 0) ^ (m_useFastFileOpen ? 8 : 0);
		}

		public object Clone()
		{
			// Passing every field through the full constructor keeps Clone in step with Equals
			// when a field is added.
			return new StandardOptionData(m_forceDraft, m_recordChangedWarning, m_unused_char, m_unusedOptions, m_useExtraMargin, m_useFastFileOpen);
		}

		#endregion Public Methods
	} // StandardOptionData
}
