using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data Holder Object for the EmployeePayInfo table
	/// </summary>
  /// <remarks>
  /// You should be using class <see cref="EmployeePayInfoDLO"/> to load instances of this class.
  /// </remarks>
	[Serializable()]
	public class EmployeePayInfoDHO: ZenvatoDHO
	{
    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public EmployeePayInfoDHO()
    {}
		
    /// <summary>
    /// Returns a <see cref="KeyInfoBase"/> instance for this object.
    /// </summary>
    public override KeyInfoBase Key { get { return new KeyInfo<Guid>(Guid); } }
   
    #endregion //Constructors
    #region Member Variables
    #region Row Identification
    /// <summary>
    /// Numeric row id, kept apart from the Guid identifier.
    /// </summary>
    private int m_recordNumber = 0;
    #endregion Row Identification
    #region Unique Identifier
    /// <summary>
    /// New Identifier for the row
    /// </summary>
    private Guid m_guid = Guid.Empty;
    #endregion Unique Identifier
    #region Columns
    private int m_employeeRecordNumber = 0;
    private int m_rateNumber = 0;
    private bool m_useDefault = false;
    private int m_accountRecordNumber = 0;
    private decimal m_payRate = 0;
    #endregion //Columns
    #endregion //Member Variables
    #region Public Methods
    #region Row Identification
    /// <summary>
    /// The record Number associated with the Row id in the database
    /// </summary>
    public int RecordNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_recordNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_recordNumber = value; }
    }
    #endregion //Row Identification
    #region Unique Identifier
    /// <summary>
    /// The Guid associated with the Row in the database
    /// </summary>
    public Guid Guid
    {
      get
      {
        // An empty Guid is replaced by a new one on first read. The getter never returns
        // Guid.Empty, and Key stays stable after that first read unless the setter assigns a new
        // value.
        if (m_guid == Guid.Empty)
        {
          m_guid = Guid.NewGuid();
        }

        return m_guid; 
      }
      // Assigning Guid.Empty here makes the next read generate a new Guid.
      [System.Diagnostics.DebuggerStepThrough]
      set { m_guid = value; }
    }
    #endregion Unique Identifier
    #region Columns
    /// <summary>
    /// Gets or sets the m_EmployeeRecordNumber for the instance. This acts as a DHO property for
    /// the Employee column in the EmployeePayInfo table.
    /// </summary>
    public int EmployeeRecordNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_employeeRecordNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_employeeRecordNumber = value; }
    }
    
    /// <summary>
    /// Gets or sets the m_RateNumber for the instance. This acts as a DHO property for
    /// the RateNumber column in the EmployeePayInfo table.
    /// </summary>
    public int RateNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_rateNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_rateNumber = value; }
    }
    
    /// <summary>
    /// Gets or sets the m_UseDefault for the instance. This acts as a DHO property for
    /// the UseDefault column in the EmployeePayInfo table.
    /// </summary>
    public bool UseDefault
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_useDefault; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_useDefault = value; }
    }
    
    /// <summary>
    /// Gets or sets the m_AccountRecordNumber for the instance. This acts as a DHO property for
    /// the AccountRecordNumber column in the EmployeePayInfo table.
    /// </summary>
    public int AccountRecordNumber
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_accountRecordNumber; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_accountRecordNumber = value; }
    }
    
    /// <summary>
    /// Gets or sets the m_PayRate for the instance. This acts as a DHO property for
    /// the PayRate column in the EmployeePayInfo table.
    /// </summary>
    public decimal PayRate
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_payRate; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_payRate = value; }
    }
    #endregion //Columns
    #endregion //Public Methods

    #region Internal Methods
    #region IDataHolder Members

    /// <summary>
    /// Get the group number for the given property name
    /// </summary>
    /// <param name="propertyName">The property for which to get the group number</param>
    /// <returns>The group number of the property</returns>
    public override int GetGroupNumber(string propertyName)
    {
      switch (propertyName)
      {
        // A name not in the list returns -1, which IsPropertyLoaded passes to the base class.
        default:
          return -1;
        case "Revision":
        case "RecordNumber":
        case "Guid":
        case "EmployeeRecordNumber":
        case "RateNumber":
        case "UseDefault":
        case "AccountRecordNumber":
        case "PayRate":
          // All columns are in group 0, so one load brings in every property.
          return 0;
      }
    }
    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = GetGroupNumber(propertyName);
      // Names outside the groups are checked by the base class instead of a group flag.
      if (groupNumber < 0)
        return base.IsPropertyLoaded(propertyName);
      return base.HasGroupBeenLoaded(groupNumber);
    }
    /// <summary>
    /// Performs a copy of this IClone object. 
    /// </summary>
    /// <returns>
    /// A copy of the instance
    /// </returns>
    public override System.Object Clone()
    {
      // This adds nothing beyond the base Clone, because every field is a value type or a Guid.
      EmployeePayInfoDHO newClone = (EmployeePayInfoDHO)base.Clone();
      return newClone;
    }


    #endregion IDataHolder
    #endregion //Internal Methods
	}
}
