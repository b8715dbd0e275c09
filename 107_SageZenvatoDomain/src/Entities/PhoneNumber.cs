using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;

namespace Sage.Zenvato.Domain.Entities
{
    #region PhoneNumber Class

    /// <summary>
    /// PhoneNumber definition as a Value Object.
    /// Represents all the possible numbers that a user
    /// can enter.
    /// </summary>
    public class PhoneNumber
    {
        #region internal methods

        /// <summary>
        /// Constructor for PhoneNumber Value Object.
        /// Internal because we don't want anyone to create a PhoneNumber Value Object
        /// other than PhoneNumberList.
        /// </summary>
        /// <param name="phoneType">Encompasses all possible Phone Types for a PhoneNumber</param>
        /// <param name="phoneNumber">Phone Number</param>
        internal PhoneNumber(PhoneNumberType phoneType, string phoneNumber)
        {
            // No check is made here, so any PhoneNumberType value is stored as given, including
            // one with no defined name.
            Type = phoneType;

            // The number is stored exactly as passed, null and empty included. Any removal of
            // hyphens has to happen before this constructor is called.
            Number = phoneNumber;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The number without any hyphens
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Gets the type of phone number this is (business, mobile, fax, etc)
        /// </summary>
        public PhoneNumberType Type { get; set; }
        #endregion
    }
    #endregion PhoneNumber Class
}
