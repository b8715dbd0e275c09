/*
 * Handler signature taking a sender and a W2BoxUpdatedPayrollFieldUsedArguments.
 */
namespace Sage.Zenvato.DataTypes
{
    public delegate void W2BoxUpdatedPayrollFieldUsedHandler(object sender, W2BoxUpdatedPayrollFieldUsedArguments args);
}
