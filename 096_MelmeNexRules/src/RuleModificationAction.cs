using System;
using System.Xml.Serialization;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
  /// <summary>
  /// Provides the dynamic rules engine the data it needs to uses the static methods
  /// in the rule modification engine to apply the given mod.
  /// </summary>
  [Serializable]
  [XmlRoot(ElementName = "ActionData")]
  public class RuleModificationAction : ActionDataBase
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public RuleModificationAction()
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Holds the data that describes what the rule modification engine will do when
    /// it processes the modification.
    /// </summary>
    public RuleMod RuleMod
    {
      // Read by the rule modification engine to decide what change to apply.
      get; set;
    }

    /// <summary>
    /// The name of the conditional execution flag variable.
    /// </summary>
    public string ConditionalExecutionFlagVariableName
    {
      // Names the rule variable that acts as the conditional execution flag for this action.
      get;
      set;
    }
    #endregion

  }
}
