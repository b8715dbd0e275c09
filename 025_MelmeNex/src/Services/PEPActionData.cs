using MelmeNex.Core;
using System;
using System.Xml.Serialization;

namespace MelmeNex.Services
{
    /// <summary>
    /// This class is used to transport data to the PEP action services for tracking.
    /// </summary>
    [Serializable]
    public class PEPActionData : ActionDataBase 
    {
        /// <summary>
        /// Get or sets the PEPRecord that is desired to track.
        ///  -Note:  This property is excluded from serialization.
        /// </summary>
        [XmlIgnore]
        public PEPTrackingRecord PEPRecord { get; set; } 
     
    }
}
