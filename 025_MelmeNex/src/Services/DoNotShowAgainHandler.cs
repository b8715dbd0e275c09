using System;
using System.Collections.Generic;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{
    /// <summary>
    /// Keeps the user's "do not show again" choices: a message whose "donotshow" element was
    /// clicked is not shown again by rules in the same context for the same user (it can still be
    /// invoked by hand). Stored in the DoNotShowAgain table of the advisor database.
    /// </summary>
    public class DoNotShowAgainHandler : AdvisorComponentBase
    {
        private ISQLDataAccess m_dbAdapter;

        internal DoNotShowAgainHandler(IMessageNotifier notifier)
        {
            if (notifier != null)
            {
                notifier.AdvisorMessageElementClicked += OnAdvisorMessageElementClicked;
                notifier.AdvisorMessageCanShow += OnAdvisorMessageCanShow;
            }
        }

        protected override void PerformIntitialize()
        {
            try
            {
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceDebug("DoNotShowAgainHandler unable to set data adapter because of the following exception: " + e.Message);
            }
            CompleteInitialize();
        }

        /// <summary>
        /// Forgets the choice for one message, or for every message when messageId is Guid.Empty.
        /// </summary>
        public void ResetDoNotShowAgain(Guid messageId)
        {
            if (m_dbAdapter == null)
                return;
            var parameters = ContextParameters();
            string sql = "DELETE FROM DoNotShowAgain WHERE ContextID = @ContextID AND UserID = @UserID";
            if (messageId != Guid.Empty)
            {
                sql += " AND MessageID = @MessageID";
                parameters.Add(new Parameter { Name = "@MessageID", Value = messageId });
            }
            m_dbAdapter.Execute(sql + ";", parameters, SqlExecutionType.ExecuteNonQuery);
        }

        internal bool IsBlocked(Guid messageId)
        {
            if (m_dbAdapter == null)
                return false;
            var parameters = ContextParameters();
            parameters.Add(new Parameter { Name = "@MessageID", Value = messageId });
            object count = m_dbAdapter.Execute("SELECT COUNT(*) FROM DoNotShowAgain WHERE ContextID = @ContextID AND UserID = @UserID AND MessageID = @MessageID;",
                parameters, SqlExecutionType.ExecuteScalar);
            return Convert.ToInt64(count) > 0;
        }

        private void OnAdvisorMessageElementClicked(object sender, AdvisorMessageClickedEventArgs e)
        {
            BubbleActionData data = e.ActionDataContainer == null ? null : e.ActionDataContainer.ActionData as BubbleActionData;
            if (data == null || m_dbAdapter == null || !AdvisorMessageClickedEventArgs.CommandIsFromElement(e.HtmlElement, "donotshow"))
                return;
            try
            {
                var parameters = ContextParameters();
                parameters.Add(new Parameter { Name = "@MessageID", Value = data.MessageID });
                parameters.Add(new Parameter { Name = "@Timestamp", Value = DateTime.Now });
                m_dbAdapter.Execute("INSERT OR REPLACE INTO DoNotShowAgain (ContextID, UserID, MessageID, Timestamp) VALUES (@ContextID, @UserID, @MessageID, @Timestamp);",
                    parameters, SqlExecutionType.ExecuteNonQuery);
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceException("DoNotShowAgainHandler: cannot write to database: " + ex.Message);
            }
        }

        private void OnAdvisorMessageCanShow(object sender, AdvisorEventArgs e)
        {
            BubbleActionData data = e.ActionDataContainer == null ? null : e.ActionDataContainer.ActionData as BubbleActionData;
            if (data != null && !e.ActionDataContainer.ManualInvoke && IsBlocked(data.MessageID))
                e.Cancel = true;
        }

        private static List<Parameter> ContextParameters()
        {
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();
            return new List<Parameter>
            {
                new Parameter { Name = "@ContextID", Value = context[(int)ContextColumns.ContextId] },
                new Parameter { Name = "@UserID", Value = context[(int)ContextColumns.UserId] }
            };
        }
    }
}
