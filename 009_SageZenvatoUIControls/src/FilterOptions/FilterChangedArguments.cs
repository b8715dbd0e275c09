namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	/// <summary>
	/// Parameters for the FilterChanged event.
	/// </summary>
	public class FilterChangedArguments
	{
		#region Public enumerations...
		/// <summary>
		/// Represents which set of arguments we are working with.
		/// </summary>
		public enum ArgumentSet
		{
			/// <summary>Working with the New argument set.</summary>
			New,
			/// <summary>Working with the Original argument set.</summary>
			Original
		} // end of enumeration.
		#endregion Public enumerations...

		#region Public constants...
		/// <summary>
		/// Default value for operations.
		/// </summary>
		public const Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator DefaultOperation = Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.AllRange;
		
		/// <summary>
		/// Default value for values.
		/// </summary>
		public const string DefaultValue = "";

		/// <summary>
		/// Default value for all indicies.
		/// </summary>
		public const int DefaultIndex = -1; // Select the blank row.
		#endregion Public constants...

		#region Constructors...
		/// <summary>
		/// Initializes a new instance of the FilterChangedArguments class.
		/// </summary>
		public FilterChangedArguments() :
				this(DefaultOperation, DefaultOperation, 
						DefaultValue, DefaultIndex, DefaultValue, DefaultIndex,
						DefaultValue, DefaultIndex, DefaultValue, DefaultIndex)
		{
			// Nothing to do.
		} // end of constructor

		/// <summary>
		/// Initializes a new instance of the FilterChangedArguments class.
		/// </summary>
		/// <param name="operation">
		/// The operation this event represents.
		/// </param>
		/// <param name="value1">The new value for the first text box.</param>
		/// <param name="index1">The new index for the first combo box.</param>
		/// <param name="value2">The new value for the second text box.</param>
		/// <param name="index2">The new index for the second combo box.</param>
		public FilterChangedArguments(Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator operation,
				string value1, int index1, string value2, int index2) :
				this(DefaultOperation, operation, DefaultValue, DefaultIndex,
						value1, index1, DefaultValue, DefaultIndex, value2,
						index2)
		{
			// Nothing to do.
		} // end of constructor

		/// <summary>
		/// Initializes a new instance of the FilterChangedArguments class.
		/// </summary>
		/// <param name="origOperation">
		/// The original operation this event represents.
		/// </param>
		/// <param name="newOperation">
		/// The new operation this event represents.
		/// </param>
		/// <param name="origValue1">
		/// The original value for the first text box.
		/// </param>
		/// <param name="origIndex1">
		/// The original index for the first combo box.
		/// </param>
		/// <param name="newValue1">The new value for the first text box.</param>
		/// <param name="newIndex1">The new index for the first combo box.</param>
		/// <param name="origValue2">
		/// The original value for the second text box.
		/// </param>
		/// <param name="origIndex2">
		/// The original index for the second combo box.
		/// </param>
		/// <param name="newValue2">The new value for the second text box.</param>
		/// <param name="newIndex2">The new index for the second combo box.</param>
		public FilterChangedArguments(Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator origOperation,
				Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator newOperation, string origValue1,
				int origIndex1, string newValue1, int newIndex1, string origValue2, int origIndex2,
				string newValue2, int newIndex2)
		{
			// Fields are copied as given; a null value string is stored unchanged and replaces the
			// empty-string field default.
			m_origOperation = origOperation;
			m_newOperation = newOperation;

			m_origValue1 = origValue1;
			m_origIndex1 = origIndex1;
			m_newValue1 = newValue1;
			m_newIndex1 = newIndex1;

			m_origValue2 = origValue2;
			m_origIndex2 = origIndex2;
			m_newValue2 = newValue2;
			m_newIndex2 = newIndex2;
		} // end of constructor
		#endregion Constructors...

		#region Public properties...
		/// <summary>
		/// Get/Set the original operation code this event is reporting.
		/// </summary>
		public Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator OriginalOperation
		{
			get { return m_origOperation; }
			set { m_origOperation = value; }
		} // end of property OriginalOperation

		/// <summary>
		/// Get/Set the new operation code this event is reporting.
		/// </summary>
		public Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator NewOperation
		{
			get { return m_newOperation; }
			set { m_newOperation = value; }
		} // end of property NewOperation

		/// <summary>
		/// Get/Set the original text of the first data entry field.
		/// </summary>
		public string OriginalValue1
		{
			get { return m_origValue1; }
			set { m_origValue1 = value; }
		} // end of property OriginalValue1

		/// <summary>
		/// Get/Set the original index of the first combo box entry field.
		/// </summary>
		public int OriginalIndex1
		{
			get { return m_origIndex1; }
			set { m_origIndex1 = value; }
		} // end of property OriginalIndex1

		/// <summary>
		/// Get/Set the new text of the first data entry field.
		/// </summary>
		public string NewValue1
		{
			get { return m_newValue1; }
			set { m_newValue1 = value; }
		} // end of property NewValue1

		/// <summary>
		/// Get/Set the new index of the first combo box entry field.
		/// </summary>
		public int NewIndex1
		{
			get { return m_newIndex1; }
			set { m_newIndex1 = value; }
		} // end of property NewIndex1

		/// <summary>
		/// Get/Set the original text of the second data entry field.
		/// </summary>
		public string OriginalValue2
		{
			get { return m_origValue2; }
			set { m_origValue2 = value; }
		} // end of property OriginalValue2

		/// <summary>
		/// Get/Set the original index of the second combo box entry field.
		/// </summary>
		public int OriginalIndex2
		{
			get { return m_origIndex2; }
			set { m_origIndex2 = value; }
		} // end of property OriginalIndex2

		/// <summary>
		/// Get/Set the new text of the second data entry field.
		/// </summary>
		public string NewValue2
		{
			get { return m_newValue2; }
			set { m_newValue2 = value; }
		} // end of property NewValue2

		/// <summary>
		/// Get/Set the new index of the second combo box entry field.
		/// </summary>
		public int NewIndex2
		{
			get { return m_newIndex2; }
			set { m_newIndex2 = value; }
		} // end of property NewIndex2
		#endregion Public properties...

		#region Public methods...
		/// <summary>
		/// Get the currently selected operation for the given argument set.
		/// </summary>
		/// <param name="argSet">The argument set to get info from.</param>
		/// <returns>The currently selected operation for that set.</returns>
		public Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator GetOperationFromArgSet(ArgumentSet argSet)
		{
			// AllRange is the fallback if argSet is neither New nor Original, matching
			// DefaultOperation.
			Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator op = 
				Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator.AllRange;

			// Both sets share one object, so callers choose which half to read or write through
			// ArgumentSet.
			switch(argSet)
			{
				case ArgumentSet.New:
					op = this.NewOperation;
					break;
				case ArgumentSet.Original:
					op = this.OriginalOperation;
					break;
			} // end of switch

			return op;
		} // end of GetOperationFromArgSet

		/// <summary>
		/// Set the Values to the current value of the given argument set.
		/// </summary>
		/// <param name="argSet">
		/// The argument set to move the values to.
		/// </param>
		/// <param name="value1">The value of text value 1.</param>
		/// <param name="value2">The value of text value 2.</param>
		/// <remarks>
		/// Note, this overload is for just text fields, not combo boxes.
		/// </remarks>
		public virtual void SetValuesToArgs(ArgumentSet argSet, string value1, string value2)
		{
			// Passing -1 for both indexes matches DefaultIndex, the blank combo row, so a
			// text-only panel never reports a combo selection.
			this.SetValuesToArgs(argSet, value1, value2, -1, -1); // -1 represents the 'blank' line.
		} // end of SetValuesToArgs

		/// <summary>
		/// Set the Values to the current value of the given argument set.
		/// </summary>
		/// <param name="argSet">
		/// The argument set to move the values to.
		/// </param>
		/// <param name="value1">The value of text value 1.</param>
		/// <param name="value2">The value of text value 2.</param>
		/// <param name="index1">The index of combo box value 1.</param>
		/// <param name="index2">The index of combo box values 2.</param>
		/// <remarks>
		/// Note, this overload is for just combo boxes, not text fields.
		/// </remarks>
		public virtual void SetValuesToArgs(ArgumentSet argSet, string value1, string value2, int index1, int index2)
		{
			// An argSet outside New and Original leaves every field unchanged.
			switch(argSet)
			{
				case ArgumentSet.New:
					this.NewIndex1 = index1;
					this.NewIndex2 = index2;
					this.NewValue1 = value1;
					this.NewValue2 = value2;
					break;
				case ArgumentSet.Original:
					this.OriginalIndex1 = index1;
					this.OriginalIndex2 = index2;
					this.OriginalValue1 = value1;
					this.OriginalValue2 = value2;
					break;
			} // end of switch
		} // end of SetValuesToArgs
		#endregion Public methods...

		#region Private variables...
		private Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator m_origOperation;
		private Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator m_newOperation;
			
		private string m_origValue1 = string.Empty;
		private string m_newValue1 = string.Empty;
		private string m_origValue2 = string.Empty;
		private string m_newValue2 = string.Empty;

		/// <summary>
		/// These default to 0 only until a constructor runs; every constructor assigns them, and
		/// the parameterless one uses -1.
		/// </summary>
		private int m_origIndex1; private int m_newIndex1;
		private int m_origIndex2; private int m_newIndex2;
		#endregion Private variables...
	} // end of FilterChangedArguments class
} //namespace Sage.Zenvato.UI.Controls.FilterOptions
