using System;
using System.Linq;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// Account part of a provisioning request. When Id is null a new account id is created. When a
    /// passed Id already exists, that account is used instead of a new one.
    /// </summary>
    public interface IAccountInfo
    {
        /// <summary>
        /// If passed then the provided account Id will be used in account provisioning 
        /// otherwise a new Id will be created.
        /// Also if the Account exists already and is passed with Idpassthrough, it will use the Account instead.
        /// </summary>
        Guid? Id { get; }

        /// <summary>
        /// The unique identifier of the entity in the external system.
        /// </summary>
        string ExternalId { get; }

        /// <summary>
        /// The External Source from which this entity was taken. 
        /// This should be a published value.
        /// </summary>
        /// <example>SBAC</example>
        string ExternalSource { get; }
    }
}
