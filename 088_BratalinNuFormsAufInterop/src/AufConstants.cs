/*
 * Groups string keys by record kind: each nested static class holds the keys for one kind, and
 * calling code picks the class matching its record and uses those constants as field keys. The
 * same field name can carry a different key in different kinds, so a key must be taken from the
 * class for the record at hand. Because every value is const, it is compiled into each calling
 * assembly, which must be rebuilt when a value changes.
 */
namespace Bratalin.NuForms.AufInterop
{
    public static class AufConstants
    {
        public static class ELI
        {
            public const string STATE = "1";

            public const string CHECKDATE = "2";

            public const string PIMID = "3";

            public const string TAXABLE_WAGES_AND_TIPS = "5";

            public const string AMOUNT = "7";
        }

        public static class ESI
        {
            public const string STATE = "1";

            public const string CHECKDATE = "2";

            public const string PIMID = "3";

            public const string TAXABLE_WAGES_AND_TIPS = "5";

            public const string AMOUNT = "7";
        }

        public static class PIM
        {
            public const string TITLE = "1";

            public const string PIMID = "2";

            public const string DESCRIPTION = "3";

            public const string TAXTYPE = "4";

            public const string STATE = "5";

            public const string W2_LOCALITY_TAX_TYPE_CODE = "6";

            public const string ACCOUNT_NUMBER = "7";
        }

        public static class RDF
        {
            public const string COUNTRY = "1";

            public const string TAXABLE_WAGES_AND_TIPS = "2";

            public const string TAXWITHHELD = "3";
        }

        public static class RDS
        {
            public const string STATE = "1";

            public const string STATENUMBER = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }

        public static class RIF
        {
            public const string COUNTRY = "1";

            public const string TAXABLE_WAGES_AND_TIPS = "2";

            public const string TAXWITHHELD = "3";
        }

        public static class RIS
        {
            public const string STATE = "1";

            public const string STATENUMBER = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }

        public static class RKS
        {
            public const string STATE = "1";

            public const string STATENUMBER = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }

        public static class RMS
        {
            public const string STATE = "1";

            public const string STATENUMBER = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }

        public static class RNS
        {
            public const string STATE = "2";

            public const string STATENUMBER = "4";

            public const string TAXABLE_WAGES_AND_TIPS = "5";

            public const string TAXWITHHELD = "3";

            public const string PIMID = "1";
        }

        public static class RRL
        {
            public const string STATE = "1";

            public const string LOCALNAME = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }

        public static class RRS
        {
            public const string STATE = "1";

            public const string STATENUMBER = "2";

            public const string TAXABLE_WAGES_AND_TIPS = "3";

            public const string TAXWITHHELD = "4";

            public const string PIMID = "5";
        }
    }
}
