using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Collections.Generic
{
  /// <summary>
  /// Created only CompanyContext Collections.
  /// </summary>
  public sealed class EntityDataSource<ENTITY_TYPE> : EntityDataSourceBase<ENTITY_TYPE>, IPredicatedLoad<ENTITY_TYPE> where ENTITY_TYPE : ZenvatoBusinessObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EntityDataSource&lt;ENTITY_TYPE&gt;"/> class.
    /// </summary>
    /// <param name="owningCompany">The owning company.</param>
    public EntityDataSource(CompanyContext owningCompany)
      : base(owningCompany)
    {
    }

    // Returns a CompanyContext subtype of ContextBase, as CompanyContext is
    // all that should be instantiating these PageList CollectionObject.
    private CompanyContext MyCompany { get { return (CompanyContext)Company; } }

    // The EntityDLO subtype used to load DHO(s) into BO objects.
    private EntityDLO DLO
    {
      get;
      set;
    }

    // A factory implementation used to create new BO Children whenever
    // loading objects from the database will be needed.
    private IInitializingFactory<ENTITY_TYPE> ListItemFactory
    {
      get;
      set;
    }

    protected override void IdentifyRelatedFrameworkTypes(object[] attrList)
    {
      // Every attribute must be a RelatedFrameworkTypesAttribute, or the foreach cast throws. If a
      // category appears twice, the last one wins.
      foreach (RelatedFrameworkTypesAttribute attr in attrList)
      {
        RelatedFrameworkTypesAttribute.Category cat = attr.Relation;
        switch (cat)
        {
          // Caching the EntityDLO object/class used for the Generic subtype in question.
          case RelatedFrameworkTypesAttribute.Category.DLOClass:
            Type dloType = attr.RelatedClass;
            // The DLO class must expose a public static Instance property.
            PropertyInfo myDLOProperty = dloType.GetProperty("Instance");
            DLO = (EntityDLO)myDLOProperty.GetValue(null, null);
            break;

          // Caching the Factory object used for the Generic subtype in question.
          case RelatedFrameworkTypesAttribute.Category.FactoryClass:
            Type factoryType = attr.RelatedClass;
            ListItemFactory = MyCompany.GetInitializingFactory<ENTITY_TYPE>(attr);
            break;
        }
      }

      // Both lookups must succeed. Past this point, DLO and ListItemFactory are never null.
      if (null == DLO)
        throw new ArgumentException("Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies the DLO class.");

      if (null == ListItemFactory)
        throw new ArgumentException("Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies the Factory class.");
    }

    private void Load(LoadModifiers loadModifiers, Predicate<ENTITY_TYPE> includeMatches)
    {
      if (null != DLO)
      {
        // The operation context is disposed even if the factory or the predicate throws.
        using (DbOperationContext opContext = MyCompany.DbOperationContextFactory.GetOperationContext(true))
        {
          List<EntityDHO> dhoList = DLO.LoadAll(loadModifiers, opContext);
          // Capacity counts every loaded row plus existing items, including rows the predicate
          // later rejects. For example, 10 rows loaded into a list of 5 ask for 15.
          CapacityChangedEventArgs ccArgs = new CapacityChangedEventArgs();
          ccArgs.CapacityNeeded = dhoList.Count + this.Count;
          OnListCapacityChanged(ccArgs);

          for (Int32 i = 0; i < dhoList.Count; i++)
          {
            ENTITY_TYPE newEntityObject = ListItemFactory.Create(dhoList[i]);
            // PostLoad runs before the predicate, so the predicate sees the entity after PostLoad.
            newEntityObject.PostLoad(newEntityObject.KeyAsBaseType);
            // This logic evaluates whether the 'separatedRow' meets criteria for
            // entry into the list (evaluated by method(s) passed to Load(Predicate)
            // method(s) otherwise simply the DHO returned.
            if (null == includeMatches || includeMatches(newEntityObject))
            {
              // Now such that each row constitutes a Separate Row the List
              ObjectCreatedEventArgs objArgs = new ObjectCreatedEventArgs(newEntityObject);
              OnListObjectCreated(objArgs);
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the data for index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns></returns>
    public override object GetDataForIndex(int index)
    {
      // Returns null when no storage list is attached. Index range checks are left to that list.
      if (null != this.MyStorageListIntf)
        return this.MyStorageListIntf[index];

      return null;
    }

    /// <summary>
    /// Loads the data after checking to ensure the Collection's DataSource's Data
    /// object has been provided to the Collection by the List's container.
    /// </summary>
    public override void Load()
    {
      // Passing null to bypass the additional 'logic evaluation'
      Load(null, null);
    }

    /// <summary>
    /// Loads the specified load modifiers.
    /// </summary>
    /// <param name="loadModifiers">The load modifiers.</param>
    public override void Load(LoadModifiers loadModifiers)
    {
      // Passing null to bypass the additional 'logic evaluation'
      Load(loadModifiers, null);
    }

    /// <summary>
    /// Loads the specified include matches.
    /// </summary>
    /// <param name="includeMatches">The include matches.</param>
    public void Load(Predicate<ENTITY_TYPE> includeMatches)
    {
      // Loads with no modifiers, and only the entities the predicate accepts.
      Load(null, includeMatches);
    }
  }
}
