using System.Collections.Generic;
using MelmeNex.Old;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Where the advisor's rules get what the user did before: the usage counts saved in the
    /// company for the current user (IpaZenvatoRule.SaveAdvisorUsagesToDB writes them).
    /// </summary>
    public static class RuleSource
    {
        public static void LoadAdvisorUsageSettingsFromDB(RuleEngine ruleEngine)
        {
            if (ruleEngine?.RuleStore == null)
                return;

            var filter = new PropertyFilterGroup();
            filter.Operands.Add(new PropertyFilter(AdviceUserDataProperty.UserGuid, PropertyFilter.ComparisonOperator.EqualTo, CompanyContext.Instance.CurrentUser.Guid));
            var usageData = new AdviceUserDataList();
            usageData.LoadAll(filter);

            var records = new List<UsageRecord>();
            foreach (AdviceUserData usage in usageData)
            {
                records.Add(new UsageRecord(usage.RuleGuid, usage.ExpressionGuid, usage.Value, usage.Count, usage.Timestamp));
            }
            ruleEngine.RuleStore.LoadUsageData(records);
        }
    }
}
