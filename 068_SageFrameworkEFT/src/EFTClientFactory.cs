using System;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT
{
  public class EFTClientFactory
  {
    #region Factory method

    /// <summary>
    /// Create a EFT client.
    /// </summary>
    /// <param name="client">The name of the client.</param>
    /// <returns>The EFT client reference.</returns>
    public static IEFTClientRequestResponse Create(string client)
    {
      // Looks up "<client>.Assembly" and "<client>.Type" in the component configuration, so a
      // client named "EFT" reads "EFT.Assembly" and "EFT.Type".
      ComponentConfiguration config = new ComponentConfiguration();
      string assemblyName = config.GetValue(client + ".Assembly");
      string className = config.GetValue(client + ".Type");
      // Only the assembly entry is checked; when it is absent the factory returns null rather than
      // throwing, so callers must handle a null client.
      if (assemblyName != null)
      {
        return (IEFTClientRequestResponse)InterfaceFactory.CreateInterface(assemblyName, className, "IEFTRequestResponse");
      }
      else
      {
        return null;
      }
    }
    
    #endregion

    #region Properties

    /// <summary>
    /// The configuration file location.
    /// </summary>
    public static string ConfigurationLocation
    {
      get
      {
        return ComponentConfiguration.ConfigurationLocation;
      }
      // Static setting shared by every configuration instance created afterwards, including those
      // made inside Create.
      set
      {
        ComponentConfiguration.ConfigurationLocation = value;
      }
    }
    
    #endregion
  }
}
