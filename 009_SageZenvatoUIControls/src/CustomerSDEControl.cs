/*
 * Drop-down entry control for customers, built on EntitySDE. It supplies the MiniCustomer list, an
 * existence test, an ID lookup and the customer window that the overridden hooks of the base class
 * use. Inactive customers show the inactive cue where the phone number would be.
 */
using System;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for CustomerSDEControl.
	/// </summary>
	[ DesignTimeVisible(true) ]
	public class CustomerSDEControl : EntitySDE
	{
		#region Constructors
		public CustomerSDEControl() : base(new MiniCustomer())
		{
			DropBoxSize = new System.Drawing.Size(438, 190);
            MaxLength = 20;

            AddColumn("colID", "ID", true, 135);
			AddColumn("colDescription", "Description", true, 206);
            AddColumn("colPhone", "PhoneNumber", false, 80);
			
            EditEnabled = false;
		}
		#endregion

        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);
            // For inactive customers, the phone number cell shows the inactive cue instead. Active
            // rows, and elements that are not MiniCustomer, keep the value the base call produced.
            if (e.ColumnIndex == Columns["colPhone"].Index)
            {
                MiniCustomer mc = e.DataElement as MiniCustomer;
                if (mc != null && mc.Inactive)
                {
                    e.Value = s_inactiveCue;
                }
            }
        }
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            LaunchUnmanagedWindow.LaunchCustomerWindow(new string[]{ID}, modal);
        }
        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniCustomer.DoesMiniCustomerExist(entry);
        }
        /// <summary>
        /// Returns the ID as stored for the record found by the entry. It returns an empty string
        /// when the lookup throws RecordNotFoundException, which is caught and ignored.
        /// </summary>
        protected override string GetExistingID(string entry)
        {
            string retVal = string.Empty;
            MiniCustomer dataElem = new MiniCustomer();
            try
            {
                // Unlike the other entity lookups alongside it, Load is given the raw entry string
                // rather than a KeyInfo wrapper.
                dataElem.Load(entry);
                retVal = dataElem.ID;
            }
            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException e)
            {

            }
            return retVal;
        }

        protected override EntityList CreateDataSource()
        {
            return new MiniCustomerList(true, false);
        }
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniCustomer.EnumFromPropertyName(propertyName);
        }
    }
}
