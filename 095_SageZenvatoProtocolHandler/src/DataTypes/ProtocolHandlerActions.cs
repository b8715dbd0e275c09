/*
 * Actions a parsed argument can request, dispatched by Main.
 */
namespace Sage.Zenvato.ProtocolHandler.DataTypes
{
    internal enum ProtocolHandlerActions
    {
        Register,
        Unregister,
        OpenCompany
    }
}
