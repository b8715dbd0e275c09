using System;
using System.Collections;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The user tax tables as the payroll setup (093) finds and writes them. A table's name is the
    /// formula name followed by the two digits of its payroll year ("FIT 24"); each year has its own
    /// table of a formula.
    /// </summary>
    public partial class UserTaxTable
    {
        /// <summary>The longest tax table ID the company holds.</summary>
        private const int MaxIdLength = 8;

        public FormulaClassification Classification
        {
            get { return MyDHO.Classification; }
            set
            {
                if (!Equals(Classification, value))
                {
                    PrePropertySet("Classification", Classification, value);
                    try { MyDHO.Classification = value; }
                    finally { PostPropertySet("Classification", value); }
                }
            }
        }

        /// <summary>The stored name of a formula's table for a payroll year.</summary>
        public static string CreateFullFormulaName(string formulaName, uint year)
        {
            return string.Format("{0} {1:00}", (formulaName ?? string.Empty).Trim(), year % 100);
        }

        /// <summary>The formula name without the year digits of a stored table name.</summary>
        private static string BaseFormulaName(string fullName)
        {
            string name = (fullName ?? string.Empty).TrimEnd();
            if (name.Length >= 2 && char.IsDigit(name[name.Length - 1]) && char.IsDigit(name[name.Length - 2]))
            {
                name = name.Substring(0, name.Length - 2);
            }
            return name.Trim();
        }

        /// <summary>The table of the formula for the year, null when the company has none.</summary>
        public static UserTaxTable GetUserTaxTableByName(string formulaName, uint year)
        {
            object guid = Scalar("SELECT \"GUID\" FROM \"TaxTable\" WHERE \"Name\" = ?", CreateFullFormulaName(formulaName, year));
            if (guid == null || guid is DBNull)
            {
                return null;
            }
            UserTaxTable table = new UserTaxTable();
            table.Load(guid is Guid ? (Guid)guid : new Guid((byte[])guid));
            return table;
        }

        /// <summary>The formula text of the formula's table for the year, null when there is none.</summary>
        public static string GetFormulaStringByName(string formulaName, uint year)
        {
            object formula = Scalar("SELECT \"Formula\" FROM \"TaxTable\" WHERE \"Name\" = ?", CreateFullFormulaName(formulaName, year));
            return (formula == null || formula is DBNull) ? null : formula.ToString();
        }

        /// <summary>The formula names of the user tax tables (each once, without the year).</summary>
        public static ArrayList GetUniqueTaxNames()
        {
            ArrayList names = new ArrayList();
            using (DbOperationContext operation = UserTaxTableDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"Name\" FROM \"TaxTable\"";
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.IsDBNull(0) ? string.Empty : BaseFormulaName(reader.GetValue(0).ToString());
                        if (name.Length != 0 && !names.Contains(name))
                        {
                            names.Add(name);
                        }
                    }
                }
            }
            return names;
        }

        /// <summary>Deletes the user tax table of the ID (nothing when there is none).</summary>
        public static void DeleteUserTaxTable(string id)
        {
            object guid = Scalar("SELECT \"GUID\" FROM \"TaxTable\" WHERE \"ID\" = ?", id);
            if (guid == null || guid is DBNull)
            {
                return;
            }
            UserTaxTable table = new UserTaxTable();
            table.Load(guid is Guid ? (Guid)guid : new Guid((byte[])guid));
            table.Delete();
        }

        /// <summary>
        /// Gives the table the ID (cut to the longest the company holds); when another table has it,
        /// the end of the ID is replaced by a number (1, 2, ...) until it is free.
        /// </summary>
        public void GenerateUniqueId(string baseId)
        {
            string id = (baseId ?? string.Empty).Trim();
            if (id.Length > MaxIdLength)
            {
                id = id.Substring(0, MaxIdLength);
            }
            string candidate = id;
            for (int n = 1; IdExists(candidate); n++)
            {
                string suffix = n.ToString();
                candidate = id.Substring(0, Math.Min(id.Length, MaxIdLength - suffix.Length)) + suffix;
            }
            ID = candidate;
        }

        /// <summary>Checks the formula text: it may not be blank and its brackets must pair.</summary>
        public bool ValidateFormula(ValidationProblemList problems)
        {
            string formula = Formula ?? string.Empty;
            string message = null;
            if (formula.Trim().Length == 0)
            {
                message = "The formula is blank.";
            }
            else
            {
                int depth = 0;
                foreach (char c in formula)
                {
                    if (c == '(') depth++;
                    else if (c == ')' && --depth < 0) break;
                }
                if (depth != 0)
                {
                    message = "The brackets of the formula do not pair.";
                }
            }
            if (message != null)
            {
                problems.Add(new ValidationProblem(ValidationResult.Error, this, "Formula", message));
                return false;
            }
            return true;
        }

        private static bool IdExists(string id)
        {
            object found = Scalar("SELECT \"ID\" FROM \"TaxTable\" WHERE \"ID\" = ?", id);
            return found != null && !(found is DBNull);
        }

        private static object Scalar(string sql, string value)
        {
            using (DbOperationContext operation = UserTaxTableDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = sql;
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.String;
                parameter.Value = value ?? string.Empty;
                command.Parameters.Add(parameter);
                return command.ExecuteScalar();
            }
        }
    }
}
