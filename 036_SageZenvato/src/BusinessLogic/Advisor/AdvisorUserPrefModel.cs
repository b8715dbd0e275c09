namespace Sage.Zenvato.BusinessLogic.Advisor
{
    /// <summary>
    /// The current user's changes to the advisor's rules (tips hidden or shown again), kept
    /// serialized in the user's preferences of the company.
    /// </summary>
    public static class AdvisorUserPrefModel
    {
        private const string CATEGORY = "Advisor";
        private const string RULE_MODIFICATIONS = "RuleModifications";

        public static string GetRuleModifications()
        {
            var preference = new StringUserPreference(CATEGORY, CompanyContext.Instance.CurrentUser.Name, RULE_MODIFICATIONS);
            return preference.StoredPreferenceExists ? preference.UserPreferenceValue : string.Empty;
        }

        public static void SaveRuleModifications(string serializedRuleMods)
        {
            var preference = new StringUserPreference(CATEGORY, CompanyContext.Instance.CurrentUser.Name, RULE_MODIFICATIONS);
            preference.UserPreferenceValue = serializedRuleMods;
            preference.Save();
        }
    }
}
