using System.ComponentModel.Design;

using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// An implementation of the IActionServiceFactory interface used to create an instance of the
    /// PTRuleModificationService class.
    /// This class and method exist in namespace Sage.Zenvato.UI.Advisor,
    /// in a .dll called Sage.Zenvato.UI.dll.
    /// </summary>
    public class PTRuleModificationServiceFactory : MelmeNex.Old.Interfaces.IActionServiceFactory
    {
        #region Constructors
        /// <summary>
        /// Private constructor to prevent clients from creating instances
        /// of this class. Use PTRuleModificationServiceFactory.Instance to get an
        /// instance.
        /// </summary>
        private PTRuleModificationServiceFactory()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Used to obtain a reference to the singleton instance of the PTRuleModificationServiceFactory
        /// class.
        /// </summary>
        public static PTRuleModificationServiceFactory Instance
        {
            get { return s_instance; }
        }
        #endregion Properties

        #region Interface

        /// <summary>
        /// Creates a Service instance that is used to modify rules etc.
        /// Services are Singletons, and only one instance will ever be
        /// returned in a call to Create() regardless of how many callers
        /// call Create().
        /// If Sage wants to add their own implementation of this Service
        /// they should:
        /// 1)  Create a Factory (say they call it MyServiceFactory).
        /// 2)  Resulting Factory object that their DLL contains will implement a
        ///     Create() method that returns their version of an
        ///     IModificationService based Service, of some sort.
        /// 3)  Sage's Advisor.dll will take in the name of whatever factory the 
        ///     consumer of our API's specifies in an app.config file
        ///     and it will use Reflection to load the dll and create an instance 
        ///     of their factory.  From there on the consumer of our components
        ///     will use that instance when they invoke RuleStore::GetCustomModificationService()
        ///     transparently.
        /// </summary>
        /// <returns>
        /// A Service instance that will implement the IModificationService interface,
        /// who's job is to modify the rules of our Learning System within the host product.
        /// </returns>
        public IActionService Create()
        {
            // This always returns the same service instance, so every caller of Create shares one
            // set of rule modifications.
            return s_ptInstance;
        }

        #endregion Interface

        #region Private Members
        /// <summary>
        /// Static fields initialize in textual order, so the factory is built before the service.
        /// </summary>
        private static readonly PTRuleModificationServiceFactory s_instance = 
            new PTRuleModificationServiceFactory();

        /// <summary>
        /// Building the service subscribes it to CompanyContext events. CompanyContext.Instance
        /// must therefore be usable when this class is first touched.
        /// </summary>
        private static PTRuleModificationService s_ptInstance = new PTRuleModificationService();
        #endregion Private Members
    }
}
