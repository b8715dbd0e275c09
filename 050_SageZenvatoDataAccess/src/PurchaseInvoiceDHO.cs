using System;
using System.Diagnostics;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Class <c>PurchaseInvoiceDHO</c> is the Data Holder Object (DHO) that carries data to/from
  /// the PurchaseInvoiceDLO.
  /// </summary>
  /// <seealso cref="Sage.Zenvato.DataAccess.PurchaseInvoiceDLO"/>
  [Serializable]
  public class PurchaseInvoiceDHO : AccountingInvoiceDHO
  {
    #region Properties

    /// <summary>
    /// Returns the key for this dho.
    /// </summary>
    public override KeyInfoBase Key
    {
      // The invoice key is the JournalGUID, not the PostOrder that its detail lines are linked by.
      get { return new KeyInfo<Guid>(JournalGUID); }
    }

    /// <summary>
    /// Gets or sets the Comment.
    /// </summary>
    public string Comment
    {
      [DebuggerStepThrough]
      get { return m_comment; }
      [DebuggerStepThrough]
      set { m_comment = value; }
    }

    /// <summary>
    /// Gets or sets the ReturnAuthorization.
    /// </summary>
    public string ReturnAuthorization
    {
      [DebuggerStepThrough]
      get { return m_returnAuthorization; }
      [DebuggerStepThrough]
      set { m_returnAuthorization = value; }
    }

    /// <summary>
    /// Gets or sets the WaitingForBill.
    /// </summary>
    public ushort WaitingForBill
    {
      [DebuggerStepThrough]
      get { return m_waitingForBill; }
      [DebuggerStepThrough]
      set { m_waitingForBill = value; }
    }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="Sage.Zenvato.DataAccess.PurchaseInvoiceDHO"/> class.
    /// </summary>
    public PurchaseInvoiceDHO()
    {
      // The journal, extended type, journal subtype and ledger module 'P' together mark this
      // header as a purchase invoice.
      JournalKey.Journal = JournalType.Purchase;
      ExtendedType = JournalTypesEx.XJTUnused;
      JournalEx = JournalExType.PurchaseEx;
      LedgerKey.Module = 'P';
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns the zero-based group that a property of the given name was assigned to.
    /// If the property name is not found, -1 is returned.
    /// </summary>
    /// <param name="propertyName">The property name to get group information about.</param>
    /// <returns>-1 if the propertyName isn't a known group, else a zero or higher int that represents which
    /// 'group' the property was placed into.</returns>
    /// <remarks>
    /// <para>There are many sets of properties that are associated with a Type of object. In some cases
    /// these properties are completely independent of each other, in which case you really need
    /// multiple types of objects and multiple tables. In other cases, the types of information are
    /// allowed to exist without the other group/groups.</para>
    /// </remarks>
    public override int GetGroupNumber(string propertyName)
    {
      // First, get the Comment, PurchaseInvoiceDetails, ReturnAuthorization and WaitingForBill.
      if (propertyName == "Comment" ||
          propertyName == "PurchaseInvoiceDetails" ||
          propertyName == "ReturnAuthorization" ||
          propertyName == "WaitingForBill")
      {
          // PurchaseInvoiceDetails belongs to group 0 even though it is a collection and not a
          // column.
          return 0;
      }
      else
      {
          return -1;
      }
    }

    /// <summary>
    /// Returns true if the property, or set of properties, that make up the given propertyName have
    /// been loaded into the dho, false otherwise.
    /// </summary>
    /// <param name="propertyName">The property name to check if it has been loaded.</param>
    /// <returns>True if the property has been loaded, false otherwise.</returns>
    public override bool IsPropertyLoaded(string propertyName)
    {
        int groupNumber = GetGroupNumber(propertyName);

        if (groupNumber >= 0)
        {
            return HasGroupBeenLoaded(groupNumber);
        }
        else
        {
            return base.IsPropertyLoaded(propertyName);
        }
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    public override object Clone()
    {
      PurchaseInvoiceDHO newDHO = (PurchaseInvoiceDHO)base.Clone();

      // Clone the m_purchaseInvoiceDetails list.
      if (m_purchaseInvoiceDetails != null)
      {
        // The new list's data source points at this original instance, not at the clone, and the
        // false argument is passed along with it. CopyFrom then fills the list with the items
        // already loaded.
        PurchaseInvoiceDetailDHODataSource dataSource = new PurchaseInvoiceDetailDHODataSource(this, false);
        newDHO.m_purchaseInvoiceDetails = new EntityDHOList(dataSource);
        newDHO.m_purchaseInvoiceDetails.CopyFrom(m_purchaseInvoiceDetails);
      }

      return newDHO;
    }

    #endregion

    #region Member Variables

    /// <summary>
    /// The strings start empty rather than null, so a new invoice has non-null text before anything
    /// is loaded.
    /// </summary>
    private string m_comment = string.Empty;
    private string m_returnAuthorization = string.Empty;
    private ushort m_waitingForBill;

    #endregion

    #region Relationship Properties

    /// <summary>
    /// Returns true if the collection PurchaseInvoiceDetails has been loaded,
    /// false otherwise.
    /// </summary>
    public bool HasPurchaseInvoiceDetailsBeenLoaded
    {
      // This stays false until the PurchaseInvoiceDetails getter is first called; reading the
      // getter builds the list and flips it to true.
      get { return (m_purchaseInvoiceDetails != null); }
    }

    /// <summary>
    /// The PurchaseInvoiceDetailDHOs that belong to this invoice.
    /// </summary>
    /// <remarks>
    /// <b>Note</b>: This is lazy loaded when it is first referenced.
    /// When in doubt, use HasPurchaseInvoiceDetailsBeenLoaded to determine if the collection has
    /// been loaded.
    /// </remarks>
    public EntityDHOList PurchaseInvoiceDetails
    {
      get
      {
        if (m_purchaseInvoiceDetails == null)
        {
          // Only the list is created here, on first access. The data source is given this parent
          // so the lines can be loaded for it.
          m_purchaseInvoiceDetails = new EntityDHOList(new PurchaseInvoiceDetailDHODataSource(this));
        }

        return m_purchaseInvoiceDetails;
      }
    }

    /// <summary>
    /// Member variable for the related m_purchaseInvoiceDetails collection.
    /// </summary>
    private EntityDHOList m_purchaseInvoiceDetails;

    #endregion
  }
}
