// Sage.Zenvato.BusinessLogic.EmailPreferences.InvoiceEmailFormMessage: the message the invoice e-mail form gets
// with an invoice's pay-now link (077's PayInvoiceRequest).
namespace Sage.Zenvato.BusinessLogic.EmailPreferences
{
    public static class InvoiceEmailFormMessage
    {
        /// <summary>
        /// The JSON object {"payNowUrl": ..., "outlookMetadata": ...}. The metadata arrives with its quotes escaped
        /// already (PayInvoiceRequest), the link is escaped here.
        /// </summary>
        public static string BuildJsonPayNow(string payNowUrl, string outlookMetadata)
        {
            string url = (payNowUrl ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            return "{\"payNowUrl\":\"" + url + "\",\"outlookMetadata\":\"" + (outlookMetadata ?? string.Empty) + "\"}";
        }
    }
}
