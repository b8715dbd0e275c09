/*
 * A plain struct carrying a single string, lpUniversalName.
 */
using System;

namespace Sage.Zenvato.Common
{
    public struct UNIVERSAL_NAME_INFO
    {
        public String lpUniversalName;
    }
}
