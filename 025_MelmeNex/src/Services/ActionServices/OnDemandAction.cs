namespace MelmeNex.Services.ActionServices
{
    using System;

    using MelmeNex.Core;

    /// <summary/>
    [Serializable()]
    public class OnDemandAction : ServiceData_Base
    {
        #region Ctors

        /// <summary>
        /// Default Ctor
        /// </summary>
        public OnDemandAction()
        {
        }
        #endregion

        /// <summary>
        /// Name
        /// </summary>
        public string VariableName { get; set; }

        /// <summary>
        /// Column Name
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Destination
        /// </summary>
        public OnDemandDestinationType Destination { get; set; }
    }
}
