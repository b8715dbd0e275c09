using System;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Maps contact keys to names in contact.ini, in the program folder, and reads them.
    /// </summary>
    public class ContactIni
    {
        public enum ContactIniKeyEnum
        {
            ContactInfoTollFreeSales,
            ContactInfoSales,
            ContactInfoTollFreeRegistration,
            ContactInfoRegistration,
            ContactInfoTollFreeSupport,
            ContactInfoSupport,
            ContactInfoTollFreeTaxRegistration,
            ContactInfoTaxRegistration,
            ContactInfoCustomerService,
            ContactInfoTollFreeSalesTrial,
            TollFreeDirectDepositNumber,
            ContactInfoWebSite,
            ContactInfoPFATollFreeRegistration,
            ContactInfoPTXTollFreeRegistration,
            ContactInfoTollFreeCustomerService,
            ContactInfoPayrollSetupWizardSupport,
            ContactInfoTollFreePTXCustomerService,
            ContactInfoTollFreePTXWarrantySupport,
            ContactInfoTollFreeWarrantySupport,
            ContactInfoPTXSupport,
            ContactInfoTollFreePTXSupport,
            ContactInfoTollFreeSalesPTXTrial,
            ContactInfoPaymentSolutions,
            ContactInfoZenvatoBusinessCare,
            ContactInfoQuantumBusinessCare,
            ContactTORDALORSupport,
            ContactGeneralInfo,
            ContactInfoSANSupport,
            ContactInfoTrialSalesNumber,
            ContactInfoLast,
            // 027's link to the sales network (no contact.ini key is mapped for it)
            SALES_NETWORK_LINK,
            // The number the cloud screens give for signing up to or renewing a plan.
            Phone = ContactInfoTollFreeSales
        }

        /// <summary>
        /// Only some enum members map to a key, and any other member throws
        /// NotImplementedException. Some enum names differ from their INI key, for example
        /// ContactGeneralInfo reads "ContactGeneralUse".
        /// </summary>
        public static string GetKeyFromEnum(ContactIniKeyEnum key)
        {
            string retKey = string.Empty;
            switch (key)
            {
                // 0
                case ContactIniKeyEnum.ContactInfoTollFreeSales:
                    retKey = "TollFreeSalesNumber";
                    break;

                case ContactIniKeyEnum.ContactInfoPaymentSolutions:
                    retKey = "ContactInfoPaymentSolutions";
                    break;

                case ContactIniKeyEnum.ContactTORDALORSupport:
                    retKey = "ContactTORDALORSupport";
                    break;

                // 4
                case ContactIniKeyEnum.ContactInfoTollFreeSupport:
                    retKey = "TollFreeSupportNumber";
                    break;

                case ContactIniKeyEnum.ContactGeneralInfo:
                    retKey = "ContactGeneralUse";
                    break;

                case ContactIniKeyEnum.ContactInfoTollFreeSalesPTXTrial:
                    retKey = "ContactInfoTollFreeSalesPTXTrial";
                    break;

                // 9
                case ContactIniKeyEnum.ContactInfoTollFreeSalesTrial:
                    retKey = "ContactInfoTollFreeSalesTrial";
                    break;

                case ContactIniKeyEnum.ContactInfoPayrollSetupWizardSupport:
                    retKey = "PayrollSetupWizardSupport";
                    break;

                // 27
                case ContactIniKeyEnum.ContactInfoSANSupport:
                    retKey = "ContactInfoSANSupport";
                    break;

                // 28
                case ContactIniKeyEnum.ContactInfoTrialSalesNumber:
                    retKey = "TrialSalesNumber";
                    break;
                case ContactIniKeyEnum.ContactInfoZenvatoBusinessCare:
                    retKey = "ZenvatoBusinessCare";
                    break;

                default:
                    throw new NotImplementedException();
            }

            return retKey;
        }

        /// <summary>
        /// Read a value from the Program contact.ini file by specifying its key
        /// </summary>
        /// <param name="keyEnum">Key specifier</param>
        /// <returns>value associated with specified key</returns>
        public static string ReadValue(ContactIniKeyEnum keyEnum)
        {
            // The install INI gives the program folder. An empty PROGRAMPATH resolves contact.ini
            // as "\contact.ini", at the root of the current drive.
            IniFile iniInstall = new IniFile(FlavorManager.GetIniFileName());

            string sPath = iniInstall.ReadValue("Install", "PROGRAMPATH", "");

            // Always read the contact info from the program directory
            IniFile iniFile = new IniFile(sPath + @"\" + "contact.ini");

            // Throws for unmapped keys before anything is read from contact.ini.
            string key = GetKeyFromEnum(keyEnum);

            // Returns an empty string when the key is absent from the section.
            return iniFile.ReadValue("Zenvato Contacts", key, string.Empty);
        }
    }
}
