using System;
using System.Collections.Generic;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
  public partial class APDefaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
  {

    #region Constructors
    public APDefaults()
    {
    }

    public APDefaults(KeyInfoBase key)
      : base(key)
    {
    }

    public APDefaults(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
    }

    /// <summary>
    /// Constructor that assigns a DHO to the new component.
    /// </summary>
    public APDefaults(APDefaultsDHO dho)
    {
      SetDHO(dho);
    }

    /// <summary>
    /// Constructor that assigns a DHO and sets the back pointer as well.
    /// </summary>
    public APDefaults(ITracksChanges parent, string parentPropertyName, APDefaultsDHO dho)
      : base(parent, parentPropertyName)
    {
      SetDHO(dho);
    }
    #endregion

    /// <summary>
    /// The data holding object contained by the business object.
    /// </summary>
    protected APDefaultsDHO MyDHO
    {
      [DebuggerStepThrough]
      get { return DHO as APDefaultsDHO; }
    }

    public KeyInfo<Guid> Key
    {
      [DebuggerStepThrough]
      get { return MyDHO.Key as KeyInfo<Guid>; }
    }

    protected override EntityDLO DLO
    {
      get { return APDefaultsDLO.Instance; }
    }

    protected override EntityDHO CreateDHO()
    {
      return new APDefaultsDHO();
    }

    protected override Entity NewBasedOnCurrent()
    {
      return new APDefaults(DHO.Key);
    }

    #region Properties

    public Boolean AgeByDueDate
    {
      [DebuggerStepThrough]
      get { return MyDHO.AgeByDueDate; }
      set
      {
        if (!Equals(AgeByDueDate, value))
        {
          PrePropertySet("AgeByDueDate", AgeByDueDate, value);
          try
          {
            MyDHO.AgeByDueDate = value;
          }
          finally
          {
            PostPropertySet("AgeByDueDate", value);
          }
        }
      }
    }

    public int APAcctRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.APAcctRecordNumber; }
      set
      {
        if (APAcctRecordNumber != value)
        {
          PrePropertySet("APAcctRecordNumber", APAcctRecordNumber, value);
          try
          {
            MyDHO.APAcctRecordNumber = value;
          }
          finally
          {
            PostPropertySet("APAcctRecordNumber", value);
          }
        }
      }
    }

    public int CashAcntRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.CashAcntRecordNumber; }
      set
      {
        if (CashAcntRecordNumber != value)
        {
          PrePropertySet("CashAcntRecordNumber", CashAcntRecordNumber, value);
          try
          {
            MyDHO.CashAcntRecordNumber = value;
          }
          finally
          {
            PostPropertySet("CashAcntRecordNumber", value);
          }
        }
      }
    }

    public int DefPurcAcctRecNum
    {
      [DebuggerStepThrough]
      get { return MyDHO.DefPurcAcctRecNum; }
      set
      {
        if (DefPurcAcctRecNum != value)
        {
          PrePropertySet("DefPurcAcctRecNum", DefPurcAcctRecNum, value);
          try
          {
            MyDHO.DefPurcAcctRecNum = value;
          }
          finally
          {
            PostPropertySet("DefPurcAcctRecNum", value);
          }
        }
      }
    }

    public int DiscAcntRecordNumber
    {
      [DebuggerStepThrough]
      get { return MyDHO.DiscAcntRecordNumber; }
      set
      {
        if (DiscAcntRecordNumber != value)
        {
          PrePropertySet("DiscAcntRecordNumber", DiscAcntRecordNumber, value);
          try
          {
            MyDHO.DiscAcntRecordNumber = value;
          }
          finally
          {
            PostPropertySet("DiscAcntRecordNumber", value);
          }
        }
      }
    }

    public Guid Guid
    {
      [DebuggerStepThrough]
      get { return MyDHO.Guid; }
      set
      {
        if (Guid != value)
        {
          PrePropertySet("Guid", Guid, value);
          try
          {
            MyDHO.Guid = value;
          }
          finally
          {
            PostPropertySet("Guid", value);
          }
        }
      }
    }

    public UInt32 RecentMethod
    {
      [DebuggerStepThrough]
      get { return MyDHO.RecentMethod; }
      set
      {
        if (!Equals(RecentMethod, value))
        {
          PrePropertySet("RecentMethod", RecentMethod, value);
          try
          {
            MyDHO.RecentMethod = value;
          }
          finally
          {
            PostPropertySet("RecentMethod", value);
          }
        }
      }
    }

    public int WCCashAcctRecNum
    {
      [DebuggerStepThrough]
      get { return MyDHO.WCCashAcctRecNum; }
      set
      {
        if (WCCashAcctRecNum != value)
        {
          PrePropertySet("WCCashAcctRecNum", WCCashAcctRecNum, value);
          try
          {
            MyDHO.WCCashAcctRecNum = value;
          }
          finally
          {
            PostPropertySet("WCCashAcctRecNum", value);
          }
        }
      }
    }

    public AgeDefinitionData[] AgeCols
    {
      [DebuggerStepThrough]
      get { return MyDHO.AgeCols; }
      set
      {
        if (!Equals(AgeCols, value))
        {
          PrePropertySet("AgeCols", AgeCols, value);
          try
          {
            MyDHO.AgeCols = value;
          }
          finally
          {
            PostPropertySet("AgeCols", value);
          }
        }
      }
    }

    public CustomFieldData[] CustomFields
    {
      [DebuggerStepThrough]
      get { return MyDHO.CustomFields; }
      set
      {
        if (!Equals(CustomFields, value))
        {
          PrePropertySet("CustomFields", CustomFields, value);
          try
          {
            MyDHO.CustomFields = value;
          }
          finally
          {
            PostPropertySet("CustomFields", value);
          }
        }
      }
    }

    public PaymentTermsData Terms
    {
      [DebuggerStepThrough]
      get { return MyDHO.Terms; }
      set
      {
        if (!Equals(Terms, value))
        {
          PrePropertySet("Terms", Terms, value);
          try
          {
            MyDHO.Terms = value;
          }
          finally
          {
            PostPropertySet("Terms", value);
          }
        }
      }
    }
    #endregion

    private static APDefaults s_instance;

    static APDefaults()
    {
      CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(OnCompanyClosed);
    }

    /// <summary>
    /// The settings of the open company (its one row), loaded on first use and dropped when the
    /// company closes.
    /// </summary>
    public static APDefaults Instance
    {
      get
      {
        if (s_instance == null)
        {
          s_instance = new APDefaults(new KeyInfo<ushort>(2));
        }
        return s_instance;
      }
    }

    private List<string> m_paymentMethods;

    /// <summary>
    /// The names of the vendor payment methods (the payables area's rows of the PaymentMethod
    /// table, by their index); a vendor's default payment method is a position in this list.
    /// </summary>
    public List<string> PaymentMethods
    {
      get
      {
        if (m_paymentMethods == null)
        {
          List<string> names = new List<string>();
          foreach (PaymentMethodDHO row in LoadPaymentMethodRows())
          {
            names.Add(row.PaymentMethodDesc);
          }
          m_paymentMethods = names;
        }
        return m_paymentMethods;
      }
    }

    /// <summary>The payables area's payment method rows, by their index.</summary>
    internal static List<PaymentMethodDHO> LoadPaymentMethodRows()
    {
      List<PaymentMethodDHO> rows = new List<PaymentMethodDHO>();
      using (DbOperationContext operation = PaymentMethodDLO.Instance.GetDbOperationContext(true))
      {
        foreach (PaymentMethodDHO row in PaymentMethodDLO.Instance.LoadAll((EntitySortOrder)null, operation))
        {
          if (row.AreaKey == (uint)ModuleType.AP)
          {
            rows.Add(row);
          }
        }
      }
      rows.Sort(delegate(PaymentMethodDHO a, PaymentMethodDHO b) { return a.PaymentMethodIndex.CompareTo(b.PaymentMethodIndex); });
      return rows;
    }

    private static void OnCompanyClosed(object sender, EventArgs e)
    {
      s_instance = null;
    }
  }
}
