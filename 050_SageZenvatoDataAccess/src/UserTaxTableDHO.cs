namespace Sage.Zenvato.DataAccess
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.Zenvato.DataTypes;

    /// <summary>
    /// Represents a Sage User Tax Table data transfer object.
    /// </summary>
    [Serializable()]
    public class UserTaxTableDHO : MaintenanceDHO
    {
        /// <summary>
        /// Every field of this class belongs to property group 0, so one load fills all of them and
        /// the whole row is written back together.
        /// </summary>
        private string m_formula = string.Empty;
        private short m_filingStatus = 0;
        private short m_governmentType = 0;
        private decimal[] m_grossMoreThan;
        private System.Guid m_guid = System.Guid.Empty;
        private string m_id = string.Empty;
        private string m_name = string.Empty;
        private decimal[] m_plusPercent;
        private ResidenceCodeData m_residence = null;
        private bool m_taxReport = false;
        private TaxType m_taxType;
        private decimal[] m_withhold;

        private FormulaClassification m_classification;


        /// <summary>
        /// UserTaxTableDHO constructor.
        /// </summary>
        public UserTaxTableDHO()
            : base()
        {
        }

        /// <summary>
        /// Get the Key for this DHO instance
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.Guid);
            }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public short FilingStatus
        {
            get { return m_filingStatus; }
            set { m_filingStatus = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public short GovernmentType
        {
            get { return m_governmentType; }
            set { m_governmentType = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public decimal[] GrossMoreThan
        {
            // Created on first read with fifteen zeroes, one per bracket row. The data layer
            // indexes positions 0 to 14 directly, so an array shorter than fifteen that is
            // assigned through the setter makes loading and saving throw.
            get
            {
                if (m_grossMoreThan == null)
                {
                    m_grossMoreThan = new decimal[15];
                }
                return m_grossMoreThan;
            }
            set { m_grossMoreThan = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public override Guid Guid
        {
            // A new identity is created the first time an unset Guid is read, so reading Key or
            // Guid on a new table fixes its identity. Assigning Guid.Empty clears it, and the next
            // read generates a different value.
            get
            {
                if (m_guid == System.Guid.Empty)
                {
                    m_guid = System.Guid.NewGuid();
                }
                return m_guid;
            }
            set { m_guid = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public override string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Gets or sets the user defined name of tax.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public decimal[] PlusPercent
        {
            // Created lazily with fifteen entries, the same as GrossMoreThan. The data layer reads
            // and writes indices 0 to 14 without checking the length.
            get
            {
                if (m_plusPercent == null)
                {
                    m_plusPercent = new decimal[15];
                }
                return m_plusPercent;
            }
            set { m_plusPercent = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public bool TaxReport
        {
            get { return m_taxReport; }
            set { m_taxReport = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public TaxType TaxType
        {
            get { return m_taxType; }
            set { m_taxType = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public decimal[] Withhold
        {
            // Created lazily with fifteen entries, the same as GrossMoreThan. The data layer reads
            // and writes indices 0 to 14 without checking the length.
            get
            {
                if (m_withhold == null)
                {
                    m_withhold = new decimal[15];
                }
                return m_withhold;
            }
            set { m_withhold = value; }
        }

        /// <summary>
        /// Get type of Classification out of Formula
        /// </summary>
        public FormulaClassification Classification
        {
            get { return m_classification; }
            set { m_classification = value; }
        }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        public ResidenceCodeData Residence
        {
            // Created on demand, so the data layer can assign State and Locality without checking
            // for null first.
            get
            {
                if (m_residence == null)
                {
                    m_residence = new ResidenceCodeData();
                }
                return m_residence;
            }
            set { m_residence = value; }
        }

        /// <summary>
        /// Returns the group number for the specified property, or -1 if 
        /// the property does not exist in a group.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            // Every known property maps to group 0, which is the only group the data layer
            // selects, updates or fills. Unknown names return -1, and IsPropertyLoaded then defers
            // to the base class for them.
            switch (propertyName)
            {
                case "FilingStatus":
                    {
                        return 0;
                    }
                case "Formula":
                    {
                        return 0;
                    }
                case "GovernmentType":
                    {
                        return 0;
                    }
                case "GrossMoreThan":
                    {
                        return 0;
                    }
                case "Guid":
                    {
                        return 0;
                    }
                case "ID":
                    {
                        return 0;
                    }
                case "Revision":
                    {
                        return 0;
                    }
                case "Name":
                    {
                        return 0;
                    }
                case "PlusPercent":
                    {
                        return 0;
                    }
                case "Residence":
                    {
                        return 0;
                    }
                case "TaxReport":
                    {
                        return 0;
                    }
                case "TaxType":
                    {
                        return 0;
                    }
                case "Withhold":
                    {
                        return 0;
                    }
                case "Classification":
                    {
                        return 0;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        /// <summary>
        /// Returns true if the given property group is currently loaded 
        /// (making a reload unnecessary), otherwise returns false.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // A name in a group is loaded exactly when its group is, so loading one property
            // counts as loading them all.
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// Creates a deep copy of the dho.
        /// </summary>
        public override Object Clone()
        {
            // The arrays and the residence are copied separately so that the clone and the
            // original never share them. Editing a bracket row in one of them does not change the
            // other.
            UserTaxTableDHO dhoClone = (UserTaxTableDHO)base.Clone();

            // A field that is still null stays null in the clone and is later created on its own
            // by the clone's getter.
            if (m_grossMoreThan != null)
            {
                dhoClone.m_grossMoreThan = (decimal[])m_grossMoreThan.Clone();
            }
            if (m_plusPercent != null)
            {
                dhoClone.m_plusPercent = (decimal[])m_plusPercent.Clone();
            }
            if (m_residence != null)
            {
                dhoClone.m_residence = (ResidenceCodeData)m_residence.Clone();
            }
            if (m_withhold != null)
            {
                dhoClone.m_withhold = (decimal[])m_withhold.Clone();
            }

            return dhoClone;
        }
    }


}
