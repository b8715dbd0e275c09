/*
 * Wraps a business-logic general journal detail record as a domain entity, exposing a typed key, a
 * lazily built reference to the owning journal entry, and a job reference whose setter writes the
 * job's integer record number back into the wrapped record. Both references are cached in fields
 * that DetachFromDataSource clears, so the next read rebuilds them from the record. Static query
 * helpers turn a domain property path into the record's field name, a filter value, a filter
 * expression and a sort. They handle Key and JobReference here and pass every other name on to
 * TransactionDetail. A static table maps wrapped field names to domain property names for the
 * reverse lookup.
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
  using Sage.Zenvato.Domain.DataTypes;
  #endregion

  /// <summary>
  /// Represents a Journal Entry detail line for a General Journal Entry
  /// </summary>
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.GJEntryDetail))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.GeneralJournalEntryDetailFactory))]
  public class GeneralJournalEntryDetail : TransactionDetail, ISupportsJobs
  {
    #region Constructor

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    internal GeneralJournalEntryDetail( CompanyContext owningContext, BusinessLogic.GJEntryDetail zenvatoEntity )
      : base( owningContext, zenvatoEntity )
    {
    }

    #endregion

    #region ISupportsTimeline Members

    /// <summary>
    /// Gets the unique identifier associated with this entity instance.
    /// </summary>
    public EntityReference<GeneralJournalEntryDetail> Key
    {
      // Casts the base key to the typed reference; GenerateKeyFromWrappedEntity creates references
      // of exactly this type, so keys it produced match the cast.
      get { return ( EntityReference<GeneralJournalEntryDetail> )this.KeyAsBaseType; }
    }

    protected override EntityReference GenerateKeyFromWrappedEntity()
    {
      // The key is built from whatever keys the wrapped record reports, not from any single field.
      return ( EntityReference.Create<GeneralJournalEntryDetail>( this.WrappedEntity.GetKeys() ) );
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets direct access to the backing BLL implementation of this domain entity.
    /// FOR INTERNAL USE ONLY.
    /// </summary>
    internal BusinessLogic.GJEntryDetail MyEntity
    {
      get
      {
        return ( BusinessLogic.GJEntryDetail )this.WrappedEntity;
      }
    }

    /// <summary>
    /// Gets a reference to the general journal entry transaction that owns this instance.
    /// </summary>
    public EntityReference<GeneralJournalEntry> ParentTransactionReference
    {
      get
      {
        // Compares against a typed null, so any equality operator the reference type declares is
        // the one used.
        if ( ( EntityReference<GeneralJournalEntry> )null == m_ParentTransactionReference )
        {
          if ( null != Parent )
          {
            // The `as` cast yields null when the parent's key is of another reference type; the
            // field then stays null and the lookup is repeated on the next read.
            m_ParentTransactionReference = Parent.Key as EntityReference<GeneralJournalEntry>;
          }
          else
          {
            // With no parent, a reference built from TransactionReference.AnyKey is cached in
            // place of a real parent key.
            m_ParentTransactionReference = EntityReference.Create<GeneralJournalEntry>( TransactionReference.AnyKey );
          }
        }

        return m_ParentTransactionReference;
      }
    }
    /// <summary>
    /// Cached parent reference, cleared by DetachFromDataSource.
    /// </summary>
    EntityReference<GeneralJournalEntry> m_ParentTransactionReference;
    /// <summary>
    /// Cached job reference, built from the record on first read and cleared by
    /// DetachFromDataSource.
    /// </summary>
    EntityReference<Job> m_job;

    #region Implementation of ISupportsJobs

    public EntityReference<Job> JobReference
    {
      get
      {
        if ( ( EntityReference<Job> )null == m_job )
        {
          // A record number of 0 still yields a reference object, not null.
          m_job = EntityReference.Create<Job>( new KeyInfo<int>( this.MyEntity.JobRecordNumber ) );
        }

        return m_job;
      }
      set
      {
        // Reading through the getter builds the cache first; assigning an equal value changes
        // nothing and posts no notification.
        if ( this.JobReference != value )
        {
          // A null or empty reference clears the job by writing 0; otherwise the integer key is
          // written, e.g. a reference keyed 42 sets JobRecordNumber to 42.
          if ( ( null != value ) && ( !value.IsEmpty ) )
          {
            KeyInfo<int> keyInfo;
            keyInfo = value.GetKey< KeyInfo<int> >();

            if ( null != keyInfo )
            {
              this.MyEntity.JobRecordNumber = keyInfo.Key;
            }
            else
            {
              // A reference whose key is not an integer key is rejected before the record or the
              // cache is touched.
              throw new RecordNotFoundException( value.ToString(), "" );
            }
          }
          else
          {
            this.MyEntity.JobRecordNumber = 0;
          }

          // The value passed in is cached as is, including null, in which case the next read
          // rebuilds a reference from record number 0.
          m_job = value;

          // The notification is posted only after both the record and the cache hold the new
          // value.
          PostPropertySet( "JobReference", value );
        }
      }
    }

    #endregion

    #endregion

    #region Overrides from BaseDomainEntity : DetachFromDataSource

    protected override void DetachFromDataSource()
    {
      // Dropping the cached references forces them to be rebuilt from the wrapped record after
      // detaching.
      m_job = null;
      m_ParentTransactionReference = null;

      base.DetachFromDataSource();
    }
    #endregion

    #region Query Helpers

    internal static string MapGeneralJournalEntryDetailPropertyPath( string propertyPath )
    {
      string property = string.Empty;

      // Only the property name extracted from the path is matched: Key maps to the record's GUID
      // field and JobReference to JobRecordNumber.
      switch ( GetPropertyNameFromPropertyPath( propertyPath ) )
      {
        case "Key":
          property = "GUID";
          break;
        case "JobReference":
          property = "JobRecordNumber";
          break;

        default:
          property = TransactionDetail.MapTransactionDetailPropertyPath( propertyPath );
          break;
      }

      return property;
    }

    internal static object TransformGeneralJournalEntryDetailPropertyValue( string propertyPath, object value )
    {
      object tempValue = value;

      switch ( GetPropertyNameFromPropertyPath( propertyPath ) )
      {
        case "Key":
          {
            // Key filters must use references of this entity type; a Guid key is unwrapped to the
            // raw Guid, any other key passes through unchanged, and a null value fails the type
            // test and throws.
            if ( value is EntityReference<GeneralJournalEntryDetail> )
            {
              KeyInfo<Guid> keyInfoGuid;

              keyInfoGuid = ( (EntityReference<GeneralJournalEntryDetail> )value ).GetKey< KeyInfo<Guid> >();
              if ( null != keyInfoGuid )
              {
                tempValue = keyInfoGuid.Key;
              }
            }
            else
            {
              throw new ArgumentException(
                string.Format(
                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                  propertyPath
                  )
                );
            }

            break;
          }
        case "JobReference":
          {
            // convert JobReference to JobRecordNumber when filtering on a job entity
            if ( value is EntityReference<Job> )
            {
              // An integer job key is unwrapped to its number; a reference with another key type
              // passes through unchanged.
              KeyInfo<int> keyInfoInt;

              keyInfoInt = ( (EntityReference<Job> )value ).GetKey< KeyInfo<int> >();
              if ( null != keyInfoInt )
              {
                tempValue = keyInfoInt.Key;
              }
            }
            else
            {
              throw new ArgumentException(
                string.Format(
                  "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                  propertyPath
                  )
                );
            }

            break;
          }
        default:
          tempValue = TransactionDetail.TransformTransactionDetailPropertyValue( propertyPath, value );
          break;
      }

      return ( tempValue );
    }

    internal static FilterExpression TranslateGeneralJournalEntryDetailPropertyFilterExpression( PropertyFilterExpression propExpr, string propertyPath )
    {
      FilterExpression filterExpression = null;

      switch ( GetPropertyNameFromPropertyPath( propertyPath ) )
      {
        // Key and JobReference expressions need no rewriting here, because their values are
        // already converted by the transform step.
        case "Key":
          filterExpression = propExpr;
          break;
        case "JobReference":
          filterExpression = propExpr;
          break;

        default:
          filterExpression = TransactionDetail.TranslateTransactionDetailPropertyFilterExpression( propExpr, propertyPath );
          break;
      }

      return filterExpression;
    }

    internal static SortExpression TranslateGeneralJournalEntryDetailSorter( string domainPropertyPath, string bllPropertyPath, bool isAscending )
    {
      SortExpression sorter = null;

      switch ( GetPropertyNameFromPropertyPath( domainPropertyPath ) )
      {
        case "Key":
          // Both directions sort on the given business-logic path unchanged; the domain path only
          // chooses this branch.
          if ( isAscending )
          {
            sorter = SortExpression.OrderByAscending( bllPropertyPath );
          }
          else
          {
            sorter = SortExpression.OrderByDescending( bllPropertyPath );
          }
          break;

        case "JobReference":
          if ( !isAscending )
          {
            sorter = SortExpression.OrderByDescending( bllPropertyPath );
          }
          else
          {
            sorter = SortExpression.OrderByAscending( bllPropertyPath );
          }
          break;

        default:
          sorter = TransactionDetail.TranslateTransactionDetailSorter( domainPropertyPath, bllPropertyPath, isAscending );
          break;
      }

      return sorter;
    }
    #endregion

    #region Internal Helpers
    internal override string GetPropertyFromWrappedProperty( string wrappedPropertyName )
    {
      string property = string.Empty;

      // The lookup goes by wrapped name, e.g. "JobRecordNumber" gives "JobReference"; unknown
      // names fall back to the base class.
      if ( !s_propertyToWrappedPropertyList.TryGetValue( wrappedPropertyName, out property ) )
      {
        property = base.GetPropertyFromWrappedProperty( wrappedPropertyName );
      }

      return property;
    }

    internal static bool DoesGeneralJournalEntryDetailPropertyExist( string propertyName )
    {
      // Checks the table's values, which are domain property names, not its keys, then defers to
      // TransactionDetail.
      return( s_propertyToWrappedPropertyList.ContainsValue( propertyName ) || TransactionDetail.DoesTransactionDetailPropertyExist( propertyName ) );
    }
    #endregion

    /// <summary>
    /// List of properties that have a 1:1 map to wrapped properties.
    /// </summary>
    private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
    {
      { "JobRecordNumber", "JobReference" },
    };
  }
}
