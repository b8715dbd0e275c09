using System.Globalization;

namespace VelriNix
{
    /// <summary>
    /// Reads a 1095-C employee's all-year and monthly values (properties AllYearOffer, JanOffer, ...,
    /// and the same for EmpShare, SafeHarbor and, from 2020, ZipCode) into EmployeeAllMonthValues,
    /// the source the employee validation scripts receive. As for the company, an all-year value
    /// that is set replaces each month's own value.
    /// </summary>
    internal static class EmployeeMonthValuesReader
    {
        private static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        public static EmployeeAllMonthValues Read(Entity employee)
        {
            var result = new EmployeeAllMonthValues();
            var allYear = read(employee, "AllYear");
            result.AllYear = allYear;
            var months = new EmployeeAllMonthValues.MonthValues[12];
            for (var i = 0; i < 12; i++)
            {
                var month = read(employee, Months[i]);
                if (allYear.Offer.IsSet) month.Offer = allYear.Offer;
                if (allYear.EmpShare.IsSet) month.EmpShare = allYear.EmpShare;
                if (allYear.SafeHarbor.IsSet) month.SafeHarbor = allYear.SafeHarbor;
                if (allYear.ZipCode.IsSet) month.ZipCode = allYear.ZipCode;
                months[i] = month;
            }
            result.Jan = months[0]; result.Feb = months[1]; result.Mar = months[2]; result.Apr = months[3];
            result.May = months[4]; result.Jun = months[5]; result.Jul = months[6]; result.Aug = months[7];
            result.Sep = months[8]; result.Oct = months[9]; result.Nov = months[10]; result.Dec = months[11];
            return result;
        }

        /// <summary>
        /// Empty text is not set; a share that is set but does not parse as a number is not valid.
        /// </summary>
        private static EmployeeAllMonthValues.MonthValues read(Entity employee, string prefix)
        {
            var offer = text(employee, prefix + "Offer");
            var share = text(employee, prefix + "EmpShare");
            var safeHarbor = text(employee, prefix + "SafeHarbor");
            var zip = text(employee, prefix + "ZipCode");
            var shareValid = decimal.TryParse(share, NumberStyles.Number, CultureInfo.InvariantCulture, out var shareValue);
            return new EmployeeAllMonthValues.MonthValues
            {
                Month = prefix,
                Offer = new EmployeeAllMonthValues.Offer { Value = offer, IsSet = offer != "" },
                EmpShare = new EmployeeAllMonthValues.EmpShare { Value = shareValue, IsSet = share != "", IsValid = shareValid },
                SafeHarbor = new EmployeeAllMonthValues.SafeHarbor { Value = safeHarbor, IsSet = safeHarbor != "" },
                ZipCode = new EmployeeAllMonthValues.ZipCode { Value = zip, IsSet = zip != "" }
            };
        }

        private static string text(Entity employee, string propertyName)
        {
            return employee.Has(propertyName) ? employee.Get<string>(propertyName, false) ?? "" : "";
        }
    }
}
