/*
 * Drop-down entry control for jobs, built on EntitySDE. It supplies the MiniJob list, an existence
 * test, an ID lookup and the job window that the overridden hooks use. The third column has no
 * caption and shows either the inactive cue for inactive jobs or the job's active-from date.
 */
using System;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for JobSDEControl.
	/// </summary>
	[
	System.ComponentModel.DesignTimeVisible(true)
	]
	public class JobSDEControl : Sage.Zenvato.UI.Controls.EntitySDE
	{
		public JobSDEControl() : base(new MiniJob())
		{
			DropBoxSize = new System.Drawing.Size(442, 190);
            MaxLength = 20;

            AddColumn("colID", "ID", true, 132);
			AddColumn("colDescription", "Description", true, 159);
			AddColumn("colFromActiveDate", "", false, 137);

			SortEnabled = false;
			EditEnabled = false;
		}

        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);
            // Inactive status wins over the date, so an inactive job that has a From date still
            // shows the cue. An active job with no From date keeps whatever the base call set.
            // ToShortDateString formats the date by the current culture.
            if (e.ColumnIndex == Columns["colFromActiveDate"].Index) // Is the active date column.
            {
                MiniJob job = e.DataElement as MiniJob;
                if (job != null)
                {
                    if (job.Inactive)
                    {
                        e.Value = s_inactiveCue;
                    }
                    else if (job.ActiveDates.From.HasValue)
                    {
                        e.Value = job.ActiveDates.From.Value.ToShortDateString();
                    }
                }
            }
        }
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            LaunchUnmanagedWindow.LaunchJobWindow(new string[]{ID}, modal);
        }

        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniJob.DoesMiniJobExist(entry);
        }

        /// <summary>
        /// Returns the ID as stored for the job found by the entry key. An empty string means no
        /// record was found, because RecordNotFoundException is caught and ignored.
        /// </summary>
        protected override string GetExistingID(string entry)
		{
			string retVal = string.Empty;
			MiniJob dataElem = new MiniJob();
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
		protected override EntityList CreateDataSource()
		{
			return new MiniJobList(true,false);
		}
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniJob.EnumFromPropertyName(propertyName);
        }
    }
}
