/*
 * Immutable result of ArgParser. For the register and unregister switches, Version is empty,
 * ActionId is Guid.Empty and AdditionalParameters is null.
 */
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.ProtocolHandler.DataTypes
{
    internal class ProtocolHandlerArg
    {
        public string Version { get; }
        public ProtocolHandlerActions Action { get; }
        public Guid ActionId { get; }

        public IDictionary<string, string> AdditionalParameters { get; }

        public ProtocolHandlerArg(string version, ProtocolHandlerActions action, Guid actionId, IDictionary<string, string> additionalParameters)
        {
            Version = version;
            Action = action;
            ActionId = actionId;
            AdditionalParameters = additionalParameters;
        }
    }
}
