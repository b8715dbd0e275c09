namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  /// <see cref = "Sage.SBD.Framework.DataAccess.DataProperty" />
  /// <see cref = "Sage.Zenvato.DataTypes.Attachment" />
  public enum AttachmentProperty
  {
    /// <summary>
    /// Members number from 0 in order; BundleGuid relates each row to an AttachmentBundleProperty
    /// Guid.
    /// </summary>
    Guid,
    BundleGuid,
    FileName,
    OriginalSize,
    LastModified,
    Revision,
    // Members the callers in 050 use; their values follow the highest above.
    LastUpdateCounter = 6,
    Size = 7,
  }
}
