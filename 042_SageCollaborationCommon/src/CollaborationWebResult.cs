/*
 * Holds the outcome of a web call: its HTTP status, a ReturnValue, any result object and an error
 * message.
 */
namespace Sage.Collaboration.Common
{
    public class CollaborationWebResult
    {
        /// <summary>
        /// With no arguments the result starts as Failed with an empty message, and StatusCode
        /// stays at its default until a caller sets it.
        /// </summary>
        public CollaborationWebResult(ReturnValue value = ReturnValue.Failed, string errorMessage = "" )
        {
            this.ReturnValue = value;
            this.ErrorMessage = errorMessage;
        }
        public System.Net.HttpStatusCode StatusCode { get; set; }
        public ReturnValue ReturnValue { get; set; }
        public object CollaborationObject { get; set; }
        public string ErrorMessage { get; set; }
    }
}
