using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Collections.Generic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class ZenvatoTaxTableModel : MaintenanceModel<ZenvatoTaxTable>
    {
        private ZenvatoTaxTable ZenvatoTaxTable
        {
            get
            {
                return this.Entity;
            }
        }

        /// <summary>
        /// ZenvatoTaxTableProperty.TaxTableID
        /// </summary>
        public override System.Enum IDPropertyEnum
        {
            get
            {
                return PropertyEnums.ZenvatoTaxTableProperty.TaxTableID;
            }
        }


        /// <summary>
        /// A list of all 12 TaxBracketModels for the entitity
        /// </summary>
        public virtual List<TaxBracketModel> ZenvatoTaxBracketModelList
        {
            get
            {
                // The list is rebuilt on every get, so each read returns new bracket models;
                // callers holding an earlier list keep their own instances, all bound to the same
                // ZenvatoTaxTable entity.
                List<TaxBracketModel> TaxBracketModelList = new List<TaxBracketModel>(NumberTaxBrackets);
                for (int ii = 0; ii < NumberTaxBrackets; ii++)
                {
                    // The loop index is the bracket position, 0 through 11, passed to each
                    // ZenvatoTaxBracketModel.
                    TaxBracketModelList.Add(new ZenvatoTaxBracketModel(ZenvatoTaxTable, ii));
                }

                return TaxBracketModelList;
            }
        }

        /// <summary>
        /// Sets both the list capacity and the loop bound, so the brackets always number twelve.
        /// </summary>
        private const int NumberTaxBrackets = 12;

        /// <summary>
        /// Constructor
        /// </summary>
        public ZenvatoTaxTableModel()
        { }

        /// <summary>
        /// Create our Entity
        /// </summary>
        protected override ZenvatoTaxTable CreateEntity()
        {
            // A new table starts from ZenvatoTaxTable.DefaultDHO rather than empty.
            return new ZenvatoTaxTable(ZenvatoTaxTable.DefaultDHO);
        }

        /// <summary>
        /// Checks whether a tax table with the supplied id exists.
        /// </summary>
        /// <returns>True if the tax table exists; otherwise false.</returns>
        public override bool EntityExists(string id)
        {
            return ZenvatoTaxTable.DoesZenvatoTaxTableExist(id);
        }

    }
}
