/*
 * Creates an Entity from the type found for the name, MonikerFormName and RunAsYear, by calling
 * that type's public static parameterless Create. Both properties need to be set first.
 */
using System.Reflection;

namespace VelriNix
{
  public static class EntityCreator
  {
    public static string MonikerFormName { get; set; }
    public static int RunAsYear { get; set; }

    public static Entity CreateEntity(string entityName) {
      var type = TypeSupport.FindSpecializedType(entityName, MonikerFormName, RunAsYear);
      var createMethod = type.GetMethod("Create", BindingFlags.Static | BindingFlags.Public);
      return (Entity) createMethod.Invoke(null, null);
    }
  }
}
