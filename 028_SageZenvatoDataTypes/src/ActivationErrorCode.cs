/*
 * Lists the result codes of a product activation or user registration attempt. Each member has an
 * explicit number from 0 to 24, so reordering the members does not change any value.
 */
namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Result codes of a product activation or user registration attempt.
	/// </summary>
	public enum ActivationErrorCode
	{
		/// <summary>
		/// Zero is NoError, so an unset field of this type reads as no error.
		/// </summary>
		NoError = 0,
		InvalidUsername = 1,
		UsernameExists = 2,
		UserLimitReached = 3,
		AlreadyLoggedIn = 4,
		InvalidSerialNumber = 5,
		EmptySerialNumber = 6,
		DatabaseError = 7,
		InvalidCustomerID = 8,
		EmptyCustomerID = 9,
		InvalidRegistrationNumber = 10,
		EmptyRegistrationNumber = 11,
		RegKeyError = 12,
		MaxLicensesCountReached = 13,
		AbortRegistration = 14,
		SerialNumberNotFound = 15,
		EnvironmentFull = 16,
		RegistryError = 17,
		UnknownError = 18,
		SerialNumberLocked = 19,
		TrialSerialNumber = 20,
		EducationSerialNumber = 21,
		SameFlavor = 22,
		TerminalServices = 23,
		QuantumSecondVersion = 24
	}
}
