using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The payroll defaults as the payroll setup (093) reads them: the field number ranges of the
    /// employee and company parts, the pay-rate names of the hourly and salary levels, the counts of
    /// fields still free, the adjusted-gross bits, the setup wizard's bookmarks.
    /// </summary>
    public partial class PRDefaults
    {
        /// <summary>Employee fields are numbered 1 to NumberOfEmployeeFields (0 is "no field").</summary>
        public const int FirstEmployeeField = 1;
        public const int LastEmployeeField = NumberOfEmployeeFields;

        /// <summary>Company fields follow the employee fields.</summary>
        public const int FirstCompanyField = NumberOfEmployeeFields + 1;
        public const int LastCompanyField = NumberOfEmployeeFields + NumberOfCompanyFields;

        /// <summary>Pay levels of each wage type (the General_PR columns HourlyFields00..19, SalaryFields00..19).</summary>
        public const int NumberOfRateFields = 20;

        private PayFieldData[] m_hourlyFields;
        private PayFieldData[] m_salaryFields;

        /// <summary>
        /// Whether the record may be refreshed from the company on its own; the setup wizard turns it off
        /// while it holds the defaults.
        /// </summary>
        public bool AutoRefreshEnabled { get; set; } = true;

        public int PRWizBookmark
        {
            get { return MyDHO.PRWizBookmark; }
            set
            {
                if (PRWizBookmark != value)
                {
                    PrePropertySet("PRWizBookmark", PRWizBookmark, value);
                    try { MyDHO.PRWizBookmark = value; }
                    finally { PostPropertySet("PRWizBookmark", value); }
                }
            }
        }

        public int PRWizHighBookmark
        {
            get { return MyDHO.PRWizHighBookmark; }
            set
            {
                if (PRWizHighBookmark != value)
                {
                    PrePropertySet("PRWizHighBookmark", PRWizHighBookmark, value);
                    try { MyDHO.PRWizHighBookmark = value; }
                    finally { PostPropertySet("PRWizHighBookmark", value); }
                }
            }
        }

        /// <summary>The names (and accounts) of the hourly pay levels.</summary>
        public PayFieldData[] HourlyFields
        {
            get
            {
                if (m_hourlyFields == null)
                {
                    ReadPayFields();
                }
                return m_hourlyFields;
            }
        }

        /// <summary>The names (and accounts) of the salary pay levels.</summary>
        public PayFieldData[] SalaryFields
        {
            get
            {
                if (m_salaryFields == null)
                {
                    ReadPayFields();
                }
                return m_salaryFields;
            }
        }

        /// <summary>Employee fields with no description (free for a new field).</summary>
        public int AvailableEmployeeFields
        {
            get { return CountFreeFields(FirstEmployeeField, LastEmployeeField); }
        }

        /// <summary>Company fields with no description (free for a new field).</summary>
        public int AvailableCompanyFields
        {
            get { return CountFreeFields(FirstCompanyField, LastCompanyField); }
        }

        private int CountFreeFields(int first, int last)
        {
            int count = 0;
            for (int i = first; i <= last && i < Fields.Count; i++)
            {
                if (string.IsNullOrEmpty(Fields[i].Description))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Sets or clears, in the adjusted-gross bits of one field, the bit of another field (whether
        /// that other field is counted in the first one's gross).
        /// </summary>
        public void SetAdjustedBitForPayrollField(int fieldIndex, int otherFieldIndex, bool include)
        {
            Fields[fieldIndex].FieldsForGross[otherFieldIndex] = include;
        }

        /// <summary>
        /// Numbers the sequence of the fields in use 1, 2, 3... in their present order, employee and
        /// company part each on its own; fields not in use get 0.
        /// </summary>
        public void CompactFieldOrder()
        {
            CompactFieldOrder(FirstEmployeeField, LastEmployeeField);
            CompactFieldOrder(FirstCompanyField, LastCompanyField);
        }

        private void CompactFieldOrder(int first, int last)
        {
            List<DefaultPayrollField> used = new List<DefaultPayrollField>();
            for (int i = first; i <= last && i < Fields.Count; i++)
            {
                if (string.IsNullOrEmpty(Fields[i].Description))
                {
                    if (Fields[i].Sequence != 0)
                    {
                        Fields[i].Sequence = 0;
                    }
                }
                else
                {
                    used.Add(Fields[i]);
                }
            }
            // Fields without a place yet (0) go after those that have one, in field order.
            List<DefaultPayrollField> ordered = new List<DefaultPayrollField>(used);
            ordered.Sort(delegate (DefaultPayrollField a, DefaultPayrollField b)
            {
                int sa = a.Sequence == 0 ? int.MaxValue : a.Sequence;
                int sb = b.Sequence == 0 ? int.MaxValue : b.Sequence;
                int c = sa.CompareTo(sb);
                return c != 0 ? c : used.IndexOf(a).CompareTo(used.IndexOf(b));
            });
            for (int i = 0; i < ordered.Count; i++)
            {
                if (ordered[i].Sequence != i + 1)
                {
                    ordered[i].Sequence = i + 1;
                }
            }
        }

        /// <summary>Reads the record again from the company.</summary>
        public void Load()
        {
            Load(Key);
            m_fields = null;
            m_hourlyFields = null;
            m_salaryFields = null;
        }

        public override void Save()
        {
            base.Save();
            if (m_hourlyFields != null || m_salaryFields != null)
            {
                WritePayFields();
            }
        }

        private void ReadPayFields()
        {
            PayFieldData[] hourly = NewPayFields();
            PayFieldData[] salary = NewPayFields();
            using (DbOperationContext operation = PRDefaultsDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT " + PayFieldColumns(false) + " FROM \"General_PR\" WHERE \"GUID\" = ?";
                AddParameter(command, DbType.Guid, MyDHO.Guid);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        int column = 0;
                        foreach (PayFieldData[] set in new PayFieldData[][] { hourly, salary })
                        {
                            for (int i = 0; i < NumberOfRateFields; i++)
                            {
                                set[i].Name = reader.IsDBNull(column) ? string.Empty : reader.GetValue(column).ToString().TrimEnd();
                                column++;
                                set[i].Account = reader.IsDBNull(column) ? 0u : Convert.ToUInt32(reader.GetValue(column));
                                column++;
                            }
                        }
                    }
                }
            }
            m_hourlyFields = hourly;
            m_salaryFields = salary;
        }

        private void WritePayFields()
        {
            using (DbOperationContext operation = PRDefaultsDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "UPDATE \"General_PR\" SET " + PayFieldColumns(true) + " WHERE \"GUID\" = ?";
                foreach (PayFieldData[] set in new PayFieldData[][] { HourlyFields, SalaryFields })
                {
                    foreach (PayFieldData field in set)
                    {
                        AddParameter(command, DbType.String, field.Name ?? string.Empty);
                        AddParameter(command, DbType.Int64, (long)field.Account);
                    }
                }
                AddParameter(command, DbType.Guid, MyDHO.Guid);
                command.ExecuteNonQuery();
            }
        }

        private static PayFieldData[] NewPayFields()
        {
            PayFieldData[] fields = new PayFieldData[NumberOfRateFields];
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = new PayFieldData(string.Empty, 0);
            }
            return fields;
        }

        private static string PayFieldColumns(bool forUpdate)
        {
            List<string> columns = new List<string>();
            foreach (string set in new string[] { "Hourly", "Salary" })
            {
                for (int i = 0; i < NumberOfRateFields; i++)
                {
                    columns.Add(string.Format("\"{0}Fields{1:00}\"{2}", set, i, forUpdate ? " = ?" : string.Empty));
                    columns.Add(string.Format("\"{0}Acnt{1:00}\"{2}", set, i, forUpdate ? " = ?" : string.Empty));
                }
            }
            return string.Join(", ", columns.ToArray());
        }

        private static void AddParameter(IDbCommand command, DbType type, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.DbType = type;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
