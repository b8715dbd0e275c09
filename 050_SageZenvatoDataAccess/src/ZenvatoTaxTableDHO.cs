/*
 * Holds one tax table record for a maintenance data layer. It stores ID, name, filing status,
 * government type, formula and its classification, tax type, a report flag, residence data, and
 * three decimal arrays named GrossMoreThan, PlusPercent and Withhold. The key is the Guid, which
 * is created on first read; the arrays and the residence are likewise created on demand by their
 * getters. Every property declared here except Key falls in load group 0, so IsPropertyLoaded asks
 * whether that group has loaded. Clone relies on base.Clone and then gives the copy its own arrays
 * and residence.
 */
using Sage.Zenvato.DataTypes;
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
   /// <summary>
   /// The Zenvato tax table class object.
   /// </summary>
   [Serializable]
   public class ZenvatoTaxTableDHO : MaintenanceDHO
   {
      /// <summary>
      /// The three arrays and the residence stay null until first read or set. Their getters then
      /// create them, and Clone copies only the ones that exist.
      /// </summary>
      private decimal[] m_grossMoreThan;
      private decimal[] m_plusPercent;
      private decimal[] m_withhold;
      private short m_filingStatus;
      private short m_governmentType;
      private string m_formula = string.Empty;
      private string m_id = string.Empty;
      private string m_name = string.Empty;
      private Guid m_guid;
      private ResidenceCodeData m_residence;
      private bool m_taxReport;
      private FormulaClassification m_formulaClassification;
      private TaxType m_taxType;
      
      /// <summary>
      /// Default constructor.
      /// </summary>
      public ZenvatoTaxTableDHO()
      {
      }

      /// <summary>
      /// Key property.
      /// </summary>
      public override KeyInfoBase Key
      {
         get
         {
            // Reads the Guid property, so asking for the key of a fresh object assigns it a random
            // Guid.
            return new KeyInfo<Guid>(Guid);
         }
      }

      /// <summary>
      /// FilingStatus property.
      /// </summary>
      public Int16 FilingStatus
      {
         [DebuggerStepThrough]
         get
         {
            return m_filingStatus;
         }
         [DebuggerStepThrough]
         set
         {
            m_filingStatus = value;
         }
      }

      /// <summary>
      /// Formula property.
      /// </summary>
      public string Formula
      {
         [DebuggerStepThrough]
         get
         {
            return m_formula;
         }
         [DebuggerStepThrough]
         set
         {
            m_formula = value;
         }
      }

      /// <summary>
      /// GovernmentType property.
      /// </summary>
      public Int16 GovernmentType
      {
         [DebuggerStepThrough]
         get
         {
            return m_governmentType;
         }
         [DebuggerStepThrough]
         set
         {
            m_governmentType = value;
         }
      }

      /// <summary>
      /// Gross pay more than property.
      /// </summary>
      public decimal[] GrossMoreThan
      {
         get
         {
            // A fresh array has 15 entries, all 0m. The setter accepts any length or null, and
            // after null the next read creates a new 15-entry array.
            if (m_grossMoreThan == null) m_grossMoreThan = new decimal[15];
            return m_grossMoreThan;
         }
         [DebuggerStepThrough]
         set
         {
            m_grossMoreThan = value;
         }
      }

      /// <summary>
      /// ID property.
      /// </summary>
      public override string ID
      {
         [DebuggerStepThrough]
         get
         {
            return m_id;
         }
         [DebuggerStepThrough]
         set
         {
            m_id = value;
         }
      }

      /// <summary>
      /// Name property.
      /// </summary>
      public string Name
      {
         [DebuggerStepThrough]
         get
         {
            return m_name;
         }
         [DebuggerStepThrough]
         set
         {
            m_name = value;
         }
      }

      /// <summary>
      /// Plus percent property.
      /// </summary>
      public decimal[] PlusPercent
      {
         get
         {
            // Created lazily like GrossMoreThan, with 15 zeroed entries.
            if (m_plusPercent == null) m_plusPercent = new decimal[15];
            return m_plusPercent;
         }
         [DebuggerStepThrough]
         set
         {
            m_plusPercent = value;
         }
      }

      /// <summary>
      /// TaxReport property.
      /// </summary>
      public bool TaxReport
      {
         [DebuggerStepThrough]
         get
         {
            return m_taxReport;
         }
         [DebuggerStepThrough]
         set
         {
            m_taxReport = value;
         }
      }

      /// <summary>
      /// Tax type property.
      /// </summary>
      public TaxType TaxType
      {
         [DebuggerStepThrough]
         get
         {
            return m_taxType;
         }
         [DebuggerStepThrough]
         set
         {
            m_taxType = value;
         }
      }

      /// <summary>
      /// Withhold property.
      /// </summary>
      public decimal[] Withhold
      {
         get
         {
            // Same lazy 15-entry array as GrossMoreThan and PlusPercent.
            if (m_withhold == null)
            {
               m_withhold = new decimal[15];
            }

            return m_withhold;
         }

         [DebuggerStepThrough]
         set
         {
            m_withhold = value;
         }
      }

      /// <summary>
      /// FormulaClassification property.
      /// </summary>
      public FormulaClassification FormulaClassification
      {
         [DebuggerStepThrough]
         get
         {
            return m_formulaClassification;
         }
         [DebuggerStepThrough]
         set
         {
            m_formulaClassification = value;
         }
      }

      /// <summary>
      /// Guid property.
      /// </summary>
      public override Guid Guid
      {
         get
         {
            // A fresh object has no Guid until this is read. Reading creates a random one and
            // keeps it, so the value stays stable unless set. Setting Guid.Empty makes the next
            // read generate a new one.
            if (m_guid == Guid.Empty)
            {
               m_guid = Guid.NewGuid();
            }
            return m_guid;
         }
         [DebuggerStepThrough]
         set
         {
            m_guid = value;
         }
      }

      /// <summary>
      /// Residence <see cref="Sage.Zenvato.DataAccess.ResidenceCodeData">ResidenceCodeData</see> information.
      /// </summary>
      public ResidenceCodeData Residence
      {
         get
         {
            // Created on first read, so callers can fill in residence details without a null
            // check.
            if (m_residence == null)
            {
               m_residence = new ResidenceCodeData();
            }
            return m_residence;
         }
         [DebuggerStepThrough]
         set
         {
            m_residence = value;
         }
      }

      /// <summary>
      /// Get the DHO group number from the name of its property.
      /// </summary>
      /// <param name="propertyName"></param>
      public override int GetGroupNumber(string propertyName)
      {
         // All fourteen names listed map to group 0, including Revision, which this class does not
         // declare; Key and any unlisted name return -1. Matching is exact and case-sensitive, so
         // a renamed property must be renamed here too.
         switch (propertyName)
         {
            case "Revision":
            case "Guid":
            case "FilingStatus":
            case "Residence":
            case "ID":
            case "Name":
            case "FormulaClassification":
            case "GovernmentType":
            case "Formula":
            case "GrossMoreThan":
            case "Withhold":
            case "PlusPercent":
            case "TaxReport":
            case "TaxType":
               return 0;
            default:
               return -1;
         }
      }

      /// <summary>
      /// Check if the properties in the DHO group have been loaded.
      /// </summary>
      /// <param name="propertyName"></param>
      /// <returns></returns>
      public override bool IsPropertyLoaded(string propertyName)
      {
         // A known name is answered by whether group 0 has loaded, and any other name falls back
         // to the base class.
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
 
      #region Cloning
 
      public override object Clone()
      {
         // The cast throws if base.Clone returns another type.
         ZenvatoTaxTableDHO cpy = (ZenvatoTaxTableDHO)base.Clone();

         // Reads fields rather than properties, so cloning does not create arrays on the original.
         // Each existing array is replaced by its own copy, so writing an element through one
         // object leaves the other unchanged.
         if (m_grossMoreThan != null) cpy.m_grossMoreThan = (decimal[])m_grossMoreThan.Clone();
         if (m_plusPercent != null) cpy.m_plusPercent = (decimal[])m_plusPercent.Clone();
         // Gives the copy the result of ResidenceCodeData's own Clone in place of the reference it
         // would otherwise share.
         if (m_residence != null) cpy.m_residence = (ResidenceCodeData)m_residence.Clone();
         if (m_withhold != null) cpy.m_withhold = (decimal[])m_withhold.Clone();

         return cpy;
      }

      #endregion Cloning
   }
}
