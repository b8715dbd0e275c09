/*
 * Builds the CSV row that attaches a PDF to a parent record. The row's erpKey, object key, file
 * name and record key all come from the parent's GUID, and it carries the parent's revision. As a
 * result, the attachment row follows the parent's identity and changes along with it.
 */
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    public static class AttachmentExtensions
    {
        /// <summary>
        /// This is the GUID's default string form, so the ObjectErpKey and erpKey columns receive
        /// the same text.
        /// </summary>
        public static string GetErpKey(Guid parentGuid) => $"{parentGuid}";
        /// <summary>
        /// For example, a parent GUID g gives the file name "g.pdf".
        /// </summary>
        public static string GetFileName(this Guid parentGuid) => $"{parentGuid}.pdf";

        internal static readonly string[] Columns =
        {
            "TableKey",
            "ObjectErpKey",
            "erpKey",
            "AttachmentType",
            "FileName",
            "onMatchAction"
        };

        internal static ExtractedRecord ExtractAttachment(this NetworkDataTypes parentDataType, Guid parentGuid, uint parentRevision)
        {
            var erpKey = GetErpKey(parentGuid);
            var csvLineBuilder = new CsvLineBuilder(Columns.Length);

            //If these change, they MUST be updated in both client and server code.
            csvLineBuilder.AppendField(parentDataType.GetTableName(), 40);
            csvLineBuilder.AppendField(erpKey, 100);
            csvLineBuilder.AppendField(parentGuid.ToString(), 100);
            csvLineBuilder.AppendField("ObjectPDF");
            csvLineBuilder.AppendField(GetFileName(parentGuid));
            csvLineBuilder.AppendField("Update");

            return new ExtractedRecord
            {
                ErpKey = erpKey,
                CsvLine = csvLineBuilder.ToString(),
                Key = parentGuid,
                Revision = parentRevision,
            };
        }
    }
}
