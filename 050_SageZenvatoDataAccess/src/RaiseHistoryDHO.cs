/*
 * Holds one raise history record in memory: base amount, raise amount and percent, new amount,
 * rate, date of last raise, a note and an employee record number, keyed by a Guid. Every property
 * name it lists, including the inherited Revision, belongs to load group 0. IsPropertyLoaded
 * answers from whether that group has been loaded and falls back to the base class only for other
 * names. The Guid is generated on first read if none has been set.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class RaiseHistoryDHO : ZenvatoDHO
    {
        /// <summary>Names of this DHO's properties, as ColumnNameFromProperty and GetGroupNumber take them.</summary>
        public static class PropertyNames
        {
            /// <summary>
            /// Each constant equals the nameof string of its property, so these strings match the
            /// case labels in GetGroupNumber.
            /// </summary>
            public const string BaseAmount = "BaseAmount";
            public const string DateLastRaise = "DateLastRaise";
            public const string EmpRecordNumber = "EmpRecordNumber";
            public const string Guid = "Guid";
            public const string NewAmount = "NewAmount";
            public const string RaiseAmount = "RaiseAmount";
            public const string RaiseNote = "RaiseNote";
            public const string RaisePercent = "RaisePercent";
            public const string Rate = "Rate";
            public const string Revision = "Revision";
        }

        /// <summary>
        /// Constructor: Creates a RaiseHistoryDHO object that can represent the Raise History information.
        /// </summary>
        public RaiseHistoryDHO()
		{
		}



        public override KeyInfoBase Key
        {
            get
            {
                // Reading Guid here can assign a new identifier. An unsaved record therefore gets
                // its key on the first read, and later reads return that same key.
                return new KeyInfo<Guid>(this.Guid);
            }
        }
        
        
        private decimal			m_baseAmount	= 0;
        public decimal BaseAmount
        {
            get {return m_baseAmount;} 
            set {m_baseAmount = value;} 
        }

        /// <summary>
        /// Null by default, unlike the numeric fields, which start at zero.
        /// </summary>
        private DateTime?			m_dateLastRaise = null;
        public DateTime? DateLastRaise
        {
            get {return m_dateLastRaise;} 
            set {m_dateLastRaise = value;} 
        }

        private int		m_empRecordNumber	= 0;
        public int EmpRecordNumber
        {
            get {return m_empRecordNumber;} 
            set {m_empRecordNumber = value;} 
        }

        private Guid			m_Guid	= Guid.Empty;
        public Guid Guid
        {
            get 
            {
                // Guid.Empty is treated as unset. For example, on a new DHO the first read creates
                // a Guid and later reads return it. Setting Guid.Empty and then reading again
                // produces a different new Guid.
                if (this.m_Guid == Guid.Empty )
                {
                    this.m_Guid = Guid.NewGuid(); 
                }

                return this.m_Guid;
            }
            set {m_Guid = value;} 
        }

        
        private decimal			m_newAmount		= 0;
        public decimal NewAmount
        {
            get {return m_newAmount;} 
            set {m_newAmount = value;} 
        }

        private decimal			m_raiseAmount	= 0;
        public decimal RaiseAmount
        {
            get {return m_raiseAmount;} 
            set {m_raiseAmount = value;} 
        }
        
        private string		m_raiseNote		= String.Empty;
        public string RaiseNote
        {
            get {return m_raiseNote;} 
            set {m_raiseNote = value;} 
        }

        private decimal			m_raisePercent	= 0;
        public decimal RaisePercent
        {
            get {return m_raisePercent;} 
            set {m_raisePercent = value;} 
        }

        private uint			m_rate	= 0;
        public uint Rate
        {
            get {return m_rate;} 
            set {m_rate = value;} 
        }


                
        


        
        //----------------------------------------------------
        // Loading, Saving & Concurrency Methods
        //----------------------------------------------------

        // This method effectively replaces the pkg's isPropertyLoaded.
        public override int GetGroupNumber(string propertyName)
        {
			// All ten listed names return group 0, and any other name returns -1.
			switch(propertyName)
			{
				case nameof(Rate):
				case nameof(BaseAmount):
				case nameof(RaiseAmount):
				case nameof(RaisePercent):
				case nameof(NewAmount):
				case nameof(DateLastRaise):
				case nameof(RaiseNote):
				case nameof(EmpRecordNumber):
				case nameof(Revision):
				case nameof(Guid):
                    return 0;
                default:
                    return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);

            // A name outside group 0 is passed to the base class rather than reported as not
            // loaded.
            if(groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);    
            }
        }

        public override object Clone()
        {
            // The cast needs base.Clone to return a RaiseHistoryDHO at run time. Otherwise it
            // throws InvalidCastException.
            RaiseHistoryDHO clone = (RaiseHistoryDHO)base.Clone();
            return clone;
        }
    }
}
