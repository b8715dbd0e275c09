using System;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Data holder for performance review data
  /// </summary>
  [Serializable]
  public class EmployeeReviewDHO : ZenvatoDHO
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public EmployeeReviewDHO()
      : base()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// This is to be the unique key to this class
    /// </summary>
    public override KeyInfoBase Key
    {
      // The key comes from Guid, so reading it on a new review assigns that review's Guid.
      get { return new KeyInfo<Guid>(this.Guid); }
    }

    /// <summary>
    /// Employee unique identifier
    /// </summary>
    public Guid EmployeeGuid
    {
      get { return m_employeeGuid; }
      set { m_employeeGuid = value; }
    }
    private Guid m_employeeGuid;

    /// <summary>
    /// Globally unique identifier
    /// </summary>
    public Guid Guid
    {
      get
      {
        // An empty Guid means none has been assigned, so one is generated on the first read and
        // kept. Setting Guid.Empty is replaced on the next read.
        if (m_guid == Guid.Empty)
        {
          m_guid = Guid.NewGuid();
        }

        return m_guid;
      }
      set { m_guid = value; }
    }
    private Guid m_guid;

    /// <summary>
    /// Note on this review
    /// </summary>
    public string Notes
    {
      get { return m_notes; }
      set { m_notes = value; }
    }
    private string m_notes = string.Empty;

    /// <summary>
    /// Rating the reviewer gave the employee
    /// </summary>
    public int Rating
    {
      get { return m_rating; }
      set { m_rating = value; }
    }
    private int m_rating;

    /// <summary>
    /// Date of review
    /// </summary>
    public DateTime? ReviewDate
    {
      get { return m_reviewDate; }
      set { m_reviewDate = value; }
    }
    /// <summary>
    /// Null means the review has no date, which is different from any real DateTime.
    /// </summary>
    private DateTime? m_reviewDate;

    /// <summary>
    /// Unique identifier of employee performing review
    /// </summary>
    public Guid ReviewerGuid
    {
      get { return m_reviewerGuid; }
      set { m_reviewerGuid = value; }
    }
    private Guid m_reviewerGuid;

    #endregion

    #region Methods

    /// <summary>
    /// Returns the group number of a given property
    /// </summary>
    /// <param name="propertyName">Propert name</param>
    /// <returns>>Group number, -1 if it doesn't belong to any group</returns>
    public override int GetGroupNumber(string propertyName)
    {
      // All review properties are in group 0 and are loaded together; an unknown name returns -1
      // and is handled by the base class.
      switch (propertyName)
      {
        case "EmployeeGuid":
        case "Guid":
        case "Notes":
        case "Rating":
        case "ReviewDate":
        case "ReviewerGuid":
          return 0;

        default:
          return -1;
      }
    }

    /// <summary>
    /// Returns whether or not a property has been loaded
    /// </summary>
    /// <param name="propertyName">name of the property</param>
    /// <returns>true - if the property was loaded, otherwise false</returns>
    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = GetGroupNumber(propertyName);
      if (groupNumber >= 0)
        return HasGroupBeenLoaded(groupNumber);

      return base.IsPropertyLoaded(propertyName);
    }

    /// <summary>
    /// Clone method.
    /// </summary>
    public override object Clone()
    {
      // There are no reference-type child objects to copy beyond what the base clone already
      // handles.
      EmployeeReviewDHO data = (EmployeeReviewDHO)base.Clone();

      return data;
    }

    #endregion
  }
}
