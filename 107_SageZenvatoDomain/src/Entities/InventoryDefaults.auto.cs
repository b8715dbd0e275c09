/*
 * Wraps the business-logic inventory-defaults record as a domain entity. Two flags and a freight
 * account reference write straight through to the record. Three collections are built lazily, one
 * item per element of a record array, and each item's changes are reported through PostPropertySet
 * under an indexed path. DetachFromDataSource drops all cached values so they are rebuilt on the
 * next read. Static helpers map domain property paths to record field names and convert filter
 * values, deferring other names to BaseDomainEntity. A static table supports the reverse lookup
 * from record field to domain property.
 */
namespace Sage.Zenvato.Domain.Entities
{
  #region Using directives
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;

  using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
  using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;

  using Sage.Zenvato.Domain.Entities;
  using Sage.Zenvato.Domain.Collections;
  using Sage.Zenvato.Domain.DataTypes;
  #endregion

  [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof( BusinessLogic.InvDefaults ) )]
  public sealed class InventoryDefaults : BaseDomainEntity
  {

    #region Constructor

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    internal InventoryDefaults( CompanyContext owningContext, Sage.Zenvato.BusinessLogic.InvDefaults zenvatoEntity )
      : base( owningContext, zenvatoEntity )
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets direct access to the backing BLL implementation of this domain entity.
    /// FOR INTERNAL USE ONLY.
    /// </summary>
    internal Sage.Zenvato.BusinessLogic.InvDefaults MyEntity
    {
      get
      {
        return ( Sage.Zenvato.BusinessLogic.InvDefaults )this.WrappedEntity;
      }
    }

    public bool AllowDuplicatePartNumber
    {
      get
      {
        return this.MyEntity.AllowDuplicatePartNumber;
      }
      set
      {
        // The record is written and a change posted only when the value actually differs.
        if ( this.AllowDuplicatePartNumber != value )
        {
          this.MyEntity.AllowDuplicatePartNumber = value;
          this.PostPropertySet( "AllowDuplicatePartNumber", value );
        }
      }
    }

    public bool AllowDuplicateUPC
    {
      get
      {
        // The domain name AllowDuplicateUPC is backed by the record field AllowDuplicateUpcSku.
        return this.MyEntity.AllowDuplicateUpcSku;
      }
      set
      {
        if ( this.AllowDuplicateUPC != value )
        {
          this.MyEntity.AllowDuplicateUpcSku = value;
          this.PostPropertySet( "AllowDuplicateUPC", value );
        }
      }
    }

    public EntityReference<Account> FreightAccountReference
    {
      get
      {
        if ( ( EntityReference<Account> )null == m_FreightAccountReference )
        {
          // Built from the record's freight account record number; 0 still yields a reference
          // object rather than null.
          m_FreightAccountReference = EntityReference.Create<Account>( new KeyInfo<int>( this.MyEntity.DefaultFreightAcctRecNumber ) );
        }

        return m_FreightAccountReference;
      }
      set
      {
        if ( this.FreightAccountReference != value )
        {
          // Null or empty clears the account by writing 0; otherwise the integer key is written,
          // e.g. a reference keyed 15 sets DefaultFreightAcctRecNumber to 15.
          if ( ( null != value ) && ( !value.IsEmpty ) )
          {
            KeyInfo<int> keyInfo;
            keyInfo = value.GetKey<KeyInfo<int>>();

            if ( null != keyInfo )
            {
              this.MyEntity.DefaultFreightAcctRecNumber = keyInfo.Key;
            }
            else
            {
              // A reference without an integer key throws before the record or the cache changes.
              throw new RecordNotFoundException( value.ToString(), "" );
            }
          }
          else
          {
            this.MyEntity.DefaultFreightAcctRecNumber = 0;
          }

          // The value is cached as passed, so a null assignment makes the next read rebuild a
          // reference from record number 0.
          m_FreightAccountReference = value;

          this.PostPropertySet( "FreightAccountReference", value );
        }
      }
    }
    EntityReference<Account> m_FreightAccountReference;
    #endregion

    #region Overrides from BaseDomainEntity : DetachFromDataSource

    protected override void DetachFromDataSource()
    {
      // Clears all four cached values so each is rebuilt from the wrapped record after detaching.
      m_CustomFieldDefinitions = null;
      m_FreightAccountReference = null;
      m_PriceLevelDefinitions = null;
      m_ShipViaNames = null;

      base.DetachFromDataSource();
    }
    #endregion

    #region Query Helpers

    internal static string MapInventoryDefaultsPropertyPath( string propertyPath )
    {
      string property = string.Empty;

      switch ( GetPropertyNameFromPropertyPath( propertyPath ) )
      {
        // Matches only the property name taken from the path; each case returns the record field
        // that backs that domain property.
        case "Key":
          property = "Guid";
          break;
        case "AllowDuplicatePartNumber":
          property = "AllowDuplicatePartNumber";
          break;
        case "AllowDuplicateUPC":
          property = "AllowDuplicateUpcSku";
          break;
        case "FreightAccountReference":
          property = "DefaultFreightAcctRecNumber";
          break;

        default:
          property = BaseDomainEntity.MapBaseDomainEntityPropertyPath( propertyPath );
          break;
      }

      return property;
    }

    internal static object TransformInventoryDefaultsPropertyValue( string propertyPath, object value )
    {
      object tempValue = value;

      switch ( GetPropertyNameFromPropertyPath( propertyPath ) )
      {
        // Only FreightAccountReference needs converting here; an account reference keyed 15
        // becomes the integer 15, and a non-integer key passes through unchanged.
        case "FreightAccountReference":
          {
            if ( value is EntityReference<Account> )
            {
              KeyInfo<int> keyInfoInt;

              keyInfoInt = ( (EntityReference<Account> )value ).GetKey<KeyInfo<int>>();

              if ( null != keyInfoInt )
              {
                tempValue = keyInfoInt.Key;
              }
            }
            else
            {
              // Any value that is not an account reference, null included, is rejected as a
              // filter.
              throw new System.ArgumentException(
                string.Format(
                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                    propertyPath
                    )
                );
            }

            break;
          }

        default:
          // Key, the two flags and every other name are converted by BaseDomainEntity's transform.
          tempValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue( propertyPath, value );
          break;
      }

      return tempValue;
    }
    #endregion

    #region Internal Helpers

    internal override string GetPropertyFromWrappedProperty( string wrappedPropertyName )
    {
      string property = string.Empty;

      // The lookup goes by wrapped name, e.g. "ShipViaDescription" gives "ShipViaNames"; unknown
      // names fall back to the base class.
      if ( !s_propertyToWrappedPropertyList.TryGetValue( wrappedPropertyName, out property ) )
      {
        property = base.GetPropertyFromWrappedProperty( wrappedPropertyName );
      }

      return property;
    }

    internal static bool DoesInventoryDefaultsPropertyExist( string propertyName )
    {
      // Checks the table's values, which are domain property names, then defers to
      // BaseDomainEntity.
      return ( s_propertyToWrappedPropertyList.ContainsValue( propertyName ) || BaseDomainEntity.DoesBaseDomainEntityPropertyExist( propertyName ) );
    }
    #endregion

    /// <summary>
    /// List of properties that have a 1:1 map to wrapped properties.
    /// </summary>
    private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
    {
      { "AllowDuplicatePartNumber", "AllowDuplicatePartNumber" },
      { "AllowDuplicateUpcSku", "AllowDuplicateUPC" },
      { "CustomFields", "CustomFieldDefinitions" },
      { "DefaultFreightAcctRecNumber", "FreightAccountReference" },
      { "PriceLevel", "PriceLevelDefinitions" },
      { "ShipViaDescription", "ShipViaNames" },
    };

    #region Public Properties

    public ShipViaNameCollection ShipViaNames
    {
      get
      {
        if ( ( ShipViaNameCollection )null == m_ShipViaNames )
        {
          List<ShipViaName> shipViaNames = new List<ShipViaName>();

          // Creates one item per element of the record's ShipViaDescription array, giving each the
          // array and its index; an empty array gives an empty collection.
          for ( int index = 0; index < this.MyEntity.ShipViaDescription.Length; index++ )
          {
            ShipViaName shipViaName = new ShipViaName( this.MyEntity.ShipViaDescription, index );

            // The index is looked up when the event fires, so a change to property X on the item
            // at index 2 posts "ShipViaNames[2].X" with the item as the value.
            shipViaName.PropertyChanged += delegate( object sender, PropertyChangedEventArgs e )
            {
              PostPropertySet( string.Format( "ShipViaNames[{0}].{1}", ShipViaNames.IndexOf( ( ShipViaName )sender ), e.PropertyName ), sender );
            };

            shipViaNames.Add( shipViaName );
          }

          // The collection is created and cached only after every item has its handler attached.
          m_ShipViaNames = new ShipViaNameCollection( shipViaNames );
        }

        return m_ShipViaNames;
      }
    }
    ShipViaNameCollection m_ShipViaNames;

    public PriceLevelDefinitionCollection PriceLevelDefinitions
    {
      get
      {
        if ( ( PriceLevelDefinitionCollection )null == m_PriceLevelDefinitions )
        {
          List<PriceLevelDefinition> priceLevelDefinitions = new List<PriceLevelDefinition>();

          // Same pattern as ShipViaNames, with one item per element of the record's PriceLevel
          // array.
          for ( int index = 0; index < this.MyEntity.PriceLevel.Length; index++ )
          {
            PriceLevelDefinition priceLevelDefinition = new PriceLevelDefinition( this.MyEntity.PriceLevel, index );

            priceLevelDefinition.PropertyChanged += delegate( object sender, PropertyChangedEventArgs e )
            {
              // Posts the change as "PriceLevelDefinitions[i].Property", with i found from the
              // cached collection when the event fires.
              PostPropertySet( string.Format( "PriceLevelDefinitions[{0}].{1}", PriceLevelDefinitions.IndexOf( ( PriceLevelDefinition )sender ), e.PropertyName ), sender );
            };

            priceLevelDefinitions.Add( priceLevelDefinition );
          }

          m_PriceLevelDefinitions = new PriceLevelDefinitionCollection( priceLevelDefinitions );
        }

        return m_PriceLevelDefinitions;
      }
    }
    PriceLevelDefinitionCollection m_PriceLevelDefinitions;

    public CustomFieldDefinitionCollection CustomFieldDefinitions
    {
      get
      {
        if ( ( CustomFieldDefinitionCollection )null == m_CustomFieldDefinitions )
        {
          List<CustomFieldDefinition> customFieldDefinitions = new List<CustomFieldDefinition>();

          // Same pattern, with one item per element of the record's CustomFields array.
          for ( int index = 0; index < this.MyEntity.CustomFields.Length; index++ )
          {
            CustomFieldDefinition customFieldDefinition = new CustomFieldDefinition( this.MyEntity.CustomFields, index );

            customFieldDefinition.PropertyChanged += delegate( object sender, PropertyChangedEventArgs e )
            {
              // Posts the change as "CustomFieldDefinitions[i].Property", with i resolved when the
              // event fires.
              PostPropertySet( string.Format( "CustomFieldDefinitions[{0}].{1}", CustomFieldDefinitions.IndexOf( ( CustomFieldDefinition )sender ), e.PropertyName ), sender );
            };

            customFieldDefinitions.Add( customFieldDefinition );
          }

          m_CustomFieldDefinitions = new CustomFieldDefinitionCollection( customFieldDefinitions );
        }

        return m_CustomFieldDefinitions;
      }
    }
    CustomFieldDefinitionCollection m_CustomFieldDefinitions;

    #region Internal Properties

    /// <summary>
    /// Gets whether the underlying data component has expired.
    /// </summary>
    public bool CacheHasExpired
    {
      get
      {
        // True whenever the wrapped record differs, by the != operator, from the object currently
        // returned by BusinessLogic.InvDefaults.Instance.
        return ( this.MyEntity != BusinessLogic.InvDefaults.Instance );
      }
    }
    #endregion

    #endregion
  }
}
