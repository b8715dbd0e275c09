/*
 * Describes one inventory item that cannot be saved, as an error-level validation problem with a
 * message chosen by the kind of failure. The constructor checks the entity, records the type, and
 * builds the message from the item's ID and class through GenerateMessage.
 */
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;


namespace Sage.Zenvato.BusinessLogic
{
    public class ValidationProblemInventoryItem : ValidationProblem
    {
        public enum InventoryItemValidationType
        {
            SalesAcct_InvalidAccount,
            InventoryAcct_InvalidAccount,
            COGS_InvalidAccount,
            InvalidSalesTaxType
        }

        public ValidationProblemInventoryItem(MaintenanceBusinessObject maintenanceEntity, string itemClass, InventoryItemValidationType type)
        {
            // The null check must come first because the message reads maintenanceEntity.ID.
            Helpers.CheckForNullReference(maintenanceEntity, "maintenanceEntity");
            ProblemType = type;
            this.Result = ValidationResult.Error;
            this.Object = maintenanceEntity;
            this.Message = GenerateMessage(type, maintenanceEntity.ID, itemClass);
        }

        /// <summary>
        /// The three account failures put the item class in the message, while the tax-type failure
        /// uses only the item ID. A value outside the four listed types, such as an integer cast to
        /// the enum, matches no case and gives an empty message.
        /// </summary>
        private string GenerateMessage(InventoryItemValidationType type, string itemID, string itemClass)
        {
            string resultMessage = string.Empty;

            switch (type)
            {
                case InventoryItemValidationType.SalesAcct_InvalidAccount:
                    resultMessage = string.Format("Cannot save Inventory item {0}. The item type {1} requires an existing, active Sales Account.", itemID, itemClass);
                    break;
                case InventoryItemValidationType.InventoryAcct_InvalidAccount:
                    resultMessage = string.Format("Cannot save Inventory item {0}. The item type {1} requires an existing, active Inventory Account.", itemID, itemClass);
                    break;
                case InventoryItemValidationType.COGS_InvalidAccount:
                    resultMessage = string.Format("Cannot save Inventory item {0}. The item type {1} requires an existing, active Cost of Goods Sold Account.", itemID, itemClass);
                    break;
                case InventoryItemValidationType.InvalidSalesTaxType:
                    resultMessage = string.Format("Cannot save Inventory item {0}. The item requires a valid Tax Type.", itemID);
                    break;
            }
            return resultMessage;
        }

        /// <summary>
        /// Set by the constructor and left writable, so callers can tell which of the four failures
        /// produced the message without parsing its text.
        /// </summary>
        public InventoryItemValidationType ProblemType
        {
            get
            {
                return m_problemType;
            }
            set
            {
                m_problemType = value;
            }
        }

        #region private membets
        private InventoryItemValidationType m_problemType;
        #endregion
    }
}
