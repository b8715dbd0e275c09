/*
 * Exposes a single getter returning a mutable list of role strings; callers can change the list's
 * contents.
 */
using System.Collections.Generic;

namespace Sage.ConnectedBridge.API.Interfaces
{
    public interface IUpdateBusinessUserInfo
    {
        /// <summary>
        /// User's roles.
        /// </summary>
        List<string> Roles { get; }
    }
}
