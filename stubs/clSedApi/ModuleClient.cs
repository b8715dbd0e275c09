// Stands in for clSedApi.dll, the client of the card-payment exchange module (the desktop module
// that takes the card and talks to the payment gateway). It is a billing service: every payment
// request is declined unless the caller's own code sets ApproveRequests. It keeps the payments it
// answered, so voids and status queries are answered from them.
using System;
using System.Collections.Generic;
using System.Xml;

namespace clSedApi
{
    public interface IModuleResponse
    {
        int GetStatusCode();
        string GetStatusDescription();
        string GetResponseText();
    }

    public interface IModuleClient
    {
        string GetUniqueID();
        IModuleResponse GetResponse(string requestXml);
    }

    public class ModuleResponse : IModuleResponse
    {
        private readonly int statusCode;
        private readonly string description;
        private readonly string text;

        public ModuleResponse(int statusCode, string description, string text)
        {
            this.statusCode = statusCode;
            this.description = description;
            this.text = text;
        }

        public int GetStatusCode() { return statusCode; }
        public string GetStatusDescription() { return description; }
        public string GetResponseText() { return text; }
    }

    public class ModuleClient : IModuleClient
    {
        /// <summary>Payments are declined unless this is set (billing stand-in: unpaid by default).</summary>
        public static bool ApproveRequests { get; set; }

        /// <summary>The request documents received, oldest first.</summary>
        public static readonly List<string> Requests = new List<string>();

        // Answered payments by gateway reference: transaction id, type, amount, settlement status
        // (01 authorized, 02 settled, 03 voided).
        private static readonly Dictionary<string, string[]> payments = new Dictionary<string, string[]>();

        public string GetUniqueID()
        {
            return Guid.NewGuid().ToString("N");
        }

        public IModuleResponse GetResponse(string requestXml)
        {
            lock (Requests)
            {
                Requests.Add(requestXml);
                XmlDocument request = new XmlDocument();
                request.LoadXml(requestXml);
                XmlElement root = request.DocumentElement;
                if (root.SelectSingleNode("Payments/PaymentType") != null)
                    return Payment((XmlElement)root.SelectSingleNode("Payments/PaymentType"));
                if (root.SelectSingleNode("TransactionStatusQueries") != null)
                    return StatusQuery(root.SelectSingleNode("TransactionStatusQueries/TransactionStatusQueryType/TransactionID").InnerText);
                // Merchant enrolment, account and vault operations are not offered by this module.
                return new ModuleResponse(4, "Module configuration not found", string.Empty);
            }
        }

        private static IModuleResponse Payment(XmlElement payment)
        {
            string transactionId = Text(payment, "TransactionBase/TransactionID");
            string type = Text(payment, "TransactionBase/TransactionType");
            string amount = Text(payment, "TransactionBase/Amount");
            string priorReference = Text(payment, "TransactionBase/VANReference");
            string indicator = "X", code = "000001", message = "DECLINED", authCode = string.Empty, reference = string.Empty;

            if (ApproveRequests && type == "04" && !payments.ContainsKey(priorReference))
            {
                message = "REFERENCE NOT FOUND";
            }
            else if (ApproveRequests)
            {
                indicator = "A";
                code = "000000";
                message = "APPROVED";
                authCode = transactionId.Substring(0, 6).ToUpperInvariant();
                reference = transactionId.Substring(0, 10).ToUpperInvariant();
                if (type == "04")
                {
                    payments[priorReference][3] = "03";
                    amount = payments[priorReference][2];
                }
                payments[reference] = new[] { transactionId, type, amount, type == "12" ? "01" : "02" };
            }

            string xml = "<Response_v1><PaymentResponses><PaymentResponseType>" +
                "<Response><ResponseIndicator>" + indicator + "</ResponseIndicator><ResponseCode>" + code +
                "</ResponseCode><ResponseMessage>" + message + "</ResponseMessage></Response>" +
                "<TransactionResponse><AuthCode>" + authCode + "</AuthCode><VANReference>" + reference +
                "</VANReference><TransactionID>" + transactionId + "</TransactionID>" +
                (indicator == "A" ? "<Amount>" + amount + "</Amount>" : string.Empty) +
                "</TransactionResponse></PaymentResponseType></PaymentResponses></Response_v1>";
            return new ModuleResponse(0, "Success", xml);
        }

        private static IModuleResponse StatusQuery(string transactionId)
        {
            string status = null;
            foreach (string[] p in payments.Values)
            {
                if (p[0] == transactionId)
                    status = p[3];
            }
            string xml = "<Response_v1><TransactionStatusQueryResponses><TransactionStatusQueryResponseType>" +
                "<Response><ResponseIndicator>" + (status == null ? "X" : "A") + "</ResponseIndicator><ResponseCode>" +
                (status == null ? "000001" : "000000") + "</ResponseCode><ResponseMessage>" +
                (status == null ? "NOT FOUND" : "FOUND") + "</ResponseMessage></Response>" +
                "<TransactionSettlementStatus><TransactionType>" + status + "</TransactionType></TransactionSettlementStatus>" +
                "</TransactionStatusQueryResponseType></TransactionStatusQueryResponses></Response_v1>";
            return new ModuleResponse(0, "Success", xml);
        }

        private static string Text(XmlElement parent, string path)
        {
            XmlNode node = parent.SelectSingleNode(path);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
