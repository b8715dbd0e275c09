using System;
using System.Linq;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Data Helper Object containing information about a customer or vendor contact
  /// 
  /// This object handled all get and set methods from the contact class in the business logic
  /// layer
  /// </summary>
  [Serializable]
  public class ContactDHO : ZenvatoDHO
  {
    #region Constructors
    /// <summary>
    ///  Constructor.
    /// </summary>
    public ContactDHO()
      : base()
    {
      // Starts at the zero timestamp so a contact that was never saved has a fixed value to
      // compare against, rather than a value that depends on when it was created.
      this.LastSavedAt = DbDefaults.ZERO_TIMESTAMP_DATETIME;
    }
    #endregion

    #region Properties
    /// <summary>
    /// This is to be the unique key to this class
    /// </summary>
    public override KeyInfoBase Key
    {
      // The key is built from Guid, so reading it on a new contact also assigns that contact's
      // Guid.
      get { return new KeyInfo<Guid>(this.Guid); }
    }
    /// <summary>
    /// Record number of the contact address that data is in
    /// </summary>
    public int AddressRecordNumber
    {
      get { return m_addressRecordNumber; }
      set { m_addressRecordNumber = value; }
    }
    private int m_addressRecordNumber;

    /// <summary>
    /// Company name
    /// </summary>
    public string CompanyName
    {
      get { return m_companyName; }
      set { m_companyName = value; }
    }
    private string m_companyName = string.Empty;

    /// <summary>
    /// Customer record containing this contact
    /// </summary>
    public int CustomerRecord
    {
      get { return m_customerRecord; }
      set { m_customerRecord = value; }
    }
    private int m_customerRecord;

    /// <summary>
    /// Email address
    /// </summary>
    public string Email
    {
      get { return m_email; }
      set { m_email = value; }
    }
    private string m_email = string.Empty;

    /// <summary>
    /// Fax number
    /// </summary>
    public string Fax
    {
      get { return m_fax; }
      set { m_fax = value; }
    }
    private string m_fax = string.Empty;

    /// <summary>
    /// First name
    /// </summary>
    public string FirstName
    {
      get { return m_firstName; }
      set { m_firstName = value; }
    }
    private string m_firstName = string.Empty;

    /// <summary>
    /// Gender
    /// </summary>
    public GenderType Gender
    {
      get { return m_gender; }
      set { m_gender = value; }
    }
    private GenderType m_gender;

    /// <summary>
    /// Globally unique identifier
    /// </summary>
    public Guid Guid
    {
      get
      {
        // An empty Guid means none has been assigned yet, so a new one is generated the first time
        // it is read and kept after that. Reading Guid or Key on a new object therefore fixes its
        // identity, and two objects built empty never share a key.
        if (m_guid == Guid.Empty)
        {
          // Assigning Guid.Empty through the setter does not stick; the next read replaces it with
          // a fresh value.
          m_guid = Guid.NewGuid();
        }

        return m_guid;
      }
      set { m_guid = value; }
    }
    private Guid m_guid;

    /// <summary>
    /// Whether or not this is the default ship to
    /// </summary>
    public bool IsDefaultShipTo
    {
      get { return this.m_isDefaultShipTo; }
      set { this.m_isDefaultShipTo = value; }
    }
    private bool m_isDefaultShipTo;

    /// <summary>
    /// Whether or not this is the primary contact of the parent customer
    /// </summary>
    public bool IsPrimaryContact
    {
      get { return m_isPrimaryContact; }
      set { m_isPrimaryContact = value; }
    }
    private bool m_isPrimaryContact;

    /// <summary>
    /// Last Name 
    /// </summary>
    public string LastName
    {
      get { return m_lastName; }
      set { m_lastName = value; }
    }
    private string m_lastName = string.Empty;

    /// <summary>
    /// The last time this contact was saved. Stored here so that the value stays the same for comparison
    /// </summary>
    public DateTime LastSavedAt
    {
      get { return m_lastSavedAt; }
      set { m_lastSavedAt = value; }
    }
    private DateTime m_lastSavedAt;

    /// <summary>
    /// MiddleInitial
    /// </summary>
    public string MiddleInitial
    {
      get { return m_middleInitial; }
      set { m_middleInitial = value; }
    }
    private string m_middleInitial = string.Empty;

    ///<summary>
    /// Determines how the user is addressed in forms
    /// </summary>
    public NameToUseOnFormsType NameToUseOnForms
    {
      get { return m_nameToUseOnForms; }
      set { m_nameToUseOnForms = value; }
    }
    private NameToUseOnFormsType m_nameToUseOnForms;

    /// <summary>
    /// Contact specific notes field
    /// </summary>
    public string Notes
    {
      get { return m_notes; }
      set { m_notes = value; }
    }
    private string m_notes = string.Empty;

    /// <summary>
    /// Prefix to contact&amp;s name
    /// </summary>
    public string Prefix
    {
      get { return m_prefix; }
      set { m_prefix = value; }
    }
    private string m_prefix = string.Empty;

    /// <summary>
    /// Internal record number
    /// </summary>
    public int RecordNumber
    {
      get { return m_recordNumber; }
      set { m_recordNumber = value; }
    }
    private int m_recordNumber;

    /// <summary>
    /// Contact&amp;s name suffix
    /// </summary>
    public string Suffix
    {
      get { return m_suffix; }
      set { m_suffix = value; }
    }
    private string m_suffix = string.Empty;

    /// <summary>
    /// Telephone1 contact information
    /// </summary>
    public string Telephone1
    {
      get { return m_telephone1; }
      set { m_telephone1 = value; }
    }
    private string m_telephone1 = string.Empty;

    /// <summary>
    /// Telephone2 contact information
    /// </summary>
    public string Telephone2
    {
      get { return m_telephone2; }
      set { m_telephone2 = value; }
    }
    private string m_telephone2 = string.Empty;

    /// <summary>
    /// The contact's title or position at the company
    /// </summary>
    public string Title
    {
      get { return m_title; }
      set { m_title = value; }
    }
    private string m_title = string.Empty;
    #endregion

    #region AddressDHO Property and PropertyLoadedIndicator
    /// <summary>
    /// Returns whether or not the address DHO has been loaded
    /// </summary>
    public bool HasContactAddressBeenLoaded
    {
      // This checks the field directly instead of the property, because reading ContactAddress
      // would create an empty address and make this always return true.
      get { return (m_contactAddress != null); }
    }

    /// <summary>
    /// Associated address
    /// </summary>
    public AddressDHO ContactAddress
    {
      get
      {
        //Create empty address if it doesn't exist already
        if (m_contactAddress == null)
          m_contactAddress = new AddressDHO();

        return m_contactAddress;
      }
      // Setting null clears the address, so it counts as not loaded and the next read creates a
      // new empty one.
      set { m_contactAddress = value; }
    }
    private AddressDHO m_contactAddress;
    #endregion

    #region Methods

    /// <summary>
    /// Returns the group number of a given property
    /// </summary>
    /// <param name="propertyName">Propert name</param>
    /// <returns>>Group number, -1 if it doesn't belong to any group</returns>
    public override int GetGroupNumber(string propertyName)
    {
      // Every listed property, including ContactAddress and Revision, is in group 0, so they all
      // count as loaded or not loaded together. A new property must be added here, or
      // IsPropertyLoaded will fall through to the base class for it.
      switch (propertyName)
      {
        case "AddressRecordNumber":
        case "CompanyName":
        case "ContactAddress":
        case "CustomerRecord":
        case "Email":
        case "Fax":
        case "FirstName":
        case "Gender":
        case "Guid":
        case "IsDefaultShipTo":
        case "IsPrimaryContact":
        case "LastName":
        case "LastSavedAt":
        case "MiddleInitial":
        case "NameToUseOnForms":
        case "Notes":
        case "Prefix":
        case "RecordNumber":
        case "Revision":
        case "Suffix":
        case "Telephone1":
        case "Telephone2":
        case "Title":
          return 0;

        default:
          // -1 means the property is not part of any group and sends IsPropertyLoaded to the base
          // class.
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
      // Group numbers are zero or more; the -1 from an unknown name skips the group check.
      if (groupNumber >= 0)
        return HasGroupBeenLoaded(groupNumber);

      return base.IsPropertyLoaded(propertyName);
    }

    /// <summary>
    /// Clone method.
    /// </summary>
    public override object Clone()
    {
      ContactDHO data = (ContactDHO)base.Clone();

      // The address is cloned separately so the copy does not share an AddressDHO with the
      // original. A null address stays null, so the copy reports the same loaded state.
      if (m_contactAddress != null)
        data.m_contactAddress = (AddressDHO)m_contactAddress.Clone();

      return data;
    }
    #endregion
  }
}
