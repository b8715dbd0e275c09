/*
 * Column name strings for attachment CSV rows, plus the attachment type value used for PDFs.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class AttachmentColumns
    {
        public const string TableKey = "TableKey";

        /// <summary>
        /// The lower-camel value is kept exactly as written, unlike the Pascal-case names around
        /// it.
        /// </summary>
        public const string ErpKey = "erpKey";

        public const string ObjectErpKey = "ObjectErpKey";

        public const string AttachmentType = "AttachmentType";

        public const string FileName = "FileName";

        public const string OnMatchAction = "onMatchAction";
    }

    internal static class AttachmentTypes
    {
        /// <summary>
        /// The constant is named PDF, but its string value is "ObjectPDF".
        /// </summary>
        public const string PDF = "ObjectPDF";
    }
}
