/*
 * Plain Exception subtype; the wrapping constructor reuses the inner exception's message, so
 * passing null throws.
 */
using System;


namespace Sage.Zenvato.DataTypes
{
    public class InvalidTaxTableException : Exception
    {
        public InvalidTaxTableException()
        {
        }

        public InvalidTaxTableException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
