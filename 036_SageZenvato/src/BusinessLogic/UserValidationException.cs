using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A user record that breaks a rule (name, e-mail, password, roles); Error tells which.
    /// </summary>
    public class UserValidationException : Exception
    {
        public enum ErrorType
        {
            Blank,
            TooLong,
            IllegalCharacters,
            Duplicate,
            NoRole,
            Cleared,
            NonPCIPassword,
            RecentUsedPwd,
            CannotDeleteEmail,
            DuplicateUser,
            NameContainedSpaces,
            NoUser,
            OnlyActiveAdmin,
            PasswordContainedInvalidCharacters,
            PasswordSameAsUsername,
        }

        public UserValidationException(ErrorType error)
            : base("The user is not valid: " + error)
        {
            Error = error;
        }

        public ErrorType Error { get; private set; }
    }

    /// <summary>The user name breaks a rule.</summary>
    public class UserNameValidationException : UserValidationException
    {
        public UserNameValidationException(ErrorType error) : base(error) { }
    }

    /// <summary>The e-mail address breaks a rule.</summary>
    public class UserEmailValidationException : UserValidationException
    {
        public UserEmailValidationException(ErrorType error) : base(error) { }
    }

    /// <summary>The password breaks a rule.</summary>
    public class UserPasswordValidationException : UserValidationException
    {
        public UserPasswordValidationException(ErrorType error) : base(error) { }
    }
}
