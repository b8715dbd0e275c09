/*
 * Holds a job, phase and cost code number as one mutable value that is compared by all three
 * numbers. MemberwiseClone is enough to copy it, because every field is a uint.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
   public class JobPhaseCostCodeData : ICloneable
   {
      #region Public Construction

      public JobPhaseCostCodeData()
      {
      }

      public JobPhaseCostCodeData(uint job, uint phase, uint costcode)
      {
         m_jobNumber = job;
         m_phaseNumber = phase;
         m_costCodeNumber = costcode;
      }

      #endregion Public Construction

      #region Public Properties

      public uint JobNumber
      {
         get
         {
            return m_jobNumber;
         }
         set
         {
            m_jobNumber = value;
         }
      }

      public uint PhaseNumber
      {
         get
         {
            return m_phaseNumber;
         }
         set
         {
            m_phaseNumber = value;
         }
      }

      public uint CostCodeNumber
      {
         get
         {
            return m_costCodeNumber;
         }
         set
         {
            m_costCodeNumber = value;
         }
      }

      #endregion Public Properties

      #region Public Methods

      public object Clone()
      {
         return MemberwiseClone();
      }

      public override bool Equals(object obj)
      {
         // Shortcut for the same instance. With no == overload here, this compares references.
         if (this == obj)
            return true;

         // as gives null for a null argument and for any other type, so the next check handles
         // both.
         JobPhaseCostCodeData other = obj as JobPhaseCostCodeData;

         if (other == null)
            return false;

         return m_jobNumber == other.m_jobNumber
                && m_phaseNumber == other.m_phaseNumber
                && m_costCodeNumber == other.m_costCodeNumber;
      }

      public override int GetHashCode()
      {
         // Sums the three numbers, so 1, 2, 3 and 3, 2, 1 both hash to 6. Equal objects still hash
         // alike. In an unchecked context a sum above int.MaxValue casts to a negative int.
         // Changing a property of an object held as a hash key changes its hash.
         return (int)(m_jobNumber + m_phaseNumber + m_costCodeNumber);
      }

      #endregion Public Methods

      #region Private Data

      private uint m_jobNumber;
      private uint m_phaseNumber;
      private uint m_costCodeNumber;

      #endregion Private Data
   }
}
