using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>The user's rights fall short of the level an action needs.</summary>
    public class InadequatePermissionException : Exception
    {
        public InadequatePermissionException(AccessLevel requiredLevel)
        {
            RequiredLevel = requiredLevel;
        }

        /// <summary>The access level the action needs.</summary>
        public AccessLevel RequiredLevel { get; private set; }
    }
}
