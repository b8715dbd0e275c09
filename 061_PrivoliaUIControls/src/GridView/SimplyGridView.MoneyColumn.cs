using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This is a DataGridViewColumn that can hold money values.
    /// </summary>
    public class MoneyColumn : DecimalColumn
    {
        public MoneyColumn()
            : base()
        {
            this.CellTemplate = new MoneyCell();
            this.CellTemplate.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        }

        public MoneyColumn(string labelTextFile, string labelTextID)
            : base(labelTextFile, labelTextID)
        {
            this.CellTemplate = new MoneyCell();
            this.CellTemplate.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Accessor property to utilize the ICurrency API
        /// </summary>
        public ICurrencyInfo CurrencyUsed
        {
            get
            {
                if (m_currency == null)
                    return Sage50UIControlSupport.Instance.GetHomeCurrency();
                else
                    return m_currency;
            }
            set
            {
                m_currency = value;
            }
        }

        /// <summary>
        /// The number of decimals follows the currency, so the setter does nothing on purpose.
        /// </summary>
        public override short Decimals
        {
            get
            {
                if (m_currency == null)
                {
                    return Sage50UIControlSupport.Instance.GetHomeCurrency().DecPlace;
                }
                else
                    return m_currency.DecPlace;
            }
            set { }
        }

        public bool ShowSymbol
        {
            get
            {
                return m_showSymbol;
            }
            set
            {
                m_showSymbol = value;
            }
        }

        public bool ShowForeignSymbol
        {
            get
            {
                return m_showForeignSymbol;
            }
            set
            {
                m_showForeignSymbol = value;
            }
        }

        public bool UseForeignDecplace
        {
            get { return m_useForeignDecplace; }
            set { m_useForeignDecplace = value;}
        }

        public override object Clone()
        {
            MoneyColumn c = base.Clone() as MoneyColumn;
            c.m_currency = m_currency;
            c.m_showSymbol = m_showSymbol;
            c.m_showForeignSymbol = m_showForeignSymbol;
            c.m_useForeignDecplace = m_useForeignDecplace;
            return c;
        }

        /// <summary>
        /// Values must be Money; null counts as zero.
        /// </summary>
        public override double ConvertToDouble(object value)
        {
            if (value != null)
                return ((Money)value).Amount;
            else
                return 0;
        }

        /// <summary>
        /// When ShowForeignSymbol is set, the symbol shows only for non-home currencies and
        /// ShowSymbol is ignored. A null value shows as "0".
        /// </summary>
        public override string ConvertValue(object value)
        {
            if (value != null)
                if (ShowForeignSymbol == true)
                {
                    return ((Money)value).ToString(4, !((Money)value).Currency.IsHome, UseForeignDecplace);
                }
                else
                {
                    return ((Money)value).ToString(4, ShowSymbol, UseForeignDecplace);
                }
            else
                return "0";
        }

        /// <summary>
        /// Sets the currency being used on this column. This will facilitate foreign currency usage.
        /// </summary>
        internal void SetCurrencyUsed()
        {
            try
            {
                //When editing a cell and validating, we end up on a different line than the one which we need to get our foreign currency from
                //We retrieve our current row's item and convert it to money to determine our currency usage.
                object line = this.DataGridView.CurrentRow.DataBoundItem;
                Money money = (Money)this.GetValue(line);
                m_currency = money.Currency;
            }
            catch
            {
                m_currency = Sage50UIControlSupport.Instance.GetHomeCurrency();
            }
        }

        #region Override Methods

        /// <summary>
        /// The currency is refreshed from the current row first, so the decimal separator matches
        /// that row's currency. A string without that separator is parsed with the home separator.
        /// </summary>
        protected override object ConvertCellValidatingValue(object value)
        {
            SetCurrencyUsed();
            if ((value as string).Contains(CurrencyUsed.DecSep.ToString()))
                return Sage50UIControlSupport.StringToDouble(value as string, CurrencyUsed.DecSep.ToString());
            else
                return Sage50UIControlSupport.StringToDouble(value as string, Sage50UIControlSupport.Instance.GetHomeCurrency().DecSep.ToString());
        }

        /// <summary>
        /// The zero used for totals starts in the column's current currency.
        /// </summary>
        protected override object GetInitialZeroValue()
        {
            return new Money(CurrencyUsed);
        }

        /// <summary>
        /// The result takes the currency of the added value, and m_currency is changed as a side
        /// effect.
        /// </summary>
        protected override object Addup(object addto, object add)
        {
            // Negative values will keep the same currency reference as intialized object so we should make sure we set our currency whenever we
            // add the next value.
            m_currency = ((Money)add).Currency;
            return new Money(((Money)addto).Amount + ((Money)add).Amount, m_currency);
        }
        #endregion

        private ICurrencyInfo m_currency;
        private bool m_showSymbol = false;
        private bool m_showForeignSymbol = false;
        private bool m_useForeignDecplace = false;
    }

    #region MoneyCell ********************************************************
    /// <summary>
    /// This is the datagridview cell that handles money values.
    /// </summary>
    internal class MoneyCell : DecimalCell
    {
        public MoneyCell()
            : base()
        {
            m_convertmethod = GetMoneyValue;
        }

        /// <summary>
        /// Reads the currency from the current row before building the Money, so foreign rows keep
        /// their currency.
        /// </summary>
        private object GetMoneyValue(string text)
        {
            if (this.OwningColumn == null)
                return null;

            // This enables us to retrieve foreign currency values when editing a cell.
            (this.OwningColumn as MoneyColumn).SetCurrencyUsed();
            return new Money((double)GetDoubleValue(text), (this.OwningColumn as MoneyColumn).CurrencyUsed);
        }
    }
    #endregion
}
