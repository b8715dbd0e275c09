/*
 * Provides a lazily created shared list manager loaded from the "globallistfunctions" embedded
 * resource. It also parses the columnar config lines that name each list and what triggers its
 * recalculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix
{
  /// <summary>
  /// GlobalListManager manages the calculation of the global lists
  /// </summary>
  public class GlobalListManager : ListManager
  {
    private static GlobalListManager m_instance;

    public static GlobalListManager Instance
    {
      get 
      {
        // Creating the instance also runs CalculateLists without an entity, so the first access
        // fills every list that has no TriggerEntity.
        if (m_instance == null)
        {
          m_instance = new GlobalListManager();
          m_instance.CalculateLists(null, true);
        }
        return m_instance;
      }
    }

    public GlobalListManager() : base(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "globallistfunctions"))
    {
    }
  }

  public class List
  {
    public string ListName { get; set; }

    public string TriggerEntity { get; set; }

    public List<string> TriggerProperties { get; set; }

    public override string ToString()
    {
      return ListName;
    }
  }

  public class ListConfigParser : JsParserWithColumnarConfigSectionBase<List>
  {
    protected override void HandleColumnarConfigData(List<string> fields, int lineIndex)
    {
      Action<string> logLine = (text) => LineMessage("ListConfigParser", text, lineIndex);
      var list = new List
      {
        ListName = fields[0]
      };

      logLine(string.Format("Found list definition {0}...", list.ListName));

      // A name-only line leaves both trigger members null, which CalculateLists treats as
      // entity-free. Example: fields "L", "E", "P1,P2" give entity "E" with properties P1 and P2,
      // split on commas without trimming.
      if (fields.Count > 1)
      {
        list.TriggerEntity = fields[1];

        if (fields.Count > 2)
          list.TriggerProperties = fields[2].Split(",".ToCharArray()).ToList();
        else
          list.TriggerProperties = new List<string>();

        logLine("Found list triggers...");
      }

      Result.Configs.Add(list);
    }
  }
}
