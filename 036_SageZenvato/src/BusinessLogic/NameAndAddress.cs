using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A name and address held inside a record (ship-to, billing, company address): a child of
    /// the record, whose changes count as changes of the record.
    /// </summary>
    public class NameAndAddress : ValidatingComponent
    {
        private NameAndAddressData m_data;

        public NameAndAddress(ITracksChanges parent, string parentPropertyName, NameAndAddressData data)
            : base(parent, parentPropertyName)
        {
            m_data = data ?? new NameAndAddressData();
        }

        /// <summary>The data held in the record.</summary>
        public NameAndAddressData Data
        {
            get { return m_data; }
        }

        public string Name { get { return m_data.Name; } set { Set("Name", m_data.Name, value, v => m_data.Name = v); } }

        public string Address1 { get { return m_data.Address1; } set { Set("Address1", m_data.Address1, value, v => m_data.Address1 = v); } }

        public string Address2 { get { return m_data.Address2; } set { Set("Address2", m_data.Address2, value, v => m_data.Address2 = v); } }

        public string City { get { return m_data.City; } set { Set("City", m_data.City, value, v => m_data.City = v); } }

        public string State { get { return m_data.State; } set { Set("State", m_data.State, value, v => m_data.State = v); } }

        public string Zip { get { return m_data.Zip; } set { Set("Zip", m_data.Zip, value, v => m_data.Zip = v); } }

        public string Country { get { return m_data.Country; } set { Set("Country", m_data.Country, value, v => m_data.Country = v); } }

        private void Set(string name, string current, string value, Action<string> store)
        {
            if (current != value)
            {
                PrePropertySet(name, current, value);
                try { store(value); }
                finally { PostPropertySet(name, value); }
            }
        }

        public override object Clone()
        {
            return new NameAndAddress(null, null, (NameAndAddressData)m_data.Clone());
        }

        /// <summary>
        /// The records that hold their address as plain data (checks, receipts, disbursements) are
        /// read and written through the same component as the invoices and orders: the component
        /// works on the record's own data.
        /// </summary>
        public static implicit operator NameAndAddress(NameAndAddressData data)
        {
            return data == null ? null : new NameAndAddress(null, null, data);
        }

        public static implicit operator NameAndAddressData(NameAndAddress address)
        {
            return address == null ? null : address.Data;
        }
    }

    /// <summary>
    /// A time of day held inside a record (ready-by and close times of a pickup).
    /// </summary>
    public class TimeStruct : ValidatingComponent
    {
        private TimeStructData m_data;

        public TimeStruct(ITracksChanges parent, string parentPropertyName, TimeStructData data)
            : base(parent, parentPropertyName)
        {
            m_data = data ?? new TimeStructData();
        }

        public TimeStructData Data
        {
            get { return m_data; }
        }

        public uint Hours { get { return m_data.Hours; } set { Set("Hours", m_data.Hours, value, v => m_data.Hours = v); } }

        public uint Minutes { get { return m_data.Minutes; } set { Set("Minutes", m_data.Minutes, value, v => m_data.Minutes = v); } }

        public uint Seconds { get { return m_data.Seconds; } set { Set("Seconds", m_data.Seconds, value, v => m_data.Seconds = v); } }

        public AMorPMType AMorPM
        {
            get { return m_data.AMorPM; }
            set
            {
                if (m_data.AMorPM != value)
                {
                    PrePropertySet("AMorPM", m_data.AMorPM, value);
                    try { m_data.AMorPM = value; }
                    finally { PostPropertySet("AMorPM", value); }
                }
            }
        }

        private void Set(string name, uint current, uint value, Action<uint> store)
        {
            if (current != value)
            {
                PrePropertySet(name, current, value);
                try { store(value); }
                finally { PostPropertySet(name, value); }
            }
        }

        public override object Clone()
        {
            return new TimeStruct(null, null, (TimeStructData)m_data.Clone());
        }
    }
}
