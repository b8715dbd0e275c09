using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// A collection object holding key-value properties.
    /// </summary>
    public interface IDriveChildScope
    {
        /// <summary>
        /// The SageDrive.
        /// </summary>
        /// <example>{{sageDriveChannel}}</example>
        string Root { get; }

        /// <summary>
        /// The Drive user's scopes.
        /// </summary>
        /// <example>sg-product.idedit</example>
        IList<string> Scopes { get; }
    }
}
