/*
 * Holds the sales-specific values of an invoice detail line on top of AccountingInvoiceDetailDHO,
 * and its constructor fixes Journal to Sales. Its own scalar properties all sit in group 0, so
 * their loaded state is group 0's. SalesOrder is the exception: it counts as loaded once an
 * instance exists. SalesOrder is created when first read, and on Clone it is replaced by its own
 * clone when present. The key is the GUID property, which this class does not declare itself.
 */
#region Usings

using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

#endregion

namespace Sage.Zenvato.DataAccess
{
  [Serializable]
  public class SalesInvoiceDetailDHO
    : AccountingInvoiceDetailDHO
  {

    #region Constructors

    public SalesInvoiceDetailDHO()
    {
      // This DHO is only created for a sales invoice
      this.Journal = JournalType.Sales;
    }
    #endregion

    #region Properties

    public override KeyInfoBase Key
    {
      get
      {
        // Entities of this type are looked up by the GUID property wrapped in a KeyInfo<Guid>, not
        // by a record number.
        return new KeyInfo<Guid>( this.GUID );
      }
    }

    public UInt32 CustomerRecordNumber
    {
      get
      {
        return m_customerRecordNumber;
      }
      set
      {
        m_customerRecordNumber = value;
      }
    }
    public Decimal QtyReceived
    {
      get
      {
        return m_qtyReceived;
      }
      set
      {
        m_qtyReceived = value;
      }
    }
    public Decimal RetainagePercent
    {
      get
      {
        return m_retainagePercent;
      }
      set
      {
        m_retainagePercent = value;
      }
    }
    public UInt32 SalesTaxType
    {
      get
      {
        return m_salesTaxType;
      }
      set
      {
        m_salesTaxType = value;
      }
    }
    public Decimal StockingQtyReceived
    {
      get
      {
        return m_stockingQtyReceived;
      }
      set
      {
        m_stockingQtyReceived = value;
      }
    }
    public String TaxAuthorityCode
    {
      get
      {
        return m_taxAuthorityCode;
      }
      set
      {
        m_taxAuthorityCode = value;
      }
    }


    /// <summary>
    /// Becomes true as soon as SalesOrder is read or assigned, because the getter creates an
    /// instance whenever the field is null.
    /// </summary>
    public Boolean HasSalesOrderBeenLoaded
    {
      get
      {
        return m_salesOrder != null;
      }
    }

    /// <summary>
    /// Reading this property on a fresh object creates an empty SalesOrderDHO and makes
    /// HasSalesOrderBeenLoaded true. Check HasSalesOrderBeenLoaded first when only the loaded state
    /// matters.
    /// </summary>
    public SalesOrderDHO SalesOrder
    {
      get
      {
        if ( m_salesOrder == null )
        {
          m_salesOrder = new SalesOrderDHO();
        }
        return m_salesOrder;
      }
      set
      {
        m_salesOrder = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// All seven listed names map to group 0, including "SalesOrder", which IsPropertyLoaded
    /// handles before it ever gets here. Any other name returns -1 and is left to the base class.
    /// </summary>
    public override Int32 GetGroupNumber( String propertyName )
    {
      switch ( propertyName )
      {
        case "CustomerRecordNumber":
        case "QtyReceived":
        case "RetainagePercent":
        case "SalesOrder":
        case "SalesTaxType":
        case "StockingQtyReceived":
        case "TaxAuthorityCode":
          return (Int32)PropertyGroupEnum.Group_0;
        default:
          return -1;
      }
    }

    public override Boolean IsPropertyLoaded( String propertyName )
    {
      // SalesOrder is tested before the group lookup because its loaded state depends on whether
      // the object exists, not on whether group 0 was loaded.
      if ( propertyName == "SalesOrder" )
      {
        return HasSalesOrderBeenLoaded;
      }
      Int32 group = GetGroupNumber( propertyName );
      if ( 0 <= group )
      {
        return HasGroupBeenLoaded( group );
      }
      else
      {
        return base.IsPropertyLoaded( propertyName );
      }
    }

    public override Object Clone()
    {
      SalesInvoiceDetailDHO dho = (SalesInvoiceDetailDHO)base.Clone();
      // Only an order that already exists is cloned onto the copy, so cloning never creates a
      // SalesOrderDHO that was not loaded.
      if ( null != m_salesOrder )
      {
        dho.m_salesOrder = (SalesOrderDHO)m_salesOrder.Clone();
      }
      return dho;
    }
    #endregion

    #region Fields

    private UInt32 m_customerRecordNumber;
    private Decimal m_qtyReceived;
    private Decimal m_retainagePercent;
    private SalesOrderDHO m_salesOrder;
    private UInt32 m_salesTaxType;
    private Decimal m_stockingQtyReceived;
    /// <summary>
    /// Starts as an empty string, so TaxAuthorityCode returns non-null until someone assigns null.
    /// </summary>
    private String m_taxAuthorityCode = String.Empty;
    #endregion Fields

  }
}
