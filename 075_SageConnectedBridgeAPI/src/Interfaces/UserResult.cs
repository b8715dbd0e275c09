using System;

namespace Sage.ConnectedBridge.API.Interfaces
{
    /// <summary>
    /// A cloud user found by GetUser / GetAccountOwnerByBackOffice (missing from the first commit; the members they set).
    /// </summary>
    public class UserResult : Result
    {
        public Guid? Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
    }
}
