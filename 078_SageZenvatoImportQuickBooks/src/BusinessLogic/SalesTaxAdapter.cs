/*
 * Turns one inventory item row that stands for a sales tax group into a saved sales tax code,
 * filling its authority slots from the group's member rows, which are found by key in the same
 * inventory item table.
 */
using System;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public class SalesTaxAdapter
    {
        /// <summary>
        /// Caps how many authority slots are filled from a group.
        /// </summary>
        private static readonly int MAX_AUTHORITIES_PER_GROUP = 5;

        public static bool CreateTaxCode(InventoryItemDataSet.InventoryItemRow row, DataTable inventoryItemTable)
        {
            // remove unallowed characters from tax code names

            bool res = true;

            SalesTaxCode taxcode = new SalesTaxCode();
            taxcode.SkipPropertyLevelValidation = true;

            string name = ZenvatoEntityAdapter.RemoveInvalidCharacter(row.Name);

            // The ID joins the cleaned name, "-" and the row key, with 30 passed as the length
            // limit.
            taxcode.ID = StringUtilities.AddSuffix(name, "-", row.Key, 30);
            taxcode.Description = StringUtilities.Head(row.Description.Trim(), 30).Trim();
            int count = 0;
            // A group with 7 members gives count 5, so the sixth and seventh members are never
            // linked.
            if (row.GroupCount > MAX_AUTHORITIES_PER_GROUP)
            {
                count = MAX_AUTHORITIES_PER_GROUP;
                // these are truncated
            }
            else
            {
                count = row.GroupCount;
            }
            // Slot i takes member i, so a member key not found in the table leaves that slot
            // empty.
            for (int i = 0; i < count; ++i)
            {
                string authorityKey = row.ArrayPartItems[i];
                DataRow[] drArrayAuthority = inventoryItemTable.Select("Key = " + authorityKey);
                if (drArrayAuthority.Length > 0)
                {
                    InventoryItemDataSet.InventoryItemRow authorityRow = (InventoryItemDataSet.InventoryItemRow)drArrayAuthority[0];
                    // all tax authorities are named at the time of export in a way that will match the tax authorities themselves
                    taxcode.SalesTaxAuthorities[i] = StringUtilities.AddSuffix(
                        authorityRow.Name, "-", authorityRow.Key, 8);
                }
            }
            // set default tax code as tax basis if no tax rates are given
            if (count == 0)
            {
                string name2 = ZenvatoEntityAdapter.RemoveInvalidCharacter(row.Name);
                // With no members, the code's own name and key fill slot 0, with the same suffix
                // form and limit of 8 used for member authorities.
                taxcode.SalesTaxAuthorities[0] = StringUtilities.AddSuffix(name2, "-", row.Key, 8);
            }

            ZenvatoEntityAdapter.TruncateStringProperties(taxcode);
            taxcode.TransactionAuditDescription = "Sales Tax Code: " + taxcode.ID;

            taxcode.Save();

            // res is never changed, so this returns true whenever Save does not throw.
            return res;
        }
    }
}
