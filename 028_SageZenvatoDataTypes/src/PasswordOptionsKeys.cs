/*
 * Preference key names for password expiration, previous-password checks and idle lockout, held as
 * string constants.
 */
namespace Sage.Zenvato.DataTypes
{
    public class PasswordOptionsKeys
    {
        public const string EXPIRATION_INTERVAL_PREFERENCE_KEY = "PasswordExpirationInterval";
        public const string EXPIRATION_TYPE_PREFERENCE_KEY = "PasswordExpirationType";
        public const string CHECK_LAST_PASSWORDS_KEY = "CheckPreviousPaswords";
        public const string USER_IDLE_LOCKOUT_TIME_KEY = "UserIdleLockoutTime";
    }
}
