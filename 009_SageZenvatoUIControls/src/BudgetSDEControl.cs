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
	/// Summary description for BudgetSDEControl.
	/// </summary>
	[ DesignTimeVisible(true) ]
	public class BudgetSDEControl : Sage.Zenvato.UI.Controls.EntitySDE
	{
		public BudgetSDEControl() : base(new MiniBudget())
		{
			// Only the width changes; the height the base already set is kept.
			DropBoxSize = new System.Drawing.Size(400, DropBoxSize.Height);
            // Budget IDs may be up to 30 characters, longer than the other lookups allow.
            MaxLength = 30;

            AddColumn("colID", "ID", true, 111);
			AddColumn("colDescription", "Description", true, 211);

            EditEnabled = false;
		}

        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniBudget.DoesMiniBudgetExist(entry);
        }

        protected override string GetExistingID(string entry)
		{
			// Empty when no budget matches; otherwise the ID as stored, with its letter case.
			string retVal = string.Empty;
			MiniBudget dataElem = new MiniBudget();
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
		/// Create the data source object to delegate to.
		/// </summary>
		/// <returns></returns>
        protected override EntityList CreateDataSource()
		{
			return new MiniBudgetList(true,false);
		}
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniBudget.EnumFromPropertyName(propertyName);
        }
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            // The window takes an array of IDs; one is passed.
            LaunchUnmanagedWindow.LaunchBudgetsWindow(new string[]{ID}, modal);
        }
		/// <summary>
		/// Get the boolean value if there is a match in the database
		/// </summary>
		public bool hasMatch
		{
			get
			{
				// Queries the database with the current Text on every read.
				return ItemExistsInDatabase(Text);
			}
		}
		/// <summary>
		/// If you have an exact match.  You may need to hide an unneccessary popup, even with ShowDropOnEmpty.
		/// </summary>
        public void HideList()
        {
            // Closes the drop list with the Cancel reason.
            m_list.Hide(Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls.SageDropControlHostClosedReason.Canceled);
        }
	}
}
