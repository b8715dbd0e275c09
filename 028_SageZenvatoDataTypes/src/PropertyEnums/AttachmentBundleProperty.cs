/*
 * Indexes seven fields with explicit values 0 to 6, so reordering the members leaves each number
 * unchanged.
 */
namespace Sage.Zenvato.DataTypes.PropertyEnums
{
  /// <see cref="Sage.SBD.Framework.DataAccess.DataProperty" />
  public enum AttachmentBundleProperty
  {
    /// <summary>
    /// Primary Key.
    /// </summary>
    Guid = 0,
    ZipFileName = 1,
    Password = 2,
    ItemType = 3,
    ItemGuid = 4,
    ZipFileSize = 5,
    Revision = 6
  }
}
