/*
 * Turns each three-field line of a columnar config section into a UiState and adds it to the parse
 * result. Lines with any other number of fields are skipped without a message.
 */
using VelriNix;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix
{
    public class UiStateConfigParser : JsParserWithColumnarConfigSectionBase<UiState>
    {
        protected override void HandleColumnarConfigData(List<string> fields, int lineIndex)
        {
            Action<string> LogMessage = (string text) => { LineMessage(nameof(UiStateConfigParser), text, lineIndex); };

            if (fields.Count != 3)
                return;

            var config = new UiState
                {
                    StateName = fields[0],
                    TriggerEntity = fields[1],
                };
            LogMessage($"Found UI state definition {config.StateName}...");

            // The split on commas does no trimming, so "Name,Ssn" gives "Name" and "Ssn", but
            // "Name, Ssn" gives " Ssn" with a leading space.
            var properties = fields[2].Split(",".ToCharArray()).ToList();

            config.TriggerProperties = properties;

            Result.Configs.Add(config);
        }
    }
}
