/*
 * Declares a void callback that receives one NodeClickedArguments object per call.
 */
namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  public delegate void NodeClickedDelegate(NodeClickedArguments args);
}
