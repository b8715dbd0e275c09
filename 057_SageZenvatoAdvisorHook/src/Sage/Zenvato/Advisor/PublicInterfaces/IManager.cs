using System;
using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.PublicInterfaces
{
    /// <summary>
    /// IManager: Entry into the advisor hook for application integration
    /// This should be the first entry into the class library.
    /// </summary>
    public interface IManager
    {
        /// <summary>
        /// Spins out a SAT pump thread to listen for Advisor messages
        /// </summary>
        /// <returns></returns>
        Boolean BeginListeningOnCurrentThread();

        /// <summary>
        /// Retrieves an implementation of the IRegistrationProvider interface to allow the application with getting any acceptable launch events.
        /// </summary>
        /// <returns></returns>
        IRegistrationProvider GetAdvisorRegistrationProvider();

        /// <summary>
        /// Used to sign off and shutdown the Advisor messaging service on the current thread as it is closed to the user prior to exiting the application.
        /// </summary>
        void ShutdownCurrentThread();
    }
}
