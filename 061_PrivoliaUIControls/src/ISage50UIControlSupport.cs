/*
 * Host services that the controls depend on: localized string lookup, date and culture settings,
 * company and user details, currency info, and saving grid column layouts. YesNoColumn's
 * constructor reaches an implementation through Sage50UIControlSupport.Instance to fetch its yes
 * and no strings by file and key. An implementation therefore has to be available before such
 * columns are constructed.
 */
using System;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces;
using Privolia.UI.Controls.GridView;

namespace Privolia.UI.Controls
{
    public interface ISage50UIControlSupport
    {
        int LongDateFormat
        { get; }

        int ShortDateFormat
        { get; }

        int ShortDateSeparator
        { get; }

        CultureInfo CultureInfoUsing
        { get; }

        string GetString(string sFile, string sStringKey);

        string GetString(string sFile, string sStringKey, int language);

        void SaveGridColumns(TransactionMethod save);

        IUserContainer CreateUserContainer();

        int GetCurrentUserID();

        IColumnState CreateColumnState(int colId, int colSize);
        
        DateTime? IsValidDate(string dateStr, ref bool isValid);

        string GetCompanyName();

        bool ShowButtonInCell(); 

        bool UseLongDateOnScreen();

        int GetLanguageCode();

        bool IsCompanyOpend();

        int GetDefaultYear();

        string FormatPhoneNumber(string phone);

        ICurrencyInfo GetHomeCurrency();

        ICurrencyInfo CreateCurrencyInfo();

        void SaveGridViewInfo(System.Collections.Generic.List<GridViewInfo> gridViewInfoList);

        DateTime? GetDefaultDate();
    }
}
