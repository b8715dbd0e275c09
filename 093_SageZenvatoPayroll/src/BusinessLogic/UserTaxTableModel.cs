/*
 * Provides the maintenance model for user tax tables, keyed by the tax table number property. New
 * entities are created from UserTaxTable.DefaultDHO, and existence checks go through
 * UserTaxTable.DoesUserTaxTableExist. The current entity is exposed to callers as twelve bracket
 * models, one per bracket index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Sage.Zenvato.API;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.BusinessLogic.Security;
using Sage.Zenvato.DataAccess.BusinessLogic.LocalDB;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Diagnostics;
using Sage.Zenvato.Globalization.Extensions;
using Sage.Zenvato.Infrastructure;
using Sage.Zenvato.Payroll.InterfaceLogic;
using Sage.DALRONO.RALNONO.Framework.Globalization;
using Sage.DALRONO.RALNONO.Framework.Globalization.Localization;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class UserTaxTableModel : MaintenanceModel<UserTaxTable>
    {
        public UserTaxTableModel() { }
        public override Enum IDPropertyEnum
        {
            get { return PropertyEnums.UserTaxTableProperty.TaxTableNumber; }
        }
        private UserTaxTable UserTaxTable
        {
            get { return Entity; }
        }
        /// <summary>
        /// Builds a new list on every read. Each model is given the current entity and a bracket
        /// index from 0 through 11, so the list always has twelve items. Adding or removing items
        /// changes only the returned list, not this model.
        /// </summary>
        public virtual List<TaxBracketModel> UserTaxBracketModelList
        {
            get
            {
                var userTaxBracketModelList = new List<TaxBracketModel>(NumberTaxBrackets);
                for (var i = 0; i < NumberTaxBrackets; i++)
                {
                    userTaxBracketModelList.Add(new UserTaxBracketModel(UserTaxTable, i));
                }
                return userTaxBracketModelList;
            }
        }

        protected override UserTaxTable CreateEntity()
        {
            return new UserTaxTable(UserTaxTable.DefaultDHO);
        }
        public override bool EntityExists(string id)
        {
            return UserTaxTable.DoesUserTaxTableExist(id);
        }
        private const int NumberTaxBrackets = 12;
    }
}
