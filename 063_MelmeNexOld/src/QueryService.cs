/*
 * Hands out query services by classification through one shared factory object. A classification
 * is looked up in the registry to get a factory, whose Create builds the service; each distinct
 * service built is also kept in a list.
 */
using System;
using System.Collections.Generic;

using MelmeNex.Old.Interfaces;


namespace MelmeNex.Old
{
    public abstract class QueryServiceFactoryBase
    {
        public abstract IQueryService Create();
    }

    public class QueryServiceMetaFactory
    {
        private static readonly QueryServiceMetaFactory instance = new QueryServiceMetaFactory();

        private List<IQueryService> m_services = new List<IQueryService>();

        private QueryServiceMetaFactory() { }

        public static QueryServiceMetaFactory Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Checks the registry first, so an unknown classification gives false and a null service
        /// instead of the exception that RequestService would raise.
        /// </summary>
        public bool TryGetService(string classification, out IQueryService service)
        {
            bool retVal = false;
            service = null;

            if (QueryServiceRegistry.Instance.ServiceExists(classification))
            {
                service = RequestService(classification);
                retVal = true;
            }

            return retVal;


        }

        public IQueryService RequestService(string classification)
        {
            IQueryService ret;
            try
            {
                // Each call runs the factory's Create again, so whether callers share one service
                // depends on that factory.
                ret = QueryServiceRegistry.Instance.Retrieve(classification).Create();
            }
            catch (KeyNotFoundException ex)
            {
                // A missing classification is logged and then rethrown unchanged to the caller.
                MelmeNex.Old.Utilities.IPALogger.Instance.WriteEvent(MelmeNex.Old.Utilities.LogFile.RecordType.Error, ex.Message);
                throw;
            }

            // The list holds each service once, by Equals, even when a factory hands back the same
            // object on several calls.
            if (!m_services.Contains(ret))
                m_services.Add(ret);

            return ret;
        }
    }
}
