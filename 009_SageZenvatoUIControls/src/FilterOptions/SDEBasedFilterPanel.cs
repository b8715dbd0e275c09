/*
 * Extends the text-based filter panel with a hook for SDE lookups: InitializePanel runs the base
 * setup and then calls SetSDEControlType, which does nothing here and is left for subclasses to
 * override. The static SetSDEControl maps an SDEFilterPanelTypes value to a concrete EntitySDE
 * subclass and places it in a given TableLayoutPanel cell. It then applies one fixed set of
 * display, editing and tab settings, so every caller gets identically configured controls.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;

#endregion

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
  /// <summary>
  /// Panel Class that has an SDE as the from/to control
  /// </summary>
  [ToolboxItem(false)]
  public partial class SDEBasedFilterPanel : TextBasedFilterPanel
  {
    #region Methods

    /// <summary>
    /// Method to set the SDE Control
    /// </summary>
    /// <param name="sdeType">the SDE Type if exist</param>
    /// <param name="tableLayoutPanel">the table layout panel</param>
    /// <param name="sdeCtrl">the SDE Control that will be returned</param>
    /// <param name="col">the column number</param>
    /// <param name="row">the row number</param>
    /// <param name="name">the name of the sde control</param>
    /// <param name="tabIndex">the tab index</param>
    public static void SetSDEControl(SDEFilterPanelTypes sdeType, TableLayoutPanel tableLayoutPanel, out EntitySDE sdeCtrl, int col, int row, string name, int tabIndex)
    {
      // The out parameter must be assigned on every path, so it starts as null; a type value not
      // listed in the switch leaves it null when the configuration steps below run.
      sdeCtrl = null;

      switch (sdeType)
      {
        case SDEFilterPanelTypes.Account:
          {
            sdeCtrl = new AccountSDEControl();
            break;
          }
        case SDEFilterPanelTypes.CostCode:
          {
            sdeCtrl = new CostCodeSDEControl();
            break;
          }
        case SDEFilterPanelTypes.Customer:
          {
            sdeCtrl = new CustomerSDEControl();
            break;
          }
        case SDEFilterPanelTypes.Employee:
          {
            sdeCtrl = new EmployeeSDEControl();
            break;
          }
        case SDEFilterPanelTypes.InventoryItem:
          {
            sdeCtrl = new InventoryItemSDEControl();
            break;
          }
        case SDEFilterPanelTypes.Job:
          {
            sdeCtrl = new JobSDEControl();
            break;
          }
        case SDEFilterPanelTypes.Phase:
          {
            sdeCtrl = new PhaseSDEControl();
            break;
          }
        case SDEFilterPanelTypes.Vendor:
          {
            sdeCtrl = new VendorSDEControl();
            break;
          }
        case SDEFilterPanelTypes.ActivityItem:
          {
            // The three item cases share one control class and differ only in the item types added
            // to the include list: ActivityItem adds Activity, ChargeItem adds Charge, and
            // ActivityChargeItem adds both.
            InventoryItemTypeList inventoryItemTypesToInclude = new InventoryItemTypeList();
            inventoryItemTypesToInclude.InventoryItemTypesToInclude.Add(InventoryItemType.Activity);
            sdeCtrl = new InventoryClassItemSDEControl(inventoryItemTypesToInclude);
            break;
          }
        case SDEFilterPanelTypes.ChargeItem:
          {
            InventoryItemTypeList inventoryItemTypesToInclude = new InventoryItemTypeList();
            inventoryItemTypesToInclude.InventoryItemTypesToInclude.Add(InventoryItemType.Charge);
            sdeCtrl = new InventoryClassItemSDEControl(inventoryItemTypesToInclude);
            break;
          } 
        case SDEFilterPanelTypes.ActivityChargeItem:
          {
            InventoryItemTypeList inventoryItemTypesToInclude = new InventoryItemTypeList();
            inventoryItemTypesToInclude.InventoryItemTypesToInclude.Add(InventoryItemType.Activity);
            inventoryItemTypesToInclude.InventoryItemTypesToInclude.Add(InventoryItemType.Charge); 
            sdeCtrl = new InventoryClassItemSDEControl(inventoryItemTypesToInclude);
            break;
          }
        case SDEFilterPanelTypes.SalesRep:
          {
            sdeCtrl = new SalesRepSDEControl();
            break;
          }

        case SDEFilterPanelTypes.CashAccount:
          {
            sdeCtrl = new CashAccountSDEControl();
            break;
          }
        case SDEFilterPanelTypes.SalesTax:
          {
            sdeCtrl = new SalesTaxCodeSDEControl();
            break;
          }
      }

      // The control is added at cell (col, row) before its properties are set, and the settings
      // that follow are the same whichever type the switch created.
      tableLayoutPanel.Controls.Add(sdeCtrl, col, row);
      sdeCtrl.SortEnabled = true;
      sdeCtrl.EditEnabled = true;
      sdeCtrl.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
      // These four editing-control properties are set to their no-grid values: a null grid, empty
      // formatted text, row index -1 and no pending value change.
      sdeCtrl.EditingControlDataGridView = null;
      sdeCtrl.EditingControlFormattedValue = "";
      sdeCtrl.EditingControlRowIndex = -1;
      sdeCtrl.EditingControlValueChanged = false;
      sdeCtrl.Margin = new Padding(0, 0, 0, 0);
      sdeCtrl.Name = name;
      sdeCtrl.PromptStyle = Sage.DALRONO.RALNONO.Framework.UI.Controls.PromptVisibilityStyle.Unfocused;
      sdeCtrl.TabIndex = tabIndex;
      // TabIndex is stored but TabStop is false, so keyboard tabbing skips the control; with
      // CausesValidation false, moving focus to it does not trigger validation of the control
      // being left.
      sdeCtrl.TabStop = false;
      sdeCtrl.CausesValidation = false;
    }

    #endregion

    #region Interface Methods

    protected override void InitializePanel()
    {
      // Base initialization finishes before a subclass's SetSDEControlType override runs, so the
      // override sees a fully set-up panel.
      base.InitializePanel();
      SetSDEControlType();
    }

    /// <summary>
    /// Sets the SDE Control for the Filter Panel
    /// </summary>
    protected virtual void SetSDEControlType()
    {

    }

    #endregion

  }
}
