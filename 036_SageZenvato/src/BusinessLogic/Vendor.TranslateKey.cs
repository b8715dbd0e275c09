using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
  // Vendor's key translation, as Customer holds it (045's screen service names it).
  public partial class Vendor
  {
    /// <summary>
    /// Translates a key of a Vendor to its key of another kind, through the record it names.
    /// </summary>
    public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
    {
      foreach (KeyInfoBase key in new Vendor(fromKey).GetKeys())
      {
        if (key is T)
          return (T)key;
      }
      return null;
    }
  }
}
