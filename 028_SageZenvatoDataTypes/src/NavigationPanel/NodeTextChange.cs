namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  /// <summary>
  /// Delegate for handling changes to the text of a node.
  /// </summary>
  /// <param name="args"><see cref="NodeTextChangeArguments"/> object.</param>
  public delegate void NodeTextChangeDelegate(NodeTextChangeArguments args);
}
