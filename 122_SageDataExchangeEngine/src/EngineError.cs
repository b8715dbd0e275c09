using System;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>A failed run as scripts read it (the client writes it as JSON to standard output).</summary>
    public class EngineError
    {
        public EngineError()
        {
        }

        public EngineError(Exception ex)
        {
            ErrorType = ex.GetType().FullName;
            Message = ex.Message;
            var coded = ex as ApplicationCodeException;
            if (coded != null)
                ApplicationCode = coded.ApplicationCode;
            if (ex.InnerException != null)
                InnerError = new EngineError(ex.InnerException);
        }

        public string ErrorType { get; set; }
        public string Message { get; set; }
        public string ApplicationCode { get; set; }
        public EngineError InnerError { get; set; }
    }
}
