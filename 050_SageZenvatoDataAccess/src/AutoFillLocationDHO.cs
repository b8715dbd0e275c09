/*
 * Holds one AutoFillLocation row in memory: a record type number and a location text that together
 * form its key, both in load group 0.
 */
using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

// Sage.Zenvato.DataAccess.AutoFillLocationDHO
//
// Class declaration for the auto fill location database table
//
namespace Sage.Zenvato.DataAccess
{
   /// <summary>
   /// Data Holding Object for the Auto Fill Location class
   /// </summary>
   [Serializable()]
   public class AutoFillLocationDHO : ZenvatoDHO
   {
      #region fields
      private uint m_recType;
      /// <summary>
      /// Starts empty rather than null, so Key and the DLO's length check see a string on a new
      /// object.
      /// </summary>
      private string m_locationText = System.String.Empty;
      #endregion

      #region construct / destruct
      public AutoFillLocationDHO()
      {
      }
      #endregion

      #region overrides
      /// <summary>
      /// Built from the current property values, so changing either property changes the key used
      /// to find the row.
      /// </summary>
      public override KeyInfoBase Key { get { return new KeyInfo<uint, string>(RecType, LocationText); } }
      #endregion

      #region methods
      public uint RecType
      {
         [DebuggerStepThrough()]
         get { return m_recType; }
         [DebuggerStepThrough()]
         set { m_recType = value; }
      }
      public string LocationText
      {
         [DebuggerStepThrough()]
         get { return m_locationText; }
         [DebuggerStepThrough()]
         set { m_locationText = value; }
      }
      #endregion

      #region methods
      /// <summary>
      /// Only the two key properties have a group. Every other name gets -1, and IsPropertyLoaded
      /// hands such names to the base.
      /// </summary>
      public override int GetGroupNumber(string propertyName)
      {
         if (propertyName == "RecType" || propertyName == "LocationText")
         {
            return 0;
         }
         return -1;
      }

      public override bool IsPropertyLoaded(string propertyName)
      {
         int groupNumber = GetGroupNumber(propertyName);
         if (groupNumber >= 0)
         {
            return HasGroupBeenLoaded(groupNumber);
         }
         return base.IsPropertyLoaded(propertyName);
      }

      public override object Clone()
      {
         AutoFillLocationDHO dupDHO = (AutoFillLocationDHO)base.Clone();
         return dupDHO;
      }
      #endregion

   }

} // namespace Sage.Zenvato.DataAccess
