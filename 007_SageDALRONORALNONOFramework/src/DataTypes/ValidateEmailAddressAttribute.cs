using System;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Indicates the primitive type or property is an email address.
    /// Definition currently allows one email address, however modifications
    /// (in the attribute field entries) can allow for additional addreses
    /// listed in an email.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public sealed class ValidateEmailAddressAttribute : ValidateStringLengthAttribute
    {
        private bool m_allowMultipleAddresses;
        /// <summary>
        /// Only used when AllowMultipleAddresses is true. It defaults to the char '\0'.
        /// </summary>
        private char m_separator;

        /// <summary>
        /// Inherits the length limits, and ValidateEMailFormat checks those before the format.
        /// </summary>
        public ValidateEmailAddressAttribute () : 
            base ("ValidateEMailFormat", typeof (ValidationHelpers))
        {
        }

        public bool AllowMultipleAddresses
        {
            get { return m_allowMultipleAddresses; }
            set { m_allowMultipleAddresses = value; }
        }

        public char Separator
        { 
            get { return m_separator; }
            set { m_separator = value; }
        }

    }
}
