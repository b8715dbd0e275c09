namespace Sage.Zenvato.UI.Controls
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>Which date the drop-down calendar of an empty date picker opens on.</summary>
    public enum DefaultDropDownDateType
    {
        /// <summary>Today (the picker's own default).</summary>
        Today,
        /// <summary>The first day of the current year.</summary>
        FirstMonthOfYear
    }

    /// <summary>
    /// The program's date picker: all behaviour comes from SageDateTimePicker; the calendar of an
    /// empty picker opens on the date DefaultDropDownDate names.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoDateTimePicker : SageDateTimePicker
    {
        [System.ComponentModel.DefaultValue(DefaultDropDownDateType.Today)]
        public DefaultDropDownDateType DefaultDropDownDate { get; set; }

        protected override DateTime GetDefaultDropDownDate()
        {
            if (DefaultDropDownDate == DefaultDropDownDateType.FirstMonthOfYear)
            {
                return new DateTime(DateTime.Today.Year, 1, 1);
            }
            return base.GetDefaultDropDownDate();
        }
    }
}
