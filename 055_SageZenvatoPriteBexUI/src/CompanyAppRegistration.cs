using Sage.Zenvato.Common;

namespace Sage.Zenvato.PriteBex.UI
{
    /// <summary>
    /// The cloud service a company registers its applications under, as CloudConnect.IsCloudOnboardedAndOnline
    /// takes it (a CloudServiceType number): the HR link's employee entities belong to the PriteBex service.
    /// </summary>
    public static class CompanyAppRegistration
    {
        public const int ArEntities = (int)CloudServiceType.PriteBex;
    }
}
