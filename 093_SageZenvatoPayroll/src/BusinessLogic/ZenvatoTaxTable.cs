using System;
using System.Collections;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// A payroll tax table that ships with the program (the ZenvatoTaxTable records of the global
    /// database): named like the user tax tables, the formula name followed by the year's two digits.
    /// </summary>
    public class ZenvatoTaxTable : MaintenanceBusinessObject
    {
        public ZenvatoTaxTable()
        {
        }

        public ZenvatoTaxTable(ZenvatoTaxTableDHO dho)
        {
            SetDHO(dho);
        }

        protected ZenvatoTaxTableDHO MyDHO
        {
            get { return (ZenvatoTaxTableDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return ZenvatoTaxTableDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new ZenvatoTaxTableDHO();
        }

        public string Name
        {
            get { return MyDHO.Name; }
        }

        public string Formula
        {
            get { return MyDHO.Formula; }
        }

        /// <summary>The formula text of the shipped table of the formula for the year, null when there is none.</summary>
        public static string GetFormulaStringByName(string formulaName, uint year)
        {
            using (DbOperationContext operation = ZenvatoTaxTableDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"Formula\" FROM \"ZenvatoTaxTable\" WHERE \"Name\" = ?";
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.String;
                parameter.Value = UserTaxTable.CreateFullFormulaName(formulaName, year);
                command.Parameters.Add(parameter);
                object formula = command.ExecuteScalar();
                return (formula == null || formula is DBNull) ? null : formula.ToString();
            }
        }

        /// <summary>The formula names of the shipped tax tables (each once, without the year).</summary>
        public static ArrayList GetUniqueTaxNames()
        {
            ArrayList names = new ArrayList();
            using (DbOperationContext operation = ZenvatoTaxTableDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"Name\" FROM \"ZenvatoTaxTable\"";
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.IsDBNull(0) ? string.Empty : reader.GetValue(0).ToString().TrimEnd();
                        if (name.Length >= 2 && char.IsDigit(name[name.Length - 1]) && char.IsDigit(name[name.Length - 2]))
                        {
                            name = name.Substring(0, name.Length - 2);
                        }
                        name = name.Trim();
                        if (name.Length != 0 && !names.Contains(name))
                        {
                            names.Add(name);
                        }
                    }
                }
            }
            return names;
        }
    }
}
