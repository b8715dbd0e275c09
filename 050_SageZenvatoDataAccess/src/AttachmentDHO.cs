/*
 * Holds one Attachment row in memory: its identity, owning bundle guid, file name, original size
 * and last-modified time. Every mapped property, plus Revision, belongs to load group 0, and
 * IsPropertyLoaded reports those through the base class's group-loaded state. The Guid is created
 * lazily, so a new object gets its identity the first time Guid or Key is read.
 */
using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

// Sage.Zenvato.DataAccess.AttachmentDHO
//
// Class declaration for the attachment database table
//
namespace Sage.Zenvato.DataAccess
{
   /// <summary>
   /// Data Holding Object for the Attachment class
   /// </summary>
   [Serializable()]
   public class AttachmentDHO : ZenvatoDHO
   {
      #region fields
      /// <summary>
      /// Guid.Empty here means no identity yet; the Guid getter replaces it on first read.
      /// </summary>
      private System.Guid m_guid;
      private System.Guid m_bundleGuid;
      private string m_fileName = System.String.Empty;
      private uint m_originalSize;
      private System.DateTime m_lastModified;
      #endregion

      #region construct / destruct
      public AttachmentDHO()
      {
      }
      #endregion

      #region overrides
      /// <summary>
      /// Reads Guid, so asking for the key of a new DHO fixes its generated identity.
      /// </summary>
      public override KeyInfoBase Key { get { return new KeyInfo<System.Guid>(Guid); } }
      #endregion

      #region methods
      /// <summary>
      /// Guid property is automatically initialized on first access
      /// </summary>
      public System.Guid Guid
      {
         get
         {
            // Setting Guid to Guid.Empty makes the next read generate a fresh value.
            if (m_guid == System.Guid.Empty)
               m_guid = System.Guid.NewGuid();
            return m_guid;
         }
         [DebuggerStepThrough()]
         set { m_guid = value; }
      }

      public System.Guid BundleGuid
      {
         [DebuggerStepThrough()]
         get { return m_bundleGuid; }
         [DebuggerStepThrough()]
         set { m_bundleGuid = value; }
      }
      public string FileName
      {
         [DebuggerStepThrough()]
         get { return m_fileName; }
         [DebuggerStepThrough()]
         set { m_fileName = value; }
      }
      public uint OriginalSize
      {
         [DebuggerStepThrough()]
         get { return m_originalSize; }
         [DebuggerStepThrough()]
         set { m_originalSize = value; }
      }
      public System.DateTime LastModified
      {
         [DebuggerStepThrough()]
         get { return m_lastModified; }
         [DebuggerStepThrough()]
         set { m_lastModified = value; }
      }
      #endregion

      #region methods
      /// <summary>
      /// Returns 0 for the six listed names and -1 for any other name, including null.
      /// </summary>
      public override int GetGroupNumber(string propertyName)
      {
         if (propertyName == "Guid" ||
            propertyName == "BundleGuid" ||
            propertyName == "FileName" ||
            propertyName == "OriginalSize" ||
            propertyName == "LastModified" ||
            propertyName == "Revision")
         {
            return 0;
         }

         return -1;
      }

      public override bool IsPropertyLoaded(string propertyName)
      {
         int groupNumber = GetGroupNumber(propertyName);
         // Names that have a group defer to whether that group has been loaded; names returning -1
         // fall through to the base.
         if (groupNumber >= 0)
         {
            return HasGroupBeenLoaded(groupNumber);
         }

         return base.IsPropertyLoaded(propertyName);
      }

      public override object Clone()
      {
         // Adds nothing to the base copy; the cast throws if the base returns anything other than
         // an AttachmentDHO.
         AttachmentDHO dupDHO = (AttachmentDHO)base.Clone();
         return dupDHO;
      }
      #endregion

   }

} // namespace Sage.Zenvato.DataAccess
