/*
 * Loads ZenvatoBusinessObject entities for a paged list in two stages.
 * IdentifyRelatedFrameworkTypes first caches the DLO singleton and the item factory named by
 * RelatedFrameworkTypes attributes. Load then reads only the keys and raises one key event per key
 * with its position. LoadKeyRange later turns a batch of key/index pairs into full entities placed
 * at those indexes. Both stages need DLO and ListItemFactory to be set, and the attribute step
 * throws if either is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Collections.Generic
{
  /// <summary>
  /// Manages/holds ZenvatoBusinessObject(s) as a List returned to a ZenvatoList container.
  /// </summary>
  public sealed class PagingEntityDataSource<KEY_TYPE, ENTITY_TYPE> : PagingEntityDataSourceBase<KEY_TYPE, ENTITY_TYPE>
    where ENTITY_TYPE : ZenvatoBusinessObject, IKeyedData<KEY_TYPE>
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PagingEntityDataSource&lt;KEY_TYPE, ENTITY_TYPE&gt;"/> class.
    /// </summary>
    /// <param name="owningContext">The owning context.</param>
    public PagingEntityDataSource(ContextBase owningContext) : base(owningContext) { }

    #endregion

    #region Private Properties

    /// <summary>
    /// Gets or sets the list item factory.
    /// </summary>
    /// <value>The list item factory.</value>
    private IInitializingFactory<ENTITY_TYPE> ListItemFactory { get; set; }

    /// <summary>
    /// Singleton data-loading object read from the attributed class's static Instance property; it
    /// serves both key loading and range loading.
    /// </summary>
    private EntityDLO DLO { get; set; }

    private CompanyContext MyCompany { get { return (CompanyContext)Company; } }
    #endregion Private Properties

    // Override EntityDataSource Base Methods
    protected override void IdentifyRelatedFrameworkTypes(object[] attrList)
    {
      // The base class processes the same attributes first; this override then fills its own
      // private DLO and factory, which the base class cannot set.
      base.IdentifyRelatedFrameworkTypes(attrList);
      // Cache any remaining attributes
      foreach (RelatedFrameworkTypesAttribute attr in attrList)
      {
        RelatedFrameworkTypesAttribute.Category cat = attr.Relation;
        switch (cat)
        {
          // PagingEntityDataSource specific version of entities Factory Object
          case RelatedFrameworkTypesAttribute.Category.DLOClass:
            Type dloType = attr.RelatedClass;
            PropertyInfo myDLOProperty = dloType.GetProperty("Instance");
            // A DLO class without a public static Instance property leaves DLO null, and the check
            // below turns that into an ArgumentException.
            if (null != myDLOProperty)
              DLO = (EntityDLO)myDLOProperty.GetValue(null, null);

            break;

          case RelatedFrameworkTypesAttribute.Category.FactoryClass:
            ListItemFactory = MyCompany.GetInitializingFactory<ENTITY_TYPE>(attr);
            break;
        }
      }

      // If the above loop failed to locate the necessary framework types, throw an error.
      if (null == DLO)
        throw new ArgumentException("Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies the DLO class.");

      if (null == ListItemFactory)
        throw new ArgumentException("Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies the Factory class.");
    }

    public override void Load()
    {
      Load(null);
    }

    /// <summary>
    /// Only keys are read here, not entity rows. Capacity is raised to the new key count plus the
    /// current Count before any key event is raised. Each key gets a DesiredIndex equal to its
    /// position in keyList, so the third key gets index 2.
    /// </summary>
    public override void Load(LoadModifiers loadModifiers)
    {
      List<KEY_TYPE> keyList = new List<KEY_TYPE>();
      // The context comes from DbManager and is disposed only after every key event in the loop
      // has been raised.
      using (DbOperationContext dboc = DbManager.Instance.GetOperationContext(true))
      {
        DLO.LoadKeys(keyList, loadModifiers, dboc);
        CapacityChangedEventArgs ccArgs = new CapacityChangedEventArgs();
        ccArgs.CapacityNeeded = keyList.Count + this.Count;
        this.OnListCapacityChanged(ccArgs);

        for (int i = 0; i < keyList.Count; i++)
        {
          ObjectCreatedEventArgs objArgs = new ObjectCreatedEventArgs(keyList[i]);
          objArgs.DesiredIndex = i;
          this.OnKeyObjectCreated(objArgs);
        }
      }
    }

    public override void LoadKeyRange(IList keyList)
    {
      // The incoming list must hold KeyValuePair<KEY_TYPE, Int32> items that pair each key with
      // its target index; any other element type gives null here and, like an empty list, loads
      // nothing.
      System.Collections.Generic.IList<KeyValuePair<KEY_TYPE, Int32>> typedKeyList = keyList as System.Collections.Generic.IList<KeyValuePair<KEY_TYPE, Int32>>;
      if (null != typedKeyList && 0 < typedKeyList.Count)
      {
        List<KEY_TYPE> primaryKeyColumnsCollection = new List<KEY_TYPE>();
        List<EntityDHO> dataList;
        for (int i = 0; i < typedKeyList.Count; i++)
        {
          primaryKeyColumnsCollection.Add(typedKeyList[i].Key);
        }

        dataList = null;
        // The context covers only the range query; entities are built from the returned DHOs after
        // it is disposed.
        using (DbOperationContext dboc = this.DLO.GetDbOperationContext(true))
        {
          dataList = DLO.LoadRange(primaryKeyColumnsCollection, dboc);
        }
        for (int i = 0; i < dataList.Count; i++)
        {
          ENTITY_TYPE newEntityObject = ListItemFactory.Create(dataList[i]);
          // PostLoad runs with the entity's own key before the created event is raised.
          newEntityObject.PostLoad(newEntityObject.KeyAsBaseType);
          ObjectCreatedEventArgs objArgs = new ObjectCreatedEventArgs(newEntityObject);
          // Placement is found by key, not by result order. For pairs [(K7, 20), (K3, 21)], an
          // entity whose Key is K3 has IndexOf 1 and so gets DesiredIndex 21, whatever order
          // LoadRange returns rows in. IndexOf uses the default equality of KEY_TYPE.
          int index = primaryKeyColumnsCollection.IndexOf(newEntityObject.Key);
          objArgs.DesiredIndex = typedKeyList[index].Value;
          this.OnListObjectCreated(objArgs);
        }
      }
    }
  }
}
