/*
 * Entry point that parses the argument and dispatches to registration or company-opening. Parse
 * errors are not caught and escape Main.
 */
using Sage.Zenvato.ProtocolHandler.DataTypes;
using System;

namespace Sage.Zenvato.ProtocolHandler
{
    internal class Program
    {
        static void Main(string[] args)
        {
            var parsedArg = ArgParser.ParseArg(args);
            switch (parsedArg.Action)
            {
                case ProtocolHandlerActions.Register:
                    Helpers.RegistrationHelper.RegisterProtocolHandler();
                    break;
                case ProtocolHandlerActions.Unregister:
                    Helpers.RegistrationHelper.UnregisterProtocolHandler();
                    break;
                case ProtocolHandlerActions.OpenCompany:
                    // Only the parsed action ID is passed along; query parameters are not
                    // forwarded.
                    Helpers.OpenCompanyHelper.OpenCompanyInZenvato(parsedArg.ActionId);
                    break;
            }
        }
    }
}
