namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Why the other users of a company are asked to log out (passed on with the logout request).
    /// </summary>
    internal enum CompanyLogOutReason
    {
        CompanyOut_Admin = 1
    }
}
