using System;
using dt = Sage.Zenvato.DataTypes;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI;
using dta = Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Class to handle a Tax Table SDE for nomenclature and other kinds of lookups
    /// </summary>
    [DesignTimeVisible(true)]
    public class ZenvatoTaxTableSDEControl : EntitySDE
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ZenvatoTaxTableSDEControl"/> class.
        /// </summary>
        public ZenvatoTaxTableSDEControl()
            : base(new MiniZenvatoTaxTable())
        {
            // MaxLength 8 caps how many characters can be typed as an ID or name.
            this.DropBoxSize = new Size(400, 190); 
            this.MaxLength = 8;
            
            this.AddColumn("colID", "ID", true, 111);
            this.AddColumn("colName", "Name", true, 211);
            this.AddColumn("colClassification", "Classification", true, 151);
            // OnValueNeeded finds this column by its name, colFilingStatus, so the name must stay
            // as it is.
            this.AddColumn("colFilingStatus", "FilingStatus", false, 151);

            ToolStripButton tmp = new ToolStripButton();
            tmp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tmp.ImageScaling = ToolStripItemImageScaling.None;
            // Silver pixels in the sort image draw as transparent.
            tmp.ImageTransparentColor = System.Drawing.Color.Silver;
            tmp.Name = "ClassSort";
            tmp.Text = "Sort";
            tmp.Size = new System.Drawing.Size(23, 22);
            tmp.Image = ResourceManager.Instance.GetImage("SDEClassSort", false);

            m_list.AddSortButton(tmp);

            this.EditEnabled = false;
        }
        #endregion

        #region Overridden base class items

        /// <summary>
        /// Launches the edit screen.
        /// </summary>
        /// <param name="ID">Primary key of the Item to load.</param>
        /// <param name="modal">Opens the window as a modal instance if true.</param>
        protected override void LaunchEditScreen(string ID, bool modal)
        {

            // The launcher takes an array of IDs, so a single record is wrapped in a one-element
            // array.
            LaunchUnmanagedWindow.LaunchZenvatoTaxTableWindow(new string[] { ID }, modal);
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
            return MiniZenvatoTaxTable.DoesMiniZenvatoTaxTableExist(entry);
        }

        /// <summary>
        /// Gets the existing ID.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns>string of the existing ID</returns>
        protected override string GetExistingID(string entry)
        {
            // An entry that matches no record yields an empty ID. Any other exception from Load
            // propagates.
            string ID = string.Empty;
            MiniZenvatoTaxTable mini = new MiniZenvatoTaxTable();
            try
            {
                mini.Load(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<String>(entry));
                ID = mini.ID;
            }
            catch (dta.RecordNotFoundException) { }
            return ID;
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <returns>MiniZenvatoTaxTableList as an EntityList</returns>
        protected override EntityList CreateDataSource()
        {
            return new MiniZenvatoTaxTableList(/* shareOnly */ true, false);
        }

        /// <summary>
        /// Enums from property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Enum of the MiniZenvatoTaxTable</returns>
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniZenvatoTaxTable.EnumFromPropertyName(propertyName);
        }

        /// <summary>
        /// Handles the <see cref="E:ValueNeeded"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Sage.SBD.ACS.Framework.UI.Controls.VirtualGridControllerValueEventArgs">VirtualGridControllerValueEventArgs</see> instance containing the event data.</param>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            // let the base class do it's thing
            base.OnValueNeeded(e);

            // are we dealing solely with the cell that holds the value?
            if (e.ColumnIndex == Columns["colFilingStatus"].Index &&
                e.DataElement is Sage.Zenvato.BusinessLogic.MiniZenvatoTaxTable &&
                e.Value != null)
            {
                // Base.OnValueNeeded has already set the raw value, which is replaced here with a
                // resource string. For example, a value X becomes the key "FilingStatus.X". Null
                // values are left as they are.
                e.Value = ResourceManager.Instance.GetString(string.Format("FilingStatus.{0}", e.Value.ToString(), false));
            }
        }
    }

    #endregion
}
