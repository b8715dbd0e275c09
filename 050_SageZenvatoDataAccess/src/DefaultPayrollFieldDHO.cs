/*
 * Holds one default payroll field definition as a serializable data object whose identity is a
 * Guid the object creates itself on first read. Most members are plain get/set pairs over private
 * fields, but the Guid and FieldsForGross getters fill in a value on demand, so neither is ever
 * read back as empty or null. GetGroupNumber puts every listed property name into load group 0,
 * and IsPropertyLoaded uses that group to ask the base class whether the data is present. Clone
 * builds on the base clone and then gives the copy its own gross field set.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Diagnostics;
    using Sage.Zenvato.DataTypes;

    [Serializable]
    public class DefaultPayrollFieldDHO : ZenvatoDHO
    {
        private ushort m_module;
        private string m_description;
        private int m_fieldNumber;
        /// <summary>
        /// Guid.Empty here means no identity has been assigned yet; the Guid getter replaces it on
        /// first read.
        /// </summary>
        private Guid m_guid;
        private string m_calculationName;
        private bool m_memo;
        private int m_accountRecordNumber;
        private bool m_calculateable;
        private decimal m_defaultAmount;
        /// <summary>
        /// Stays null until FieldsForGross is read or assigned; Clone tests this field directly so
        /// copying does not create an empty set.
        /// </summary>
        private PRFieldSetData m_fieldsForGross;
        private bool m_employer;
        private bool m_runningBalance;
        private int m_contraAccountRecordNumber;
        private int m_category;
        private int m_subcategory;
        private int m_sequence;
        private PRStatusTracking m_status;
        private int m_relatedField;

        /// <summary>
        /// Only the two strings need setting, so Description and CalculationName read as empty
        /// rather than null on a new object; the numbers, flags and Status keep their type
        /// defaults, and the Guid and gross set are filled in lazily.
        /// </summary>
        public DefaultPayrollFieldDHO()
        {
            this.m_description = string.Empty;
            this.m_calculationName = string.Empty;
        }

        /// <summary>
        /// Because this reads the Guid property, asking for the Key of a fresh object assigns its
        /// Guid, and every later Key wraps that same value.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            get
            {
                return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.Guid);
            }
        }

        public ushort Module
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_module;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_module = value;
            }
        }

        public int FieldNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_fieldNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_fieldNumber = value;
            }
        }

        public Guid Guid
        {
            get
            {
                // The first read generates and stores a new Guid, so repeated reads agree.
                // Assigning Guid.Empty through the setter clears it, and the next read then makes
                // a different Guid.
                if (this.m_guid == Guid.Empty)
                {
                    this.m_guid = Guid.NewGuid();
                }
                return this.m_guid;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_guid = value;
            }
        }

        public string Description
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_description;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_description = value;
            }
        }

        public bool Memo
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_memo;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_memo = value;
            }
        }

        public int AccountRecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_accountRecordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_accountRecordNumber = value;
            }
        }

        public bool Calculateable
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_calculateable;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_calculateable = value;
            }
        }

        public string CalculationName
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_calculationName;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_calculationName = value;
            }
        }

        public decimal DefaultAmount
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_defaultAmount;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_defaultAmount = value;
            }
        }

        public bool Employer
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_employer;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_employer = value;
            }
        }

        public bool RunningBalance
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_runningBalance;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_runningBalance = value;
            }
        }

        public int ContraAccountRecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_contraAccountRecordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_contraAccountRecordNumber = value;
            }
        }

        public int Category
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_category;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_category = value;
            }
        }

        public int Subcategory
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_subcategory;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_subcategory = value;
            }
        }

        public int Sequence
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_sequence;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_sequence = value;
            }
        }

        public PRStatusTracking Status
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_status;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_status = value;
            }
        }

        public int RelatedField
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_relatedField;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_relatedField = value;
            }
        }

        public PRFieldSetData FieldsForGross
        {
            get
            {
                // The getter never returns null: a null left by the setter is swapped for a new
                // empty PRFieldSetData on the next read, and that instance is kept.
                if (this.m_fieldsForGross == null)
                {
                    this.m_fieldsForGross = new PRFieldSetData();
                }
                return this.m_fieldsForGross;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_fieldsForGross = value;
            }
        }

        /// <summary>
        /// The switch is case-sensitive and every known name gives 0; any other string, including a
        /// differently cased one, gives -1. For example "Memo" returns 0 while "memo" returns -1.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "Module": return 0;
                case "FieldNumber": return 0;
                case "Guid": return 0;
                // Revision has no property declared in this class, yet it is placed in group 0
                // with the others.
                case "Revision": return 0;
                case "Description": return 0;
                case "Memo": return 0;
                case "AccountRecordNumber": return 0;
                case "Calculateable": return 0;
                case "CalculationName": return 0;
                case "DefaultAmount": return 0;
                case "FieldsForGross": return 0;
                case "Employer": return 0;
                case "RunningBalance": return 0;
                case "ContraAccountRecordNumber": return 0;
                case "Category": return 0;
                case "Subcategory": return 0;
                case "Sequence": return 0;
                case "Status": return 0;
                case "RelatedField": return 0;
            }
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // A name with group 0 is answered by whether group 0 has been loaded, so all listed
            // properties report loaded or not loaded together.
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return base.HasGroupBeenLoaded(groupNumber);
            }
            // A negative group means the name is not one of this class's listed properties, so the
            // decision is left to the base implementation.
            return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            // The base clone supplies the copy of all fields; the cast holds because the object
            // being cloned is a DefaultPayrollFieldDHO.
            DefaultPayrollFieldDHO clone = (DefaultPayrollFieldDHO) base.Clone();
            // Without this step the copy could keep the same gross field set as the source, so a
            // change made through one would show in the other. A null set is left as it is and the
            // copy creates its own on first read.
            if (this.m_fieldsForGross != null)
            {
                clone.m_fieldsForGross = (PRFieldSetData) this.m_fieldsForGross.Clone();
            }
            return clone;
        }
    }
}
