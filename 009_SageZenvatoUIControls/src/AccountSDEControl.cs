using System;
using System.Data;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for AccountSDEControl.
	/// </summary>
	[  DesignTimeVisible(true) ] 
	public class AccountSDEControl : Sage.Zenvato.UI.Controls.EntitySDE
	{
        /// <summary>
        /// Gets and sets the perfered account type for this account.  When the drop down is
        /// opened without any text, and there is a match on the preferred account type,
        /// the first match in the drop down will be selected.
        /// </summary>
   		public AccountType? PreferredAccountType
		{
			get;set;
		}

        /// <summary>
        /// 
        /// public constructor
        /// 
        /// </summary>
		public AccountSDEControl() : base(new MiniAccount())
		{
			// The three column widths add up to 473.
			DropBoxSize = new System.Drawing.Size(492, 190);
            // Limits the length of the account ID that can be typed.
            MaxLength = 15;

            AddColumn("colID",			"ID",			    true,	111);
			AddColumn("colDescription",	"Description",	    true,	211);
			// This cell's text is replaced in OnValueNeeded with the inactive cue or a localized
			// type name.
			AddColumn("colType",		"Type",		        false,	151);

			// With sorting off, rows stay in list order, which OpenList relies on to pick the
			// first account of the preferred type.
			SortEnabled = false;
			EditEnabled = false;
			PreferredAccountType = null;

            // Removed again in Dispose. Without that, the event source keeps a reference to this
            // control after it is gone.
            Account.AccountSaved += new SavedEventHandler(Account_AccountSaved);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method equals the one added in the
                // constructor, so this removes it.
                Account.AccountSaved -= new SavedEventHandler(Account_AccountSaved);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the entity extended text.
        /// </summary>
        /// <remarks>
        /// <para>Returns the account's ID and description, or the
        /// inactive cue for inactive accounts.</para>
        /// </remarks>
        /// <seealso cref="EntitySDE.GetExtendedText"/>
        public override string GetExtendedText(string key)
        {
            // Stays empty when no account has this key, because the not-found exception is
            // swallowed.
            string retval = string.Empty;
            MiniAccount account = new MiniAccount();

            try
            {
                account.Load(new KeyInfo<String>(key));
                if (account.Inactive)
                {
                    // Inactive accounts show "ID - cue" instead of the description.
                    retval = string.Format("{0} - {1}", account.ID, ResourceManager.Instance.GetString("SDE.InactiveCue", false));
                }
                else
                {
                    retval = string.Format("{0} - {1}", account.ID, account.Description);
                }
            }
            catch (RecordNotFoundException) { }

            return retval;
        }

        /// <summary>
        /// 
        /// Indicator that a cell value is required.  For the account type column
        /// the inactive cue or the name of the account type is shown.
        /// </summary>
        /// <param name="e">An instance of VirtualGridControllerValueEventArgs</param>
        /// <seealso cref="ZenvatoVirtualGridController.OnValueNeeded"/>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            // The base fills e.Value first; only the type column is overridden here.
            base.OnValueNeeded(e);
            if (e.ColumnIndex == Columns["colType"].Index) // Is the account type column.
            {
                MiniAccount account = e.DataElement as MiniAccount;
                if (account != null)
                {
                    if (account.Inactive)
                    {
                        // For inactive accounts the inactive cue takes precedence over the type
                        // name.
                        e.Value = s_inactiveCue;
                    }
                    else if (e.Value != null)
                    {
                        // The type value is turned into a resource key of the form
                        // "AccountType.<value>".
                        e.Value = ResourceManager.Instance.GetString(string.Format("AccountType.{0}", e.Value.ToString(),false));
                    }
                }
            }
        }
        /// <summary>
        /// 
        /// Launch the maintain accounts information window.
        /// 
        /// </summary>
        /// <seealso cref="EntitySDE.LaunchEditScreen"/>
		protected override void LaunchEditScreen(string ID, bool modal)
		{
			// The window takes an array of IDs; exactly one is passed.
			LaunchUnmanagedWindow.LaunchMaintainAccountsWindow(new string[]{ID}, modal);
		}
        /// <summary>
        /// 
        /// Determine if the account exists in the current database.
        /// 
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        /// <seealso cref="EntitySDE.ItemExistsInDatabase"/>
        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniAccount.DoesMiniAccountExist(entry);
        }
        /// <summary>
        /// 
        /// Get the actual ID of the account in memory that is a match.
        /// 
        /// </summary>
        /// <remarks>
        /// <para>An account can be typed in with different letter cases than the
        /// original and the match be found.  Using the ID from the database
        /// to assign, guarantees the correct letter case.</para>
        /// </remarks>
        /// <param name="entry">Value to locate the account by ID.</param>
        /// <returns>The ID of the account as it exists in the database.</returns>
        /// <seealso cref="EntitySDE.GetExistingID"/>
        protected override string GetExistingID(string entry)
		{
			// Empty when no account matches; callers get the stored ID with its original letter
			// case otherwise.
			string retVal = string.Empty;
			MiniAccount dataElem = new MiniAccount();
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
        /// 
        /// Create a list of MiniAccounts for the drop down.
        /// 
        /// </summary>
        /// <returns>A list of MiniAccounts</returns>
        /// <seealso cref="ZenvatoVirtualGridController.CreateDataSource"/>
        protected override EntityList CreateDataSource()
		{
			return new MiniAccountList(true,false);
		}
        /// <summary>
        /// 
        /// Get the correct enumeration of MiniAccount from the string property name given
        /// in this class.
        /// 
        /// </summary>
        /// <param name="propertyName">The property name in string format</param>
        /// <returns>The enumeration of MiniAccount from the property name</returns>
        /// <seealso cref="ZenvatoVirtualGridController.EnumFromPropertyName"/>
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniAccount.EnumFromPropertyName(propertyName);
        }
        /// <summary>
        /// 
        /// Open the list up for the control.
        /// 
        /// </summary>
        /// <param name="performMatch">Indicator to do a match (sets the highlighted row)</param>
        protected override void OpenList(bool performMatch)
        {
            // Runs after the base opens the list, so the row selected below is the last selection
            // applied.
            base.OpenList(performMatch);

            // Only an empty entry is steered to the preferred type. Typed text keeps whatever the
            // base matched.
            if (string.IsNullOrEmpty(this.Text))
            {
                if (PreferredAccountType.HasValue)
                {
                    // Nothing is selected if the data source is not a MiniAccountList.
                    MiniAccountList list = this.DataSource as MiniAccountList;
                    if (list != null)
                    {
                        // Selects the first row in list order with the preferred type. With no
                        // match the selection is left as the base set it.
                        for (int nRow = 0; nRow < list.Count; nRow++)
                        {
                            if (list[nRow].Type == PreferredAccountType.Value)
                            {
                                m_list.SelectRow(nRow);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// Handle the account saved event to reset the accounts extended text.
        /// 
        /// </summary>
        /// <remarks>
        /// Event: Saved</remarks>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">Data to described the save of the account</param>
        private void Account_AccountSaved(object sender, SavedEventArgs e)
        {
            // Any account save can change an ID's description or inactive state, so the cached
            // extended text is rebuilt.
            ResetExtendedText();
        }

        

	}
}
