using System;
using System.Net;

namespace MelmeNex.Core
{
    /// <summary>
    /// Simple means to provide a basic communication service, particlarly to web service type endpoints
    /// The client wants tp push data to the service.
    /// </summary>
    public interface IAdvisorWebCommunicationService : IAdvisorService
    {

        /// <summary>
        /// Gets the appropriate HttpWebRequest based on the WebRequestContentType.
        /// </summary>
        HttpWebRequest GetHttpRequestObject(Uri endpoint, string webRequestType);

        /// <summary>
        /// Pushes the data to the endpoint.
        /// </summary>
        /// <param name="request">The web request to push to the endpoint.</param>
        /// <returns>The result of the push.</returns>
        HttpWebResponse PushData(HttpWebRequest request);


    }


}
