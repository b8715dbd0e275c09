using System;
using System.ComponentModel;
using System.Drawing;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using dta = Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Class to handle an inventory item SDE for nomenclature lookups
    /// </summary>
    [DesignTimeVisible(true)]
    public class InventoryItemSDEControl : EntitySDE
    {
        #region Constructors
        private bool m_SuppressQtOnHandCalc;
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryItemSDEControl"/> class.
        /// </summary>
        public InventoryItemSDEControl()
            : base(new MiniInventoryItem())
        {
            // The preference is read once, in the constructor, so later changes do not affect
            // existing controls. It defaults to false.
            this.m_SuppressQtOnHandCalc = MachineUserPreferences.GetValue(
                PreferenceGroup.General, Preference.SuppressQtOnHandCalc, false);

            this.DropBoxSize = new Size(450, 190); 
            // MaxLength 20 caps how many characters can be typed.
            this.MaxLength = 20;

            this.AddColumn("colID", "ID", true, 111);
            this.AddColumn("colDescription", "Description", true, 211);
            // Cells in this column are filled in OnValueNeeded, not from the data element.
            this.AddColumn("colQOnHand", MiniInventoryItem.QuantityLabel, false, 111);

            System.Windows.Forms.DataGridViewTextBoxColumn column = (this.Columns["colQOnHand"] as System.Windows.Forms.DataGridViewTextBoxColumn);
            if (null != column)
            {
                // The inherited style is cloned so that right alignment applies to this column
                // alone and not to the shared style.
                System.Windows.Forms.DataGridViewCellStyle style = column.InheritedStyle.Clone();
                style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;

                System.Windows.Forms.DataGridViewTextBoxCell templateCell = column.CellTemplate as System.Windows.Forms.DataGridViewTextBoxCell;
                if (null == templateCell)
                {
                    column.CellTemplate = new System.Windows.Forms.DataGridViewTextBoxCell();
                }
                templateCell.Style = style;
            }

            this.EditEnabled = false;
        }
        #endregion

        #region Overridden base class items
        /// <summary>
        /// Handles the ValueNeeded event.
        /// </summary>
        /// <param name="e">The &lt;see cref="Sage.SBD.ACS.Framework.UI.Controls.VirtualGridControllerValueEventArgs"/&gt; instance containing the event data.</param>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            //let the base class do what it needs
            base.OnValueNeeded(e);

            // custom handling for our special columns
            if (e.ColumnIndex == this.Columns["colQOnHand"].Index)
            {
                // Elements that are not a MiniInventoryItem keep the value set by the base.
                MiniInventoryItem mini = e.DataElement as MiniInventoryItem;
                if (null != mini)
                {
                    // Inactive items show the cue and never trigger the quantity call. With
                    // suppression on, the base value stays. Otherwise the interop call runs on
                    // every request for this cell.
                    if (mini.Inactive)
                    {
                        e.Value = s_inactiveCue;
                    }
                    else if (this.m_SuppressQtOnHandCalc == false)
                    {
                        // get the quantity from specialized interop
                        e.Value = GeneralInterop.GetInventoryItemSDEQuantityOnHand(mini.ID);
                    }
                }
            }
        }
       
        /// <summary>
        /// Launches the edit screen.
        /// </summary>
        /// <param name="ID">Primary key of the Item to load.</param>
        /// <param name="modal">Opens the window as a modal instance if true.</param>
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            // The launcher takes an array of IDs, so one record is wrapped in a one-element array.
            LaunchUnmanagedWindow.LaunchInventoryItemWindow(new string[] { ID }, modal);
        }

        /// <summary>
        /// Checks if an item exists in database.
        /// </summary>
        /// <param name="entry">either ID or nomenclature</param>
        /// <returns>
        /// true if found.
        /// </returns>
        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniInventoryItem.DoesMiniInventoryItemExist(entry);
        }

        /// <summary>
        /// Gets the existing ID.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns>
        /// ID of the existing field
        /// </returns>
        protected override string GetExistingID(string entry)
        {
            // An entry that matches no record yields an empty ID. Any other exception from Load
            // propagates.
            string ID = string.Empty;
            MiniInventoryItem mini = new MiniInventoryItem();
            try
            {
                mini.Load(entry);
                ID = mini.ID;
            }
            catch (dta.RecordNotFoundException) { }

            return ID;
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <returns>MiniInventoryItemList as an EntityList</returns>
        protected override EntityList CreateDataSource()
        {
            return new MiniInventoryItemList(/* shareOnly */ true, false);
        }

        /// <summary>
        /// Enums from property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Enum of the MiniInventoryItem</returns>
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniInventoryItem.EnumFromPropertyName(propertyName);
        }
        #endregion
    }
}
