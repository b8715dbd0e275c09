/*
 * Wraps an ARDefaults object (the accounts receivable setup record) as a domain entity.
 * Record-number fields are exposed as EntityReference<Account> values, and array-backed setup
 * slots are exposed as collections. Most getters build their wrapper on first read and cache it.
 * Setters write the key back into the wrapped entity and then call PostPropertySet. Elements of
 * each collection forward their PropertyChanged events to PostPropertySet as indexed paths.
 * DetachFromDataSource clears the caches so that later reads rebuild them. Static helpers
 * translate domain property names and filter values into wrapped field names and integer keys, and
 * a dictionary maps the other way.
 */
namespace Sage.Zenvato.Domain.Entities
{
  #region Using Declarations
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Sage.Zenvato.BusinessLogic;
  using Sage.Zenvato.DataTypes;
  using Sage.Zenvato.Domain.Collections;
  using Sage.Zenvato.Domain.DataTypes;
  using Sage.Zenvato.Domain.Exceptions;
  using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;
  using SalesTaxType = Sage.Zenvato.Domain.DataTypes.SalesTaxType;
  using CompanyContext = Sage.Zenvato.Domain.CompanyContext;
  #endregion

  /// <summary>
  /// Contains setup information about the functions of the AR module.
  /// </summary>
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(ARDefaults))]
  public sealed class ReceivablesDefaults : BaseDomainEntity
  {
    /// <summary>
    /// Each m_ field caches a wrapper built from MyEntity. Null means the wrapper has not been
    /// built yet, or was dropped by DetachFromDataSource, so the next getter call rebuilds it from
    /// the current wrapped values.
    /// </summary>
    private EntityReference<Account> m_CashAccountReference;
    private CustomFieldDefinitionCollection m_CustomerCustomFieldDefinitions;
    private EntityReference<Account> m_DiscountAccountReference;
    private EntityReference<Account> m_FinanceChargeRevenueAccountReference;
    private PaymentMethodNameCollection m_PaymentMethodNames;
    private EntityReference<Account> m_ReceivablesAccountReference;
    private EntityReference<Account> m_SalesAccountReference;
    private SalesTaxTypeCollection m_SalesTaxTypeDefinitions;
    private EntityReference<Account> m_TaxAccountReference;
    private PaymentTerms m_Terms;

    #region construction/destruction

    /// <summary>
    /// The base constructor receives the owning context and the wrapped ARDefaults. The wrapped
    /// object is later read back through MyEntity.
    /// </summary>
    internal ReceivablesDefaults( CompanyContext owningContext, ARDefaults zenvatoEntity ) 
      : base( owningContext, zenvatoEntity )
    {
    }

    /// <summary>
    /// The `new` modifier hides the base member with a typed view. The cast assumes that the
    /// wrapped entity passed to the constructor is an ARDefaults.
    /// </summary>
    internal new ARDefaults MyEntity
    {
      get
      {
        return (ARDefaults)this.WrappedEntity;
      }
    }
    #endregion
    #region Navigation properties

    /// <summary>
    /// Gets or sets the cash account reference.
    /// </summary>
    /// <value>The cash account reference.</value>
    public EntityReference<Account> CashAccountReference
    {
      get
      {
        // The reference is built from whatever record number is stored, including 0. It is then
        // reused until a setter replaces it or DetachFromDataSource clears it.
        if ( m_CashAccountReference == null )
        {
          m_CashAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.CashAcntRecNum ) );
        }
        return m_CashAccountReference;
      }
      set
      {
        // The comparison reads the getter, so the cached reference is created first if needed.
        // When the value counts as equal, nothing is written and no change is posted.
        if ( CashAccountReference != value )
        {
          // A null or empty reference clears the link by storing record number 0. Otherwise the
          // reference must carry an integer key. A reference without one throws
          // RecordNotFoundException before anything is changed, so the wrapped field and the cache
          // keep their old values.
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.CashAcntRecNum = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.CashAcntRecNum = 0;
          }
          // The cache holds the caller's own object. If the value was null, the cache becomes null
          // again, and the next read rebuilds a reference around the stored 0.
          m_CashAccountReference = value;
          // Notification is posted only after both the wrapped field and the cache are updated, so
          // listeners that read the property see the new state.
          PostPropertySet( "CashAccountReference", value );
        }
      }
    }

    /// <summary>
    /// Gets the customer custom field definitions.
    /// </summary>
    /// <value>The customer custom field definitions.</value>
    public CustomFieldDefinitionCollection CustomerCustomFieldDefinitions
    {
      get
      {
        if ( m_CustomerCustomFieldDefinitions == null )
        {
          // One definition is made for each slot of MyEntity.CustomFields. Each one receives the
          // whole array plus its index, so edits to an element land in that slot of the wrapped
          // array.
          List<CustomFieldDefinition> list = new List<CustomFieldDefinition>();
          for ( int i = 0; i < MyEntity.CustomFields.Length; i++ )
          {
            CustomFieldDefinition cfd = new CustomFieldDefinition( MyEntity.CustomFields, i );
            // The handler looks up the sender's position when the event fires, not when it is
            // built. For example, a change to property P on the element at index 2 posts
            // "CustomerCustomFieldDefinitions[2].P" with the element itself as the value.
            cfd.PropertyChanged += ( sender, e ) =>
            {
              PostPropertySet( 
                String.Format( @"CustomerCustomFieldDefinitions[{0}].{1}", CustomerCustomFieldDefinitions.IndexOf( (CustomFieldDefinition)sender ), e.PropertyName ), sender );
            };
            list.Add( cfd );
          }
          m_CustomerCustomFieldDefinitions = new CustomFieldDefinitionCollection( list );
        }
        return m_CustomerCustomFieldDefinitions;
      }
    }

    /// <summary>
    /// Gets or sets the discount account reference.
    /// </summary>
    /// <value>The discount account reference.</value>
    public EntityReference<Account> DiscountAccountReference
    {
      get
      {
        if ( m_DiscountAccountReference == null )
        {
          m_DiscountAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.DiscAcntRecNum ) );
        }
        return m_DiscountAccountReference;
      }
      set
      {
        // Same flow as CashAccountReference, but backed by MyEntity.DiscAcntRecNum. Empty or null
        // values store 0, and a reference without an integer key throws before any state changes.
        if ( DiscountAccountReference != value )
        {
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.DiscAcntRecNum = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.DiscAcntRecNum = 0;
          }
          m_DiscountAccountReference = value;
          PostPropertySet( "DiscountAccountReference", value );
        }
      }
    }

    /// <summary>
    /// Gets or sets the finance charge revenue account reference.
    /// </summary>
    /// <value>The finance charge revenue account reference.</value>
    public EntityReference<Account> FinanceChargeRevenueAccountReference
    {
      get
      {
        if ( m_FinanceChargeRevenueAccountReference == null )
        {
          m_FinanceChargeRevenueAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.FinanceChargeRevenueAcntNumber ) );
        }
        return m_FinanceChargeRevenueAccountReference;
      }
      set
      {
        // Same flow as CashAccountReference, but backed by
        // MyEntity.FinanceChargeRevenueAcntNumber.
        if ( FinanceChargeRevenueAccountReference != value )
        {
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.FinanceChargeRevenueAcntNumber = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.FinanceChargeRevenueAcntNumber = 0;
          }
          m_FinanceChargeRevenueAccountReference = value;
          PostPropertySet( "FinanceChargeRevenueAccountReference", value );
        }
      }
    }

    /// <summary>
    /// Gets the payment method names.
    /// </summary>
    /// <value>The payment method names.</value>
    public PaymentMethodNameCollection PaymentMethodNames
    {
      get
      {
        if ( m_PaymentMethodNames == null )
        {
          List<PaymentMethodName> list = new List<PaymentMethodName>();
          // Builds one wrapper per slot of MyEntity.PaymentMethods, each bound to the array and
          // its index. The collection is built once and cached until detach.
          for ( int i = 0; i < MyEntity.PaymentMethods.Length; i++ )
          {
            PaymentMethodName pmn = new PaymentMethodName(
              MyEntity.PaymentMethods, i );
            // The posted path has the form "PaymentMethodNames[i].Property", where i is the
            // sender's current position in the cached collection.
            pmn.PropertyChanged += ( sender, e ) =>
            {
              PostPropertySet( 
                String.Format( @"PaymentMethodNames[{0}].{1}", PaymentMethodNames.IndexOf( (PaymentMethodName)sender ), e.PropertyName ), sender );
            };
            list.Add( pmn );
          }
          m_PaymentMethodNames = new PaymentMethodNameCollection( list );
        }
        return m_PaymentMethodNames;
      }
    }

    /// <summary>
    /// Gets or sets the receivables account reference.
    /// </summary>
    /// <value>The receivables account reference.</value>
    public EntityReference<Account> ReceivablesAccountReference
    {
      get
      {
        if ( m_ReceivablesAccountReference == null )
        {
          m_ReceivablesAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.ARAcctRecNum ) );
        }
        return m_ReceivablesAccountReference;
      }
      set
      {
        // Same flow as CashAccountReference, but backed by MyEntity.ARAcctRecNum.
        if ( ReceivablesAccountReference != value )
        {
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.ARAcctRecNum = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.ARAcctRecNum = 0;
          }
          m_ReceivablesAccountReference = value;
          PostPropertySet( "ReceivablesAccountReference", value );
        }
      }
    }

    /// <summary>
    /// Gets or sets the sales account reference.
    /// </summary>
    /// <value>The sales account reference.</value>
    public EntityReference<Account> SalesAccountReference
    {
      get
      {
        if ( m_SalesAccountReference == null )
        {
          m_SalesAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.DefaultSalesAccount ) );
        }
        return m_SalesAccountReference;
      }
      set
      {
        // Same flow as CashAccountReference, but backed by MyEntity.DefaultSalesAccount.
        if ( SalesAccountReference != value )
        {
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.DefaultSalesAccount = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.DefaultSalesAccount = 0;
          }
          m_SalesAccountReference = value;
          PostPropertySet( "SalesAccountReference", value );
        }
      }
    }

    /// <summary>
    /// Gets the sales tax type definitions.
    /// </summary>
    /// <value>The sales tax type definitions.</value>
    public SalesTaxTypeCollection SalesTaxTypeDefinitions
    {
      get
      {
        if ( m_SalesTaxTypeDefinitions == null )
        {
          List<SalesTaxType> list = new List<SalesTaxType>();
          // Unlike the other two collections, this loop has a fixed count. It always builds
          // exactly 25 elements over MyEntity.SalesType, whatever that array's length.
          for ( int i = 0; i < 25; i++ )
          {
            SalesTaxType stt = new SalesTaxType( MyEntity.SalesType, i );
            // The posted path has the form "SalesTaxTypeDefinitions[i].Property", so a change on
            // the fifth element yields index 4.
            stt.PropertyChanged += ( sender, e ) =>
            {
              PostPropertySet( 
                String.Format( @"SalesTaxTypeDefinitions[{0}].{1}", SalesTaxTypeDefinitions.IndexOf( (SalesTaxType)sender ), e.PropertyName ), sender );
            };
            list.Add( stt );
          }

          m_SalesTaxTypeDefinitions = new SalesTaxTypeCollection( list );
        }
        return m_SalesTaxTypeDefinitions;
      }
    }

    /// <summary>
    /// Gets or sets the tax account reference.
    /// </summary>
    /// <value>The tax account reference.</value>
    public EntityReference<Account> TaxAccountReference
    {
      get
      {
        if ( m_TaxAccountReference == null )
        {
          m_TaxAccountReference = EntityReference.Create<Account>(
            new KeyInfo<int>( MyEntity.TaxAcntRecNum ) );
        }
        return m_TaxAccountReference;
      }
      set
      {
        // Same flow as CashAccountReference, but backed by MyEntity.TaxAcntRecNum.
        if ( TaxAccountReference != value )
        {
          if ( null != value && !value.IsEmpty )
          {
            KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              MyEntity.TaxAcntRecNum = key.Key;
            }
            else
            {
              throw new RecordNotFoundException( value.ToString(), String.Empty );
            }
          }
          else
          {
            MyEntity.TaxAcntRecNum = 0;
          }
          m_TaxAccountReference = value;
          PostPropertySet( "TaxAccountReference", value );
        }
      }
    }
    #endregion
    #region Contained entity properties

    /// <summary>
    /// Gets or sets the payment terms.
    /// </summary>
    /// <value>The payment terms.</value>
    public PaymentTerms Terms
    {
      get
      {
        if ( m_Terms == null )
        {
          // The contained terms object wraps the ARDefaults terms together with this entity's
          // Context. The wrapper is created on first read and reused after that.
          m_Terms = new PaymentTerms( Context, MyEntity.Terms );
        }
        return m_Terms;
      }
      set
      {
        try
        {
          // The cache is dropped first, so the next read wraps MyEntity.Terms afresh rather than
          // returning the caller's object. With a null value, only this happens: the wrapped terms
          // stay as they were and no change is posted.
          m_Terms = null;
          if ( value != null )
          {
            MyEntity.Terms = value.MyEntity;
            PostPropertySet( "Terms", value );
          }
        }
        catch ( Exception exc )
        {
          // Any failure while assigning the terms or posting the change is rethrown in the
          // translated form produced by ExceptionTranslator.
          throw ExceptionTranslator.TranslateDomainException( this, exc );
        }
      }
    }
    #endregion

    /// <summary>
    /// Every m_ cache is cleared so that no wrapper built over the old wrapped data is handed out
    /// again. The base class is called last, after the local state is reset.
    /// </summary>
    protected override void DetachFromDataSource()
    {
      m_CashAccountReference = null;
      m_CustomerCustomFieldDefinitions = null;
      m_DiscountAccountReference = null;
      m_FinanceChargeRevenueAccountReference = null;
      m_PaymentMethodNames = null;
      m_ReceivablesAccountReference = null;
      m_SalesAccountReference = null;
      m_SalesTaxTypeDefinitions = null;
      m_TaxAccountReference = null;
      m_Terms = null;

      base.DetachFromDataSource();
    }

    /// <summary>
    /// Converts a domain property path into the wrapped field name used for queries. For example,
    /// "TaxAccountReference" becomes "TaxAcntRecNum" and "Key" becomes "Guid". Names not listed
    /// here, including the collection properties and Terms, are left to the base mapper.
    /// </summary>
    internal static string MapReceivablesDefaultsPropertyPath(
      string propertyPath )
    {
      string mappedPropertyPath = String.Empty;

      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "Key":
          mappedPropertyPath = "Guid";
          break;
        case "CashAccountReference":
          mappedPropertyPath = "CashAcntRecNum";
          break;
        case "DiscountAccountReference":
          mappedPropertyPath = "DiscAcntRecNum";
          break;
        case "FinanceChargeRevenueAccountReference":
          mappedPropertyPath = "FinanceChargeRevenueAcntNumber";
          break;
        case "ReceivablesAccountReference":
          mappedPropertyPath = "ARAcctRecNum";
          break;
        case "SalesAccountReference":
          mappedPropertyPath = "DefaultSalesAccount";
          break;
        case "TaxAccountReference":
          mappedPropertyPath = "TaxAcntRecNum";
          break;
        default:
          mappedPropertyPath = MapBaseDomainEntityPropertyPath(propertyPath);
          break;
      }

      return mappedPropertyPath;
    }

    /// <summary>
    /// Converts a filter value for the same property so that it matches the wrapped integer field.
    /// An EntityReference&lt;Account&gt; becomes its integer key.
    /// </summary>
    internal static object TransformReceivablesDefaultsPropertyValue( 
      string propertyPath, 
      object value )
    {
      object transformedPropertyValue = value;

      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "CashAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        // Same conversion as for CashAccountReference: the key is used when present, and anything
        // that is not an EntityReference<Account> is rejected.
        case "DiscountAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        case "FinanceChargeRevenueAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        case "ReceivablesAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        case "SalesAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        case "TaxAccountReference":
          // translate the entity reference into a key
          if (value is EntityReference<Account>)
          {
            KeyInfo<int> key = ((EntityReference<Account>)value).
              GetKey<KeyInfo<int>>();
            if ( null != key )
            {
              transformedPropertyValue = key.Key;
            }
          }
          else
          {
            throw new System.ArgumentException(
              String.Format(
                @"Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
          }
          break;
        default:
          // Properties without reference semantics are passed to the base transformer, which
          // decides how their values are converted.
          transformedPropertyValue = TransformBaseDomainEntityPropertyValue(
            propertyPath, value );
          break;
      }
      return transformedPropertyValue;
    }

    /// <summary>
    /// Keys are the wrapped ARDefaults field names and values are the domain property names. This
    /// is the reverse of the mapping helper, but it also covers the three collections and Terms. It
    /// is shared by all instances.
    /// </summary>
    private static Dictionary<string, string> s_propertyToWrappedPropertyList =
          new Dictionary<string, string>()
    {
      {"CashAcntRecNum", "CashAccountReference" },
      {"CustomFields", "CustomerCustomFieldDefinitions" }, 
      {"DiscAcntRecNum", "DiscountAccountReference" },
      {"FinanceChargeRevenueAcntNumber", "FinanceChargeRevenueAccountReference" },
      {"PaymentMethods", "PaymentMethodNames" },
      {"ARAcctRecNum", "ReceivablesAccountReference" },
      {"DefaultSalesAccount", "SalesAccountReference" },
      {"SalesType", "SalesTaxTypeDefinitions" },
      {"TaxAcntRecNum", "TaxAccountReference" },
      {"Terms", "Terms"},
    };

    /// <summary>
    /// Resolves a wrapped field name to the domain property name. TryGetValue puts null into
    /// propertyName on a miss, but the base lookup then overwrites it.
    /// </summary>
    internal override string GetPropertyFromWrappedProperty( string wrappedPropertyName )
    {
      string propertyName = String.Empty;

      if ( !s_propertyToWrappedPropertyList.TryGetValue( wrappedPropertyName, out propertyName ) )
      {
        propertyName = base.GetPropertyFromWrappedProperty( wrappedPropertyName );
      }

      return propertyName;
    }

    /// <summary>
    /// Checks the dictionary's values, which are domain names, not its keys. For example,
    /// "PaymentMethodNames" exists here, while "PaymentMethods" is found only if the base class
    /// knows it.
    /// </summary>
    internal static bool DoesReceivablesDefaultsPropertyExist( string propertyName )
    {
      return ( s_propertyToWrappedPropertyList.ContainsValue( propertyName ) ||
        DoesBaseDomainEntityPropertyExist( propertyName ) );
    }

    #region Service provider properties
    /// <summary>
    /// Gets a value indicating whether the cached business logic entity is stale.
    /// </summary>
    /// <remarks>If this property returns <see cref="Boolean.True" />, it indicates that the 
    /// cached business logic entity is stale (e.g. it diverges from what is actually stored
    /// in the backend). If this property returns <see cref="Boolean.False" />, it indicates that the 
    /// cached business logic entity is current (e.g. it reflects what is actually stored
    /// in the backend).</remarks>
    /// <value><see cref="Boolean.True"/> if the cache has expired; otherwise, <see cref="Boolean.False"/>.</value>
    public bool CacheHasExpired
    {
      get
      {
        // Staleness is judged by object identity alone. Once ARDefaults.Instance points at a
        // different object than the one wrapped here, this returns true, even if the contents
        // match.
        return !Object.ReferenceEquals( MyEntity, ARDefaults.Instance );
      }
    }
    #endregion
    /// <summary>
    /// Unlike the other caches, this list is filled from ARDefaults.Instance rather than from
    /// MyEntity. It is not among the fields that DetachFromDataSource clears, so it keeps its first
    /// snapshot for the life of this object.
    /// </summary>
    private List<Sage.Zenvato.DataAccess.AgeDefinitionData> _AgeDefinitions;
    public List<Sage.Zenvato.DataAccess.AgeDefinitionData> AgeDefinitions
    {
      get
      {
        if ( _AgeDefinitions == null )
        {
          _AgeDefinitions = new List<Sage.Zenvato.DataAccess.AgeDefinitionData>();
          foreach ( Sage.Zenvato.DataAccess.AgeDefinitionData entity in ARDefaults.Instance.AgeDefinitions )
          {
            // Each entry is copied into a new AgeDefinitionData holding its label and day count.
            // Edits to the returned list or its items therefore do not change
            // ARDefaults.Instance.AgeDefinitions.
            _AgeDefinitions.Add( new Sage.Zenvato.DataAccess.AgeDefinitionData( entity.Label, entity.NumberOfDays ) );
          }
        }
        return _AgeDefinitions;
      }
    }
  }
}
