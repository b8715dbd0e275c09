/*
 * Event handler delegate that receives the sender and ValidatingEventArgs.
 */
#pragma warning disable 1591

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
  public   delegate   void ValidatingEventHandler             (object sender, ValidatingEventArgs e);
}
