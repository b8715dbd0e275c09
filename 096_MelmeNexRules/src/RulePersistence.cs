/*
 * Lets callers plug in storage for frequency records through two events; each Call method invokes
 * whatever handlers are attached and does nothing when none are.
 */
using System;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
  /// <summary>
  /// Provides hooks for reading and saving rule frequency records.
  /// </summary>
  public class RulePersistence
  {
    // Data access delegates.
    public delegate FrequencyRecord GetFrequencyHandler(Guid ruleGuid, Guid exprGuid, out FrequencyRecord frqRecord);
    public delegate void SaveFrequencyHandler(FrequencyRecord frqRecord);
    public event SaveFrequencyHandler SaveFrequency;
    public event GetFrequencyHandler GetFrequency;
    
    public void CallSaveFrequency(FrequencyRecord frqRecord)
    {
      if (SaveFrequency != null)
        SaveFrequency(frqRecord);
    }

    public FrequencyRecord CallGetFrequency(Guid ruleGuid, Guid exprGuid)
    {
      // Stays null when no handler is attached or the handler leaves the out value unset; the
      // handler's return value is discarded and only the out value is returned.
      FrequencyRecord ret = null;

      if (GetFrequency != null)
        GetFrequency(ruleGuid, exprGuid, out ret);

      return ret;
    }
  }
}
