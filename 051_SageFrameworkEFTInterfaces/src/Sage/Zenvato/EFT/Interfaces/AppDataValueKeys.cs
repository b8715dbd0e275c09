/*
 * Keys for application values kept with a transaction: the chosen AVSErrorActionCodes action and
 * two company strings, each tagged with its value's type.
 */
using System;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Zenvato.EFT.Interfaces
{
    public class AppDataValueKeys
    {
        [KeyName]
        [DataType(typeof(AVSErrorActionCodes))]
        public const string AVSErrorActionCode = @"AVSErrorActionCode";

        // the Zenvato Company Manager company manager database path
        [KeyName]
        [DataType(typeof(String))]
        public const string CompanyDataPath = @"CompanyDataPath";

        [KeyName]
        [DataType(typeof(string))]
        public const string CompanyGuid = @"CompanyGuid";
    }
}
