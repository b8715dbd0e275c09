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
            Blank = 1,
            TooLong,
            IllegalCharacters,
            Duplicate,
            NoRole,
            Cleared,
            NonPCIPassword,
            RecentUsedPwd,
            CannotDeleteEmail,
            OnlyActiveAdmin,
            PasswordContainedInvalidCharacters,
            PasswordSameAsUsername,
            // the windows' names for the errors the user's checks raise (their messages: duplicate name 29706,
            // no name 6586/29707, invalid name 17787/17788)
            DuplicateUser = Duplicate,
            NameContainedSpaces = IllegalCharacters,
            NoUser = Blank,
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
