// The default e-mail text of the forms the program sends, as the native side asks for it through the
// host image's hand-offs (Module1); 071 is its only user.
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.BusinessLogic.EmailPreferences
{
    public static class DefaultEmailMessages
    {
        internal const string CATEGORY = "DefaultEmailMessages";

        /// <summary>
        /// The message that goes with an e-mailed form of the transaction type: the one saved for the
        /// type (environment setting of the type's name), else a line naming the form and the company.
        /// </summary>
        public static string GetDefaultEmailMessage(string transType)
        {
            EnvironmentSetting saved = new EnvironmentSetting(CATEGORY, transType);
            if (saved.StoredSettingExists && !string.IsNullOrEmpty(saved.TextValue))
                return saved.TextValue;
            return "Please find attached your " + transType + " from " + Company.Instance.CompanyName + ".";
        }
    }
}
