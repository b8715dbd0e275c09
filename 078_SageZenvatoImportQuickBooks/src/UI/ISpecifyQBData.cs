/*
 * Exposes the QuickBooks data-type checkboxes and the resulting ConversionWizard selection, so
 * callers can read the user's choices through this interface.
 */
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    public interface ISpecifyQBData
    {
        CheckBox CustomersCheckBox { get; }

        CheckBox VendorsCheckBox { get; }

        CheckBox EmployeesCheckBox { get; }

        CheckBox InventoryItemsCheckBox { get; }

        CheckBox JobsCheckBox { get; }

        ConversionWizard.QBDataSelection DataSelected { get; }
    }
}
