/*
 * Drives a collector object in a separately loaded assembly through reflection, so this code needs
 * no compile-time reference to it. The constructor stores the collector's full type name and the
 * name of a static property that returns its instance. Each call then resolves, in turn, the
 * assembly, the type, that property and the target method, and caches each lookup after its first
 * non-null result. The instance itself is read from the static property on every call. Subclasses
 * add their own cached MethodInfo lookups on top of CollectorType and CollectDataManagerInstance.
 */
using System;
using System.Reflection;

namespace Sage.Zenvato.Common
{
    public class CollectDataManagerInteropHelper
    {
        public CollectDataManagerInteropHelper(string collectorTypeName, string staticInstancePropertyName)
        {
            CollectorTypeName = collectorTypeName;
            StaticInstancePropertyName = staticInstancePropertyName;
        }

        public void StartCollectDataSession()
        {
            StartCollectDataSessionMethod_NoParam.Invoke(CollectDataManagerInstance, null);
        }

        public void StartCollectDataSession(string serialNumber, string customerID, bool isProductActivated, string marketingProductNumber, int productType, int seatCount, int minorRelease,
                                                      bool isEducational, bool isBetaUser, int salesChannel,
                                                      bool isTrial, Guid companyGuid, bool isSampleCompany, string companyName, string companyFEIN,
                                                      string companyStreet1, string companyStreet2, string companyCity, string companyProvState,
                                                      string companyCountry, string companyPostalZip, string sageIDToken)
        {
            // Invoke passes the array positionally, so its order must match the 22-entry Type
            // array in StartCollectDataSessionMethod_Param.
            StartCollectDataSessionMethod_Param.Invoke(CollectDataManagerInstance, new object[] { serialNumber, customerID, isProductActivated, marketingProductNumber, productType,
                seatCount, minorRelease, isEducational, isBetaUser, salesChannel,
                isTrial, companyGuid, isSampleCompany, companyName, companyFEIN,
                companyStreet1, companyStreet2, companyCity, companyProvState,
                companyCountry, companyPostalZip, sageIDToken });
        }

        public void EndCollectDataSession()
        {
            EndCollectDataSessionMethod.Invoke(CollectDataManagerInstance, null);
        }

        /// <summary>
        /// GetValue with a null target reads a static property. It is read again on each call, so
        /// each call uses whichever instance the collector exposes at that moment.
        /// </summary>
        protected object CollectDataManagerInstance
        {
            get { return CollectDataManagerInstanceProperty.GetValue(null, null); }
        }

        /// <summary>
        /// Cached per helper instance. A null result from GetType is not stored, so a missing type
        /// is looked up again on the next call, and the GetProperty or GetMethod that follows on
        /// null throws NullReferenceException.
        /// </summary>
        protected Type CollectorType
        {
            get
            {
                if (m_collectorType == null)
                {
                    m_collectorType = AssemblyInstance.GetType(CollectorTypeName);
                }

                return m_collectorType;
            }
        }

        /// <summary>
        /// Static, so the assembly is loaded once per process and shared by every helper subclass.
        /// </summary>
        protected static Assembly AssemblyInstance
        {
            get
            {
                if (g_assmbl == null)
                {
                    g_assmbl = AssemblyHelper.LoadAssembly("Sage.Zenvato.CollectData");
                }

                return g_assmbl;
            }
        }

        protected PropertyInfo CollectDataManagerInstanceProperty
        {
            get
            {
                if (m_collectDataManagerInstanceProperty == null)
                {
                    m_collectDataManagerInstanceProperty = CollectorType.GetProperty(StaticInstancePropertyName);
                }

                return m_collectDataManagerInstanceProperty;
            }
        }

        /// <summary>
        /// The empty Type array selects the overload with no parameters. A name-only GetMethod
        /// throws AmbiguousMatchException when the collector declares more than one method of that
        /// name.
        /// </summary>
        protected MethodInfo StartCollectDataSessionMethod_NoParam
        {
            get
            {
                if (m_startCollectDataSessionMethod_NoParam == null)
                {
                    m_startCollectDataSessionMethod_NoParam = CollectorType.GetMethod("StartCollectDataSession", new Type[] {});
                }

                return m_startCollectDataSessionMethod_NoParam;
            }
        }

        protected MethodInfo StartCollectDataSessionMethod_Param
        {
            get
            {
                if (m_startCollectDataSessionMethod_Param == null)
                {
                    // Lists the 22 parameter types in the order the public form packs its
                    // arguments. If no method matches, GetMethod returns null and the Invoke that
                    // follows throws.
                    m_startCollectDataSessionMethod_Param = CollectorType.GetMethod("StartCollectDataSession",
                        new Type[] { typeof(string), typeof(string), typeof(bool), typeof(string), typeof(int), typeof(int), typeof(int),
                                     typeof(bool), typeof(bool), typeof(int), typeof(bool), typeof(Guid), typeof(bool), typeof(string), typeof(string),
                                     typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) });
                }

                return m_startCollectDataSessionMethod_Param;
            }
        }

        /// <summary>
        /// Looked up by name alone, which resolves only while the collector declares a single
        /// EndCollectDataSession.
        /// </summary>
        protected MethodInfo EndCollectDataSessionMethod
        {
            get
            {
                if (m_endCollectDataSessionMethod == null)
                {
                    m_endCollectDataSessionMethod = CollectorType.GetMethod("EndCollectDataSession");
                }

                return m_endCollectDataSessionMethod;
            }
        }

        protected string CollectorTypeName
        {
            get; private set;
        }

        protected string StaticInstancePropertyName
        {
            get; private set;
        }

        private static Assembly g_assmbl;
        private Type m_collectorType;
        private PropertyInfo m_collectDataManagerInstanceProperty;
        private MethodInfo m_startCollectDataSessionMethod_NoParam;
        private MethodInfo m_startCollectDataSessionMethod_Param;
        MethodInfo m_endCollectDataSessionMethod;
    }
}
