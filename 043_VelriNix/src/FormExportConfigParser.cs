/*
 * Parses columnar config lines into FormExportConfig entries and builds form export handlers from
 * script functions. Each line with at least four fields becomes a config added to Result.Configs,
 * and a fifth field names a translate function. GenerateHandlers hands each function to
 * JsHandlerCreator with a factory that picks the handler class from the function's TranslateParam
 * declaration.
 */
using System;
using System.Collections.Generic;

namespace VelriNix {
	public class FormExportConfigParser: JsParserWithColumnarConfigSectionBase<FormExportConfig> {
		protected override void HandleColumnarConfigData(List<String> fields, Int32 lineIndex) {
			Action<String> log = (text) => LineMessage("FormExportConfigParser", text, lineIndex);
			// Lines with fewer than four fields are skipped without a message; Convert.ToInt32
			// throws on a non-numeric page index.
			if (fields.Count >= 4) {
				FormExportConfig config = new FormExportConfig() {
					PageIndex = Convert.ToInt32(fields[0]),
					FieldName = fields[1],
					SourceObject = fields[2],
					SourceProperty = fields[3]
				};
				log(String.Format("Form export config definition {0}.{1}...", config.PageIndex, config.FieldName));

				// Only exactly five fields set the translate function; with six or more it stays
				// null.
				if (fields.Count == 5) {
					log("Found translate function...");
					config.TranslateFunctionName = fields[4];
				}
				Result.Configs.Add(config);
			}
		}

		public static List<FormExportHandler> GenerateHandlers(String fileAsText, Dictionary<String, Dictionary<String, String>> functionInfos) {
			JsHandlerCreator<FormExportHandler> handlerCreator = new JsHandlerCreator<FormExportHandler>();
			// The factory reads the TranslateParam key from the declarations and passes the
			// handler constructor a JsPluggableMethod bound to the function name and engine.
			return handlerCreator.GenerateHandlers(fileAsText, functionInfos, (engine, functionName, jsInteropDecls) => (FormExportHandler)Activator.CreateInstance(decodeHandlerType(jsInteropDecls["TranslateParam"]), new JsPluggableMethod(functionName, engine)));
		}

		private static Type decodeHandlerType(String translateParam) {
			switch (translateParam) {
				case "AllObjects":
					return typeof(FormExportHandler.FormExportTranslateAllObjectsHandler);
				case "WholeObject":
					return typeof(FormExportHandler.FormExportTranslateWholeObjectHandler);
				case "SingleProperty":
					return typeof(FormExportHandler.FormExportTranslateSinglePropertyHandler);
				case "TruncatedProperty":
					return typeof(FormExportHandler.FormExportTranslateTruncatedPropertyHandler);
				case "CorrectionFieldProperty":
					return typeof(FormExportHandler.FormExportTranslateCorrectionFieldPropertyHandler);
				default:
					return null;
			}
		}
	}
}
