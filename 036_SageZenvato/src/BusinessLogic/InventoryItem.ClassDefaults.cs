using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class InventoryItem
    {
        /// <summary>
        /// Set by 012's download before it fills a new or changed item from the online service,
        /// so the item is checked as an entered one would be.
        /// </summary>
        public bool ForceCustomValidation { get; set; }

        /// <summary>
        /// Sets the item class together with that class's defaults from the inventory defaults
        /// (its sales, inventory and cost-of-sales accounts and costing method).
        /// </summary>
        public InventoryItemType ClassAndDefaults
        {
            get { return Class; }
            set
            {
                Class = value;
                ItemClassDefaultData[] defaults = InvDefaults.Instance.DefaultItem;
                if (defaults == null)
                    return;
                foreach (ItemClassDefaultData classDefaults in defaults)
                {
                    if (classDefaults != null && classDefaults.ClassType == value)
                    {
                        SaleAcctRecordNumber = classDefaults.DefaultGLAccountNumber[0];
                        InvAcctRecordNumber = classDefaults.DefaultGLAccountNumber[1];
                        COGSAcctRecordNumber = classDefaults.DefaultGLAccountNumber[2];
                        CostMethod = (int)classDefaults.DefaultCosting;
                        break;
                    }
                }
            }
        }
    }
}
