using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using MelmeNex.Core;

namespace MelmeNex.Data
{
    /// <summary>
    /// Keeps per context and user the rule modifications (a text value under a key name).
    /// </summary>
    public interface IRuleModificationPersistenceAdapter
    {
        ISQLDataAccess DatabaseAdapter { get; set; }

        /// <summary>
        /// The stored value, or null when none is stored.
        /// </summary>
        ContextKeyValueData Read(string context, string userId, string keyName);

        /// <summary>
        /// Stores the value, replacing an earlier one under the same context, user and key.
        /// </summary>
        void Write(ContextKeyValueData data);
    }

    /// <summary>
    /// Rule modifications in the ContextKeyValueData table of the advisor database.
    /// </summary>
    [Export(typeof(IRuleModificationPersistenceAdapter))]
    public class SqliteRuleModificationPersistence : IRuleModificationPersistenceAdapter
    {
        public ISQLDataAccess DatabaseAdapter { get; set; }

        public ContextKeyValueData Read(string context, string userId, string keyName)
        {
            var parameters = new List<Parameter>
            {
                new Parameter { Name = "@context", Value = context },
                new Parameter { Name = "@userId", Value = userId },
                new Parameter { Name = "@keyName", Value = keyName }
            };
            using (IDataReader reader = (IDataReader)DatabaseAdapter.Execute(
                "SELECT TextValue FROM ContextKeyValueData WHERE Context = @context AND UserId = @userId AND KeyName = @keyName;",
                parameters, SqlExecutionType.ExecuteReader))
            {
                if (!reader.Read())
                    return null;
                return new ContextKeyValueData { Context = context, UserId = userId, KeyName = keyName, TextValue = reader.IsDBNull(0) ? null : reader.GetString(0) };
            }
        }

        public void Write(ContextKeyValueData data)
        {
            var parameters = new List<Parameter>
            {
                new Parameter { Name = "@context", Value = data.Context },
                new Parameter { Name = "@userId", Value = data.UserId },
                new Parameter { Name = "@keyName", Value = data.KeyName },
                new Parameter { Name = "@textValue", Value = data.TextValue }
            };
            DatabaseAdapter.Execute(
                "INSERT OR REPLACE INTO ContextKeyValueData (Context, UserId, KeyName, TextValue) VALUES (@context, @userId, @keyName, @textValue);",
                parameters, SqlExecutionType.ExecuteNonQuery);
        }
    }
}
