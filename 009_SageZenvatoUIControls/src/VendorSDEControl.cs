using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Lookup box for suppliers, built on a MiniVendor and showing ID, description and phone
    /// number.
    /// </summary>
    [DesignTimeVisible(true)]
	public class VendorSDEControl : EntitySDE
	{
        public VendorSDEControl() : base(new MiniVendor())
        {
            // The drop-down is 402 wide against column widths of 136 + 249 = 385 for the two
            // columns passed true.
            DropBoxSize = new Size( 402, 190 );
            // Typed entries are capped at 20 characters.
            MaxLength = 20;		
            AddColumn("colID", "ID", true, 136);
            AddColumn("colDescription", "Description", true, 249);
            AddColumn("colPhoneNumber", "PhoneNumber", false, 156);
            // Set last, after all columns are added.
            EditEnabled = false;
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
            if( e.ColumnIndex == Columns["colPhoneNumber"].Index )
            {       
                // The as cast yields null for rows of any other type, and those rows keep the base
                // value.
                MiniVendor v = e.DataElement as MiniVendor;
                if( (v != null) && v.Inactive )    
                {
                    // Inactive vendors show the inactive cue in place of their phone number;
                    // active vendors keep the number.
                    e.Value = s_inactiveCue;
                }
            }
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
            LaunchUnmanagedWindow.LaunchVendorWindow( new string[] { ID }, modal );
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
            return MiniVendor.DoesMiniVendorExist( entry );
        }

        /// <summary>
        /// This function is called whenever the autocomplete feature identifies the entry that was typed in.  The autocomplete
        /// uses description to match the user input and retrieves the ID for that item.  From here you need to return the ID to the 
        /// caller.
        /// </summary>
        /// <param name="entry">the entry whose ID we need to discover</param>
        protected override string GetExistingID( string entry )
        {
            // Stays empty when no vendor matches the entry.
            string id = string.Empty;
            MiniVendor mv = new MiniVendor();
            try
            {
                // Load throws RecordNotFoundException when nothing matches; it is caught so the
                // method returns the empty ID.
                mv.Load(entry);
                id = mv.ID;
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
            return new MiniVendorList( true, false );
        }

        /// <summary>
        /// Get the EnumType from the name of the property in the business object.  This is required
        /// by the sorting capabilities.
        /// </summary>
        /// <param name="propertyName">name of the property bound to a column on the grid</param>
        /// <returns>the enumerated type for the property.</returns>
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniVendor.EnumFromPropertyName(propertyName);
        }
    }
}
