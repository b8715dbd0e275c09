using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces;
using Privolia.UI.Controls;
using Privolia.UI.Controls.GridView;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sage.Zenvato.AIDocCapture.ZenvatoUIControlSupport
{
    /*
     * Implementation of Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.ICurrencyInfo
     * Certain implementations are based on what the original implementation (Sage.Zenvato.DataTypes.CurrencyInfo) does.
     */
    internal class ZenvatoCurrencyInfo : ICurrencyInfo
    {
        private const string COUNTRY_CODE_US = "US";
        #region "Properties"

        // Not implemented
        public int ID { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public char DecSep { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public char ThouSep { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public short DecPlace { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Symbol { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        // Will use the same logics as the original implementation.
        public string CurrCode 
        {
            // Always returns the US currency code, whatever the company's settings are.
            // Assignments are ignored.
            get => new RegionInfo(COUNTRY_CODE_US).ISOCurrencySymbol;
            set
            {
            }
        }
        // Not implemented
        public bool IsHome { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        #endregion

        // Not implemented
        public bool IsSymbolLeading()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Custom interface implementation of <see cref="Privolia.UI.Controls.ISage50UIControlSupport"/> for Zenvato AI Doc 
    /// </summary>
    /// <remarks>Currently this only supports the methods needed for intergration to Zenvato AI Doc. Not all methods are implemented.</remarks>
    internal class ZenvatoUIControlSupport : ISage50UIControlSupport
    {
        private readonly ISage50UIControlSupport _delegateDefaultObj;

        internal ZenvatoUIControlSupport()
        {
            _delegateDefaultObj = new Sage50UIControlSupport();
        }

        #region Implementation

        public int LongDateFormat
        {
            get 
            { 
                return _delegateDefaultObj.LongDateFormat; 
            }
        }
        public int ShortDateFormat
        {
            get 
            { 
                return _delegateDefaultObj.ShortDateFormat; 
            }
        }
        public int ShortDateSeparator
        {
            get 
            { 
                return _delegateDefaultObj.ShortDateSeparator; 
            }
        }

        public CultureInfo CultureInfoUsing
        {
            get 
            { 
                return _delegateDefaultObj.CultureInfoUsing; 
            }
        }

        // The following methods uses the delegate default objects behavior
        public IColumnState CreateColumnState(int colId, int colSize)
        {
            return _delegateDefaultObj.CreateColumnState(colId, colSize);
        }

        public ICurrencyInfo CreateCurrencyInfo()
        {
            return _delegateDefaultObj.CreateCurrencyInfo();
        }

        public IUserContainer CreateUserContainer()
        {
            return _delegateDefaultObj.CreateUserContainer();
        }

        /// <summary>
        /// Format the given phone number using Zenvato format conventions
        /// </summary>
        public string FormatPhoneNumber(string phone)
        {
            return _delegateDefaultObj.FormatPhoneNumber(phone);
        }

        public string GetCompanyName()
        {
            // The company name is read from the Zenvato company, not from the standard
            // implementation.
            return Company.Instance.CompanyName;
        }

        public int GetCurrentUserID()
        {
            return _delegateDefaultObj.GetCurrentUserID();
        }

        public DateTime? GetDefaultDate()
        {
            return _delegateDefaultObj.GetDefaultDate();
        }

        public int GetDefaultYear()
        {
            return _delegateDefaultObj.GetDefaultYear();
        }

        /// <summary>
        /// Will use its own ZenvatoCurrencyInfo implementation, instead of the original implementation
        /// </summary>
        public ICurrencyInfo GetHomeCurrency()
        {
            return new ZenvatoCurrencyInfo();
        }

        public int GetLanguageCode()
        {
            return _delegateDefaultObj.GetLanguageCode();
        }

        public string GetString(string sFile, string sStringKey)
        {
            return _delegateDefaultObj.GetString(sFile, sStringKey);
        }

        public string GetString(string sFile, string sStringKey, int language)
        {
            return _delegateDefaultObj.GetString(sFile, sStringKey, language);
        }

        public bool IsCompanyOpend()
        {
            return _delegateDefaultObj.IsCompanyOpend();
        }

        /// <summary>
        /// isValid is set by the standard implementation. The returned date should be used only
        /// when it is true.
        /// </summary>
        public DateTime? IsValidDate(string dateStr, ref bool isValid)
        {
            return _delegateDefaultObj.IsValidDate(dateStr, ref isValid);
        }

        //The method is used to save the column width of grids in Zenvato transaction UI
        public void SaveGridColumns(TransactionMethod save)
        {
            _delegateDefaultObj.SaveGridColumns(save);
        }

        /// <summary>
        /// Save to ZenvatoGridViewInfo
        /// </summary>
        /// <param name="gridViewInfoList"></param>
        public void SaveGridViewInfo(List<GridViewInfo> gridViewInfoList)
        {
            _delegateDefaultObj.SaveGridViewInfo(gridViewInfoList);
        }

        public bool ShowButtonInCell()
        {
            return _delegateDefaultObj.ShowButtonInCell();
        }

        public bool UseLongDateOnScreen()
        {
            return _delegateDefaultObj.UseLongDateOnScreen();
        }
        #endregion
    }
}
