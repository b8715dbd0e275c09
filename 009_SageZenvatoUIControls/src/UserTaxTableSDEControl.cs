using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Lookup box for payroll tax tables, built on a MiniUserTaxTable and showing its records in a
    /// four-column drop-down grid.
    /// </summary>
    [DesignTimeVisible(true)]
    public class UserTaxTableSDEControl : EntitySDE
    {
        public UserTaxTableSDEControl() : base(new MiniUserTaxTable())
        {
            // The drop-down is 400 wide, while the three columns passed true take 111 + 211 + 151
            // = 473.
            DropBoxSize = new Size( 400, 190 );
            // Typed entries are capped at 8 characters.
            MaxLength = 8;		
            AddColumn("colID", "ID", true, 111);
            AddColumn("colName", "Name", true, 211);
            AddColumn("colClassification", "Classification", true, 151);
            AddColumn("colFilingStatus", "FilingStatus", false, 151);

            // The sort button is fully set up here before the list takes it, so its image and size
            // are already in place when added.
            ToolStripButton buttonSort = new ToolStripButton();
            buttonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            buttonSort.ImageScaling = ToolStripItemImageScaling.None;
            buttonSort.ImageTransparentColor = Color.Silver;
            buttonSort.Name = "ClassSort";
            buttonSort.Text = "Sort";
            buttonSort.Size = new System.Drawing.Size(23, 22);
            buttonSort.Image = ResourceManager.Instance.GetImage("SDEClassSort", false);
            m_list.AddSortButton( buttonSort );

            // Set after the columns and the sort button exist, as the last step of construction.
            EditEnabled = false;
        }

        /// <summary>
        /// This function is called when the edit button is clicked on the SDE. This function should be 
        /// overhridden to launch the edit screen for the entity based on the ID passed in.
        /// </summary>       
        /// <param name="ID">the ID of the entry to be edited.</param>
        /// <param name="modal">whether the launched window should be modal</param>
        protected override void LaunchEditScreen( string ID, bool modal )
        {
            // The launcher takes an array of IDs, so the single ID is wrapped in a one-element
            // array.
            LaunchUnmanagedWindow.LaunchUserTaxTableWindow( new string[] {ID}, modal );
        }

        /// <summary>
        /// This function is called to determine whether the item specified exists in the database.  This
        /// function is called by Validating to determine whether the item specified by the user
        /// exists in the database.
        /// </summary>
        /// <param name="entry">the text entered into the SDE</param>
        /// <returns>a bool representing whether the item specified by the entry exists in the database</returns>
        protected override bool ItemExistsInDatabase( string entry )
        {
            return MiniUserTaxTable.DoesMiniUserTaxTableExist( entry );
        }

        /// <summary>
        /// This function is called whenever the autocomplete feature identifies the entry that was typed in.  The autocomplete
        /// uses description to match the user input and retrieves the ID for that item.  From here you need to return the ID to the 
        /// caller.
        /// </summary>
        /// <param name="entry">the entry whose ID we need to discover</param>
        protected override string GetExistingID( string entry )
        {
            // Stays empty when no record matches the entry, so callers get an empty ID rather than
            // an exception.
            string id = string.Empty;
            MiniUserTaxTable mutt = new MiniUserTaxTable();
            try
            {
                // Load throws RecordNotFoundException when nothing matches; that case falls
                // through to return the empty ID.
                mutt.Load(new KeyInfo<String>(entry));
                id = mutt.ID;
            }
            catch(RecordNotFoundException)
            {
                //This error is not critical and will not show to the user.
            }
            return id;
        }

        /// <summary>
        /// This factory function creates a serializable list that contains ONLY Active records of the type attached to this particular SDE
        /// </summary>
        /// <returns>an EntityList containing only the active records</returns>
        protected override EntityList CreateDataSource()
        {
            return new MiniUserTaxTableList( true, false );
        }

        /// <summary>
        /// Get the EnumType from the name of the property in the business object.  This is required
        /// by the sorting capabilities.
        /// </summary>
        /// <param name="propertyName">name of the property bound to a column on the grid</param>
        /// <returns>the enumerated type for the property.</returns>
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniUserTaxTable.EnumFromPropertyName(propertyName);
        }

        /// <summary>
        /// Used to do any fancy value appending in the grid after it has re-binded to the
        /// datasource.
        /// </summary>
        /// <param name="e">provides the references to the object holding the data for the
        /// row as well as the value you want to proivde as the cell result.</param>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded (e);
        
            // The column is found by its key, so this key must match the one given to AddColumn in
            // the constructor.
            if( e.ColumnIndex == Columns["colFilingStatus"].Index )  //Filing Status
            {
                // Null values and rows that are not MiniUserTaxTable keep whatever the base class
                // supplied.
                if( ( e.DataElement is MiniUserTaxTable ) && ( e.Value != null ) )
                {
                    e.Value = ResourceManager.Instance.GetString(string.Format("FilingStatus.{0}",e.Value.ToString(), false ));
                }
            }
        }
    }

}
