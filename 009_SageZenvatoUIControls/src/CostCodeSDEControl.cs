/*
 * Drop-down entry control for cost codes, built on EntitySDE. It supplies the MiniCostCode list,
 * an existence test, an ID lookup and the cost code window that the base class's overridden hooks
 * use. The constructor sets up three columns. OnValueNeeded puts the inactive cue into the third
 * column, which has no caption, for inactive cost codes.
 */
using System;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for CostCodeSDEControl.
	/// </summary>
	[ DesignTimeVisible(true) ] 
	public class CostCodeSDEControl : EntitySDE
	{

		public CostCodeSDEControl() : base (new MiniCostCode())
		{
			DropBoxSize = new System.Drawing.Size(492, 190);
            MaxLength = 20;

            AddColumn("colID", "ID", true, 111);
			AddColumn("colDescription", "Description", true, 211);
			// This column has an empty caption. OnValueNeeded below overwrites its cell value with
			// the inactive cue for inactive cost codes.
			AddColumn("colIsInactive", "", false, 111);

			SortEnabled = false;
			EditEnabled = false;

		}
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);
            // Only the colIsInactive column is changed here. The base call has already set
            // e.Value, and that value is kept for active cost codes and for elements that are not
            // MiniCostCode.
            if (e.ColumnIndex == Columns["colIsInactive"].Index)
            {
                MiniCostCode mcc = e.DataElement as MiniCostCode;
                if (mcc != null && mcc.Inactive)
                {
                    e.Value = s_inactiveCue;
                }
            }
        }
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            LaunchUnmanagedWindow.LaunchCostCodesWindow(new string[]{ID}, modal);
        }
		protected override bool ItemExistsInDatabase(string entry)
		{
            return MiniCostCode.DoesMiniCostCodeExist(entry);
		}
		/// <summary>
		/// Loads the record using the entry as its key and returns the stored ID. When no record
		/// exists, the exception is swallowed and an empty string comes back, so callers must read
		/// empty as not found.
		/// </summary>
		protected override string GetExistingID(string entry)
		{
			string retVal = string.Empty;
            MiniCostCode dataElem = new MiniCostCode();
			try
			{
				dataElem.Load(new KeyInfo<String>(entry));
				retVal = dataElem.ID;
			}
			catch(RecordNotFoundException e)
			{

			}
			return retVal;
		}
		/// <summary>
		/// Create a list of MiniCostCodes to reference for quick access.
		/// </summary>
		/// <returns>A list of MiniCostCodes</returns>
		protected override EntityList CreateDataSource()
		{
			return new MiniCostCodeList(true,false);
		}
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniCostCode.EnumFromPropertyName(propertyName);
        }
	}
}
