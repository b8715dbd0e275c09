namespace Sage.Zenvato.DataAccess
{
   using System;
   using System.ComponentModel;
   using System.Diagnostics;

   using Sage.DALRONO.RALNONO.Framework.DataAccess;
   using Sage.DALRONO.RALNONO.Framework.DataTypes;

   /// <summary>
   /// Contains information about a cost code.
   /// </summary>
   [Serializable]
   public class CostCodeDHO : MaintenanceDHO
   {
      private Guid m_guid;
      private bool m_isInactive;
      private int m_recordNumber;
      private string m_costType = String.Empty;
      private string m_description = String.Empty;
      private string m_id = String.Empty;

      /// <summary>
      /// Initializes a new instance of the CostCodeDHO class.
      /// </summary>
      public CostCodeDHO()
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
      /// Gets or sets the CostType, which is a data-access property.
      /// </summary>
      public string CostType
      {
         [DebuggerStepThrough()]
         get
         {
            return m_costType;
         }
         [DebuggerStepThrough()]
         set
         {
            m_costType = value;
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
      public override Guid Guid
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
      public override string ID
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
      /// Gets or sets the IsInactive, which is a data-access property.
      /// </summary>
      public bool IsInactive
      {
         [DebuggerStepThrough()]
         get
         {
            return m_isInactive;
         }
         [DebuggerStepThrough()]
         set
         {
            m_isInactive = value;
         }
      }

      /// <summary>
      /// Gets or sets the RecordNumber, which is a data-access property.
      /// </summary>
      public int RecordNumber
      {
         [DebuggerStepThrough()]
         get
         {
            return m_recordNumber;
         }
         [DebuggerStepThrough()]
         set
         {
            m_recordNumber = value;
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
         // All persisted properties sit in group 0. Any other name returns -1, so IsPropertyLoaded
         // falls back to the base class.
         return propertyName switch
         {
            "CostType" or "Description" or "Guid" or "ID" or "IsInactive" or "RecordNumber" or "Revision" => 0,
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
         // All fields here are value types or strings, which cannot be changed in place, so the
         // base clone needs no further copying. Unlike BudgetDHO, there is no collection to copy.
         CostCodeDHO clone = (CostCodeDHO)base.Clone();

         return clone;
      }

      #endregion

   } // class CostCodeDHO

} // namespace Sage.Zenvato.DataAccess
