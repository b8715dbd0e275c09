/*
 * Drop-down selector for phases that lists ID, description and an inactive marker for each phase.
 * The constructor sets up the drop box and its three columns. OnValueNeeded fills the third
 * column, and only for phases flagged inactive. The remaining overrides plug phase data into the
 * base control: existence checks, ID lookup through a load that swallows a missing record, the
 * list used as data source, property-name mapping and the unmanaged edit window.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Peach = Sage.Zenvato;
using PeachBL = Sage.Zenvato.BusinessLogic;
using PBLC = Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Handler shape that receives only the object raising the change.
    /// </summary>
    public delegate void PhaseChangeEventHandler(Object owner);

    /// <summary>
	/// Summary description for PhaseSDEControl.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
    public class PhaseSDEControl : EntitySDE
    {
        /// <summary>
        /// A new MiniPhase is handed to the base constructor; the setup below must run after it so
        /// the columns exist before any data is shown.
        /// </summary>
        public PhaseSDEControl() : base(new PeachBL.MiniPhase())
        {
            this.DropBoxSize = new Size(400, 190);

            this.MaxLength = 20;

			this.AddColumn("colID", "ID", true, 111);
			this.AddColumn("colDescription", "Description", true, 211);
			this.AddColumn("colIsInactive", "", false, 151);
            this.EditEnabled = false;
        }

        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);

			// Only the inactive-marker column is touched, after the base has filled its value.
			if (e.ColumnIndex == this.Columns["colIsInactive"].Index)
			{
				PeachBL.MiniPhase p = e.DataElement as PeachBL.MiniPhase;
				if (p != null)
				{
					// Active phases get no value set here, so the cell keeps whatever the base
					// call produced.
					if (p.Inactive)
					{
                        e.Value = s_inactiveCue;
					}
				}
			}
        }



        protected override void LaunchEditScreen(string ID, bool modal)
        {
            Peach.InterOp.Managed.LaunchUnmanagedWindow.LaunchPhasesWindow(new string[] { ID }, modal) ;
        }

        /// <summary>
        /// Overriden to check if a phase exists in the database
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        protected override bool ItemExistsInDatabase(string entry)
        {
            return PeachBL.MiniPhase.DoesMiniPhaseExist(entry);
        }

        /// <summary>
        /// Returns the loaded phase's ID, or an empty string when no record matches; exceptions
        /// other than RecordNotFoundException still propagate.
        /// </summary>
        protected override string GetExistingID(string entry)
        {
            string id = string.Empty;

            PeachBL.MiniPhase tmp = new PeachBL.MiniPhase();

            try
            {
                tmp.Load(new KeyInfo<String>(entry));
                id = tmp.ID;
            }
            catch (RecordNotFoundException)
            {
                //take on empty value
            }

            return id;
        }


        protected override EntityList CreateDataSource()
        {
            return new PBLC.MiniPhaseList(true, false);
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return PeachBL.MiniPhase.EnumFromPropertyName(propertyName);
        } 

        
	}
}
