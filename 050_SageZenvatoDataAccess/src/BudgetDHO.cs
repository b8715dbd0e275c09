namespace Sage.Zenvato.DataAccess
{
   using System;
   using System.ComponentModel;
   using System.Data.Common;
   using System.Diagnostics;

   using Sage.DALRONO.RALNONO.Framework.Common;
   using Sage.DALRONO.RALNONO.Framework.Common.Collections;
   using Sage.DALRONO.RALNONO.Framework.DataAccess;
   using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
   using Sage.DALRONO.RALNONO.Framework.DataTypes;
   using Sage.Zenvato.DataAccess.Collections;
   using Sage.Zenvato.DataTypes;
   using Sage.Zenvato.DataTypes.PropertyEnums;

   /// <summary>
   /// Contains information about a Budget.
   /// </summary>
   [Serializable]
   public class BudgetDHO : ZenvatoDHO
   {
      private Guid m_guid;
      private EntityDHOList m_details;
      private string m_description = String.Empty;
      private string m_id = String.Empty;
      private string m_note = String.Empty;

      /// <summary>
      /// Initializes a new instance of the BudgetDHO class.
      /// </summary>
      public BudgetDHO()
      {
      }

      /// <summary>
      /// Gets the primary key for this data object.
      /// </summary>
      public override KeyInfoBase Key
      {
         get
         {
            return new KeyInfo<Guid>(Guid);
         }
      }

      /// <summary>
      /// Gets or sets the Description, which is a data-access property.
      /// </summary>
      public string Description
      {
         [DebuggerStepThrough()]
         get
         {
            return m_description;
         }
         [DebuggerStepThrough()]
         set
         {
            m_description = value;
         }
      }

      /// <summary>
      /// Gets or sets the Guid, which is a data-access property.
      /// </summary>
      public Guid Guid
      {
         get
         {
            // An empty Guid is never returned: the first read of an unset key assigns a new random
            // one and keeps it, so Key and every later read agree. A value loaded from the
            // database replaces it through the setter.
            if (m_guid == Guid.Empty)
            {
               m_guid = Guid.NewGuid();
            }

            return m_guid;
         }
         [DebuggerStepThrough()]
         set
         {
            m_guid = value;
         }
      }

      /// <summary>
      /// Gets or sets the ID, which is a data-access property.
      /// </summary>
      public string ID
      {
         [DebuggerStepThrough()]
         get
         {
            return m_id;
         }
         [DebuggerStepThrough()]
         set
         {
            m_id = value;
         }
      }

      /// <summary>
      /// Gets or sets the Note, which is a data-access property.
      /// </summary>
      public string Note
      {
         [DebuggerStepThrough()]
         get
         {
            return m_note;
         }
         [DebuggerStepThrough()]
         set
         {
            m_note = value;
         }
      }

      /// <summary>
      /// Determines if the Details property has been loaded.
      /// </summary>
      /// <remarks>
      /// This method tests initialization, not the contents of the collection.
      /// </remarks>
      public bool HasDetailsBeenLoaded
      {
         get
         {
            return m_details != null;
         }
      }

      /// <summary>
      /// Gets the indicated collection, which is a data-access property.
      /// </summary>
      public EntityDHOList Details
      {
         get
         {
            if (m_details == null)
            {
               // The collection is created on first access, so reading Details is what marks it
               // loaded for HasDetailsBeenLoaded. The data source is bound to this instance as its
               // parent.
               m_details = new EntityDHOList(new BudgetDetailDHODataSource(this));
            }

            return m_details;
         }
      }

      /// <summary>
      /// Gets group number for the property.
      /// </summary>
      /// <param name="propertyName">Name of the property to be checked.</param>
      /// <returns>Group number containing given property.</returns>
      /// <remarks>
      /// This method is only as good as the information that it is given.  The data
      /// type's implementer is responsible for defining accurate information about
      /// properties, group numbers, loading dependencies, etc.  Default is that no
      /// properties are grouped.
      /// </remarks>
      public override int GetGroupNumber(string propertyName)
      {
         // Every persisted property, Details included, sits in group 0, so loading group 0 counts
         // as loading all of them. Any other name returns -1, which sends IsPropertyLoaded to the
         // base check.
         return propertyName switch
         {
            "Description" or "Guid" or "ID" or "Note" or "Revision" or "Details" => 0,
            _ => -1,
         };
      }

      /// <summary>
      /// Determines if a property's value has been loaded.
      /// </summary>
      /// <param name="propertyName">Name of the property to be checked.</param>
      /// <returns>True if the property value has been loaded, false otherwise.</returns>
      /// <remarks>
      /// This implementation will check group information when available.  The data
      /// type's implementer is responsible for defining accurate information about
      /// properties, group numbers, loading dependencies, etc.
      /// </remarks>
      public override bool IsPropertyLoaded(string propertyName)
      {
         int groupNumber = GetGroupNumber(propertyName);

         // A negative group means the property is not grouped here, so the base class decides
         // whether it is loaded.
         if (groupNumber >= 0)
         {
            return HasGroupBeenLoaded(groupNumber);
         }
         else
         {
            return base.IsPropertyLoaded(propertyName);
         }
      }

      #region ICloneable Members

      public override Object Clone()
      {
         BudgetDHO clone = (BudgetDHO)base.Clone();

         // Details is copied only if it was loaded on this instance, so cloning does not trigger a
         // load. If it was never loaded, the clone creates its own list lazily when first read.
         if (m_details != null)
         {
            // The new data source is given the clone, not this instance, so the copied list
            // reports the clone as its parent.
            BudgetDetailDHODataSource budgetDetailClone = new BudgetDetailDHODataSource(clone, false);
            clone.m_details = new EntityDHOList(budgetDetailClone);
            clone.m_details.CopyFrom(m_details);
         }

         return clone;
      }

      #endregion

   } // class BudgetDHO

} // namespace Sage.Zenvato.DataAccess
