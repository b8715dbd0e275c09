using System;

namespace Sage.ConnectedBridge.API.Interfaces

{
    /// <summary>
    /// Represents the Auth Codes response.
    /// </summary>
    public class AuthIds
    {
        /// <summary>
        /// Organization Id
        /// <example>8E1FD0D6-76-DE-494B-AA2F-2F429432ABD6</example>
        /// </summary>
        public Guid? OrganisationId { get; set; }

        /// <summary>
        /// Company Id
        /// <example>9E1FD0D6-76-DE-494B-AA2F-2F429432ABD6</example>
        /// </summary>
        public Guid? CompanyId { get; set; }

        /// <summary>
        /// Signing Key of an Auth
        /// <example>SIGNING_KEY_PLACEHOLDER</example>
        /// </summary>
        public string SigningKey { get; set; }
    }
}
