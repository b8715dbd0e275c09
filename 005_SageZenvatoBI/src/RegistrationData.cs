using System;
using System.Xml;
using System.Xml.Serialization;

namespace Sage.Zenvato.BI
{
    /// <summary>
    /// For storing registration data.  One of these for each flavor (lite, connector, etc.)
    /// installed.
    /// </summary>
    [Serializable, XmlRoot( "RegistrationData" )]
    public class RegistrationData : ICloneable
    {
        /// <summary>
        /// Once set, this flag stays set for the life of the object, because Validate only ORs new
        /// results into it.
        /// </summary>
        private bool m_markedAsTampered;

        /// <summary>
        /// And XML attribute for Flavor, effectively used as a key 
        /// </summary>
        [XmlAttribute( "key" )]
        public string Flavor = string.Empty;

        /// <summary>
        /// The code used to activate the product.  Upgrade codes and after market codes are
        /// the same.
        /// </summary>
        public string RegistrationCode = string.Empty;

        /// <summary>
        /// The last date/time the user ran this product
        /// </summary>
        public DateTime LastUse = DateTime.MinValue;

        /// <summary>
        /// The last date/time the user registered
        /// </summary>
        public DateTime LastRegistered = DateTime.MinValue;

        /// <summary>
        /// The first date/time the user registered
        /// </summary>
        public DateTime FirstRegistered = DateTime.MinValue;

        /// <summary>
        /// the date time the trial was reset, device id's where re-generated so tehy wont collide
        /// </summary>
        public DateTime TrialReset = DateTime.MinValue;

        /// <summary>
        /// The date that the first nag screen was shown
        /// </summary>
        [NonSerialized]
        public DateTime LastNagScreenShown = DateTime.MinValue;

        private DateTime m_firstUse = DateTime.MinValue;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to build the object.
        /// </summary>
        private RegistrationData() { }//used by the deserializer

        /// <summary>
        /// For deserializing an existing file
        /// </summary>
        public RegistrationData( string flavor )
        {
            Flavor = flavor;
            // The machine data is read before Validate so the date checks see the stored values.
            RegistrationFile.ReadMachineData( this );
            Validate();
        }

        /// <summary>
        /// When the trial period started.  If tampered, returns DateTime.MaxValue.
        /// </summary>
        public DateTime FirstUse
        {
            get
            {
                // A tampered record reports the latest possible trial start.
                return MarkedAsTampered ? DateTime.MaxValue : m_firstUse;
            }
            set
            {
                m_firstUse = value;
            }
        }

        internal void Validate()
        {
            if ( Flavor == null || Flavor.Length == 0 )
                throw new MissingFieldException( GetType().ToString(), "Flavor" );

            // When FirstUse is already MaxValue, the dates are not checked again.
            if ( FirstUse != DateTime.MaxValue )
            {
                // Valid only when FirstUse <= LastUse <= today. For example, a LastUse one day in
                // the future marks the record as tampered.
                bool valid = FirstUse <= DateTime.Today && LastUse >= FirstUse && LastUse <= DateTime.Today;
                MarkedAsTampered |= !valid;
            }
        }

        internal bool MarkedAsTampered
        {
            get
            {
                // When the stored first use is already MaxValue, the tamper flag is ignored and
                // reported as false.
                if ( m_markedAsTampered && m_firstUse == DateTime.MaxValue )
                    return false;

                return m_markedAsTampered;
            }
            set
            {
                m_markedAsTampered = value;
            }
        }

        #region ICloneable Members
        /// <summary>
        /// Shallow clone
        /// </summary>
        public object Clone()
        {
            // All fields are strings, DateTimes or bools, so the copy shares no mutable state with
            // the original.
            return MemberwiseClone();
        }
        #endregion
    }
    /// <summary>
    /// Used for serlaizing, has other members
    /// </summary>
    [Serializable]
    public class RegistrationSerializationData
    {
        public string ODBCPassword = null; //null makes it not readable by pre .NET RM
        public string[] SelectorLaunchedInFlavors = null;
        public RegistrationData[] Licences = null;
    }
}
