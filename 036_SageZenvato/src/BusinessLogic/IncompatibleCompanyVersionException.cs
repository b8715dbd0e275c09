using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's data belongs to another version of the program and must be converted first.
    /// </summary>
    public class IncompatibleCompanyVersionException : Exception
    {
        public IncompatibleCompanyVersionException(string message) : base(message)
        {
        }
    }
}
