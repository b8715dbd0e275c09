namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
    /// <summary>
  /// Enum to enumerate the types of database operation
  /// </summary>
  /// <remarks>
  /// Entity classes have a static field to keep last operation type since
  /// there is one state per instance. Transient class has a static field for
  /// the class to hold last operation type, since there is one state for each class
  /// </remarks>
  public enum LastDbOperationType
  {
    /// <summary>
    /// The numeric values may be stored or compared elsewhere, so existing numbers must not be
    /// changed.
    /// </summary>
    None        =0,
    Delete      =1,
    Insert      =2,
    Update      =3,
    Load        =4,
    LoadDefered1=5,
    LoadDefered2=6,
    Other=7
  }
}
