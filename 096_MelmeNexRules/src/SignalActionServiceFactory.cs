/*
 * Provides one shared factory, created in a static field, whose Create returns a new
 * SignalActionService on every call through the IActionServiceFactory interface.
 */
using System.Data.SqlTypes;
using System.Xml.Serialization;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    public class SignalActionServiceFactory : IActionServiceFactory
    {
        public static SignalActionServiceFactory Instance
        {
            get
            {
                return s_instance;
            }
        }

        #region IActionServiceFactory Members

        public IActionService Create() 
        {
            return new SignalActionService();
        }

        #endregion

        private static readonly SignalActionServiceFactory s_instance = new SignalActionServiceFactory();
    }
}
