/*
 * Lists three configuration targets: production, staging and development.
 */
using Sage.Zenvato.Common.Configuration;

namespace Sage.Zenvato.BusinessLogic.SageId
{
    public enum SageIdConfiguration
    {
        Production,
        Staging,
        Development
    }
}
