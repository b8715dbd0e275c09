using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;

using Peach = Sage.Zenvato;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Filter;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for SalesTaxCodeSDEControl.
    /// TEAM: UIDEV
    /// LAYER: Presentation 
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
	public class SalesTaxCodeSDEControl : EntitySDE
    {
        /// <summary>
        /// The Sales Tax Authority list used to compute the effective tax rate
        /// of each Sales Tax Code shown in the drop box.
        /// </summary>
		private MiniSalesTaxAuthorityList m_salesTaxAuthorityList = null;

		/// <summary>
		/// Sorting is off and codes are limited to 8 characters. The tax rate column has no header
		/// text.
		/// </summary>
		public SalesTaxCodeSDEControl() : base(new MiniSalesTaxCode())
		{
            SortEnabled = false;
            DropBoxSize = new System.Drawing.Size(355, 190);
			
            MaxLength = 8;

			AddColumn("colID", "ID", true, 76 );
			AddColumn("colDescription", "Description", true, 155);
            AddColumn("colTaxRate", "", false, 107);
            
            EditEnabled = false;
		}
        /// <summary>
        /// Shows the combined rate of the authorities on the code, summing Rate1 and Rate2 of each.
        /// Authorities at 4% + 1% and 2.5% show "7.5%". If any listed authority uses a formula, the
        /// whole cell shows the formula text instead. A code with no authorities shows "0%".
        /// </summary>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);

			if (e.ColumnIndex == Columns["colTaxRate"].Index)
			{
				MiniSalesTaxCode stc = e.DataElement as MiniSalesTaxCode;
				if (stc != null)
				{
					decimal rate = 0;
					string usesFormula = Peach.Common.ResourceManager.Instance.GetString("SalesTaxCode.UsesFormula", false);
					int listCount = stc.SalesTaxAuthorities.GetLength(0);

					//For each Sales Tax Authority
					for (int i=0; i<listCount && rate != m_usesTaxFormula; i++)
					{
						//, check to see if it is in the STC (associated to)
						foreach (MiniSalesTaxAuthority sta in m_salesTaxAuthorityList as DataList)
						{
							if(stc.SalesTaxAuthorities[i] == sta.ID)
							{
								if (sta.Rate.UsesFormula)
								{
									rate = m_usesTaxFormula;
									break;
								}
								else
								{
									rate += sta.Rate.Rate1  + sta.Rate.Rate2;
								}
							}
						}
					}

					if (rate == m_usesTaxFormula)
					{
						e.Value = usesFormula;
					}
					else
					{
						// Five decimal places, using the default to-even rounding: 7.1234567
						// becomes 7.12346.
						rate = System.Decimal.Round(rate, 5);

						e.Value = rate.ToString() + "%";
					}

				}


			}
        }
        /// <summary>
        /// Launches an edit screen to add or edit a Sales Tax Code
        /// </summary>
        /// <param name="ID">The ID of the record to show.</param>
        protected override void LaunchEditScreen(string ID, bool modal)
        {
            Peach.InterOp.Managed.LaunchUnmanagedWindow.LaunchSalesTaxCodes(new string[] { ID }, modal);
        }

        /// <summary>
        /// Overriden to check if a Sales Tax Code exists in the database.
        /// </summary>
        /// <param name="entry">The Entry to check.</param>
        /// <returns></returns>
        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniSalesTaxCode.DoesMiniSalesTaxCodeExist(entry);
        }

        protected override string GetExistingID(string entry)
        {
            string id = string.Empty;

            MiniSalesTaxCode tmp = new MiniSalesTaxCode();

            try
            {
                tmp.Load(entry);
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
            // The authority list is built alongside the code list and replaced on every call.
            // Rates shown come from this list, not from the codes.
            m_salesTaxAuthorityList = new MiniSalesTaxAuthorityList(true, false);
            m_salesTaxAuthorityList.ReloadKeysOnSavedAndDeletedEvent = true;
            m_salesTaxAuthorityList.Filter = new EntityFilter();

            return new MiniSalesTaxCodeList(true, false);
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniSalesTaxCode.EnumFromPropertyName(propertyName);
        }

        /// <summary>
        /// Replacing this list changes the rates shown until CreateDataSource builds a new one.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected MiniSalesTaxAuthorityList STAList
        {
            get
            {
                return m_salesTaxAuthorityList;
            }
            set
            {
                m_salesTaxAuthorityList = value;
            }
        }
        /// <summary>
        /// Marker for "uses a formula". It also serves as the stop condition of the outer rate
        /// loop.
        /// </summary>
        private const decimal m_usesTaxFormula = -1;
    }
}
