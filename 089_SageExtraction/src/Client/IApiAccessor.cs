namespace Sage.Extraction.Client
{
    /// <summary>What every API class of the client shares: its configuration and the factory that turns a failed response into an exception.</summary>
    public interface IApiAccessor
    {
        Configuration Configuration { get; set; }

        string GetBasePath();

        ExceptionFactory ExceptionFactory { get; set; }
    }

    /// <summary>Returns the exception for a failed call, or null when the response is a success.</summary>
    public delegate System.Exception ExceptionFactory(string methodName, RestSharp.IRestResponse response);
}
