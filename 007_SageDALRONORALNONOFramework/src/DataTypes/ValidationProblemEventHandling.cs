/*
 * Event handler delegate that receives the sender and ValidationProblemEventArgs.
 */
#pragma warning disable 1591

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
  public   delegate   void              ValidationProblemEventHandler(object sender, ValidationProblemEventArgs e);
}
