using System.Linq;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// User details sent with account and user provisioning. Email doubles as the display name.
    /// ExternalId and ExternalSource together identify the user in the external system.
    /// </summary>
    public interface IUserInfo
    {
        /// <summary>
        /// User's email/display name.
        /// </summary>
        string Email { get; }

        /// <summary>
        /// User's first name.
        /// </summary>
        string FirstName { get; }

        /// <summary>
        /// User's last name.
        /// </summary>
        string LastName { get; }

        /// <summary>
        /// User's initials.
        /// </summary>
        string Initials { get; }

        /// <summary>
        /// User's locale.
        /// </summary>
        string Locale { get; }

        /// <summary>
        /// The unique identifier of the entity in the external system.
        /// </summary>
        string ExternalId { get; }

        /// <summary>
        /// The External Source from which this entity was taken. 
        /// This should be a published value.
        /// </summary>
        string ExternalSource { get; }
    }
}
