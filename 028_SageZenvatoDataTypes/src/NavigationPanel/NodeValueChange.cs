namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  /// <summary>
  /// Delegate for handling changes to the value of a node.
  /// </summary>
  /// <param name="args"><see cref="NodeValueChangeArguments"/> object.</param>
  public delegate void NodeValueChangeDelegate(NodeValueChangeArguments args);
}
