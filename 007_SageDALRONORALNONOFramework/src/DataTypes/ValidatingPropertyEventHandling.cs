/*
 * Event handler delegate that receives the sender and ValidatingPropertyEventArgs.
 */
#pragma warning disable 1591

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
  public   delegate   void              ValidatingPropertyEventHandler(object sender, ValidatingPropertyEventArgs e);
}
