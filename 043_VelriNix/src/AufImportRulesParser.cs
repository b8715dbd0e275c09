/*
 * Turns each data row of a rules script's dash-headed comment table into an AufImportRule. The
 * base parser slices the row into trimmed column values and passes them here. This subclass maps
 * the values by position and appends the rule to the shared result list. Rows with fewer than six
 * values are only logged.
 */
using System;
using System.Collections.Generic;

namespace VelriNix
{
    public class AufImportRule
    {
        public string TargetEntityType { get; set; }
        public string TargetPropertyName { get; set; }
        public bool CausesNewEntity { get; set; }
        public string ParentEntityType { get; set; }
        public string AufLineType { get; set; }
        public string AufFieldName { get; set; }
        public string TranslateFunctionName { get; set; }

        public override string ToString()
        {
            return $"{this.TargetEntityType}.{this.TargetPropertyName}={this.AufLineType}.{this.AufFieldName}";
        }
    }

    public class AufImportRulesParser : JsParserWithColumnarConfigSectionBase<AufImportRule>
    {
        protected override void HandleColumnarConfigData(List<string> fields, int lineIndex)
        {
            var logGenerator = new Action<string>((text) => LineMessage("AufImportRulesParser", text, lineIndex));

            // Columns map in order to target type, target property, new-entity flag, parent type,
            // line type and field name, with an optional seventh translator name.
            if (fields.Count >= 6)
            {
                // An empty flag column counts as false; any other text goes to bool.Parse, which
                // accepts only true or false in any letter case and otherwise throws a
                // FormatException out of the parse.
                var config = new AufImportRule
                {
                    TargetEntityType = fields[0],
                    TargetPropertyName = fields[1],
                    CausesNewEntity = !string.IsNullOrEmpty(fields[2]) && bool.Parse(fields[2]),
                    ParentEntityType = fields[3],
                    AufLineType = fields[4],
                    AufFieldName = fields[5]
                };
                logGenerator($"Found import rule {config.TargetEntityType}.{config.TargetPropertyName} = {config.AufLineType}.{config.AufFieldName}...");
                Result.Configs.Add(config);
                // The translator is read only when there are exactly seven values, so an eighth
                // column leaves it unset. Setting it after Add still reaches the stored rule,
                // because the list holds the same object.
                if (fields.Count == 7)
                {
                    config.TranslateFunctionName = fields[6];
                    logGenerator($"Translator function {config.TranslateFunctionName} specified.");
                }
            }
            else
            {
                logGenerator("Not enough columns!");
            }
        }

    }
}
