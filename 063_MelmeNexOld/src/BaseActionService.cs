/*
 * Maps a classification string to an action service. The registry reports whether a factory exists
 * and supplies it, and the singleton meta factory asks that factory to create the service. Each
 * service handed out is recorded once, so a later ShutdownServices call shuts down every recorded
 * service and then empties the list.
 */
using System;
using MelmeNex.Old.Utilities;
using System.Collections.Generic;

namespace MelmeNex.Old
{
    public abstract class ActionServiceFactoryBase
    {
        public abstract Interfaces.IActionService Create();
    }

    public class ActionServiceMetaFactory
    {
        static readonly ActionServiceMetaFactory instance =
            new ActionServiceMetaFactory();

        private List<Interfaces.IActionService> m_services = new List<Interfaces.IActionService>();

        private ActionServiceMetaFactory()
        {
        }

        public static ActionServiceMetaFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns false and leaves service null when the classification is not registered, so
        /// callers can try another lookup without catching an exception.
        /// </summary>
        public bool TryGetService(string classification, out Interfaces.IActionService service)
        {
            bool bRetVal = false;

            service = null;

            if (ActionServiceRegistry.Instance.ServiceExists(classification))
            {
                service = RequestService(classification);
                bRetVal = true;
            }

            return bRetVal;
        }

        public Interfaces.IActionService RequestService(string classification)
        {
            try
            {
                Interfaces.IActionService retVal = ActionServiceRegistry.Instance.Retrieve(classification).Create();

                // Contains uses the service's own equality, so a factory that returns the same
                // instance twice has it recorded, and shut down, only once.
                if (!m_services.Contains(retVal))
                {
                    m_services.Add(retVal);
                }

                return retVal;
            }
            catch (KeyNotFoundException e)
            {
                // An unknown classification is logged and then rethrown, so the caller still sees
                // the exception.
                IPALogger.Instance.WriteEvent(LogFile.RecordType.ERROR, e.Message);
                throw;
            }
        }

        public void ShutdownServices()
        {
            foreach (Interfaces.IActionService service in m_services)
            {
                service.Shutdown();
            }

            m_services.Clear();
        }
    }
}
