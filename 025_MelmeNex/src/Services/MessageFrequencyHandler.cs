using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{
    /// <summary>
    /// The user's show frequency per message category (the bubble's MessageType): a blocked
    /// category is not shown by rules, and one set below 100 percent is shown on that share of the
    /// occasions. The default frequency of a category comes from the "FrequencySettings" settings
    /// (100 when not set). Stored in the MessageFrequency table of the advisor database.
    /// </summary>
    public class MessageFrequencyHandler : AdvisorComponentBase
    {
        private readonly Random m_random = new Random();
        private ISQLDataAccess m_dbAdapter;

        internal MessageFrequencyHandler(IMessageNotifier notifier)
        {
            if (notifier != null)
                notifier.AdvisorMessageCanShow += OnAdvisorMessageCanShow;
        }

        protected override void PerformIntitialize()
        {
            try
            {
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceDebug("MessageFrequencyHandler unable to set data adapter because of the following exception: " + e.Message);
            }
            CompleteInitialize();
        }

        public void ChangeMessageFrequency(string category, double messageFrequency, bool isBlocked)
        {
            var parameters = ContextParameters(category);
            parameters.Add(new Parameter { Name = "@FrequencyPercentage", Value = messageFrequency });
            parameters.Add(new Parameter { Name = "@IsBlocked", Value = isBlocked });
            parameters.Add(new Parameter { Name = "@Timestamp", Value = DateTime.Now });
            m_dbAdapter.Execute("INSERT OR REPLACE INTO MessageFrequency (ContextID, UserID, Category, FrequencyPercentage, IsBlocked, Timestamp) " +
                "VALUES (@ContextID, @UserID, @Category, @FrequencyPercentage, @IsBlocked, @Timestamp);", parameters, SqlExecutionType.ExecuteNonQuery);
        }

        public double GetMessageFrequency(string category)
        {
            double frequency;
            bool blocked;
            if (TryRead(category, out frequency, out blocked))
                return frequency;
            string configured = AdvisorSystem.Instance.Configuration.GetValue("FrequencySettings", category, "100");
            return double.TryParse(configured, NumberStyles.Float, CultureInfo.InvariantCulture, out frequency) ? frequency : 100;
        }

        public bool GetMessageIsBlocked(string category)
        {
            double frequency;
            bool blocked;
            return TryRead(category, out frequency, out blocked) && blocked;
        }

        private bool TryRead(string category, out double frequency, out bool blocked)
        {
            frequency = 100;
            blocked = false;
            if (m_dbAdapter == null)
                return false;
            using (IDataReader reader = (IDataReader)m_dbAdapter.Execute(
                "SELECT FrequencyPercentage, IsBlocked FROM MessageFrequency WHERE ContextID = @ContextID AND UserID = @UserID AND Category = @Category;",
                ContextParameters(category), SqlExecutionType.ExecuteReader))
            {
                if (!reader.Read())
                    return false;
                frequency = reader.GetDouble(0);
                blocked = reader.GetInt64(1) != 0;
                return true;
            }
        }

        private void OnAdvisorMessageCanShow(object sender, AdvisorEventArgs e)
        {
            BubbleActionData data = e.ActionDataContainer == null ? null : e.ActionDataContainer.ActionData as BubbleActionData;
            if (data == null || e.ActionDataContainer.ManualInvoke || string.IsNullOrEmpty(data.MessageType))
                return;
            if (GetMessageIsBlocked(data.MessageType) || m_random.NextDouble() * 100 >= GetMessageFrequency(data.MessageType))
                e.Cancel = true;
        }

        private static List<Parameter> ContextParameters(string category)
        {
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();
            return new List<Parameter>
            {
                new Parameter { Name = "@ContextID", Value = context[(int)ContextColumns.ContextId] },
                new Parameter { Name = "@UserID", Value = context[(int)ContextColumns.UserId] },
                new Parameter { Name = "@Category", Value = category }
            };
        }
    }
}
