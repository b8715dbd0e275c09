using System;
using System.Collections.Generic;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// The product's activation as the business layer sees it: whether the product is activated
    /// (the native program's check, through the serial number manager), and the licence-activation
    /// events of the workstations, kept as environment settings of one category (name: the
    /// workstation's event, text: its message, date: when, number: 1 once reported to the usage
    /// upload).
    /// </summary>
    public static partial class ActivationModel
    {
        internal const string WORKSTATION_ACTIVATION_CATEGORY = "WorkstationActivation";
        private const int TRANSMITTED = 1;

        public static bool IsProductActivated()
        {
            return SerialNumberManager.Instance.IsProductActivated;
        }

        /// <summary>The activation events not yet reported to the usage upload.</summary>
        public static EnvironmentSetting[] GetWorkstationActivationRecordsForPEP()
        {
            List<EnvironmentSetting> records = new List<EnvironmentSetting>();
            foreach (EnvironmentSetting setting in EnvironmentSetting.GetEnvironmentSettings(WORKSTATION_ACTIVATION_CATEGORY))
            {
                if (setting.NumericValue != TRANSMITTED && setting.DateTimeValue.HasValue)
                {
                    records.Add(setting);
                }
            }
            return records.ToArray();
        }

        /// <summary>Marks the event as reported, when it still holds the message that was sent.</summary>
        public static void SetWorkstationTransmittedToPEP(string valueName, string valueText)
        {
            EnvironmentSetting setting = new EnvironmentSetting(WORKSTATION_ACTIVATION_CATEGORY, valueName);
            if (setting.StoredSettingExists && string.Equals(setting.TextValue, valueText, StringComparison.Ordinal))
            {
                setting.NumericValue = TRANSMITTED;
                setting.Save();
            }
        }
    }
}
