/*
 * Exposes host application facts and services to COM clients through IHostApp. Most members
 * forward the call to ZenvatoApp.Instance or its PAWApp object. Only ProductType and
 * ProductVersionYear compute anything themselves, each from a string the host supplies. The class
 * holds one AppObjClass for its whole lifetime, creating it in the constructor and releasing it in
 * the finalizer. GetObsoleteServices gathers the six arrays from GetObsoleteServiceList into a
 * single object for callers that take one return value.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// With ClassInterfaceType.None, no class interface is generated, so COM clients see only
    /// IHostApp, named here as the default interface.
    /// </summary>
    [Guid(COMInterfaceDefs.HostAppClassGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IHostApp))]
    public class HostAppClass : IHostApp
    {
        private AppObjClass m_AppObj;

        /// <summary>
        /// Internal, so only code in this assembly can construct the class.
        /// </summary>
        internal HostAppClass()
        {
            m_AppObj = new AppObjClass();
        }

        /// <summary>
        /// Releases the COM reference to the AppObjClass when the garbage collector finalizes this
        /// object, then drops the field.
        /// </summary>
        ~HostAppClass()
        {
            utils.SafeComRelease(m_AppObj);
            m_AppObj = null;
        }

        public object GetCurrentUserPreference(string strAddinID, string strKey, object varDefault)
        {
            return ZenvatoApp.Instance.PAWApp.ReadUserPreference(strAddinID, strKey, varDefault);
        }

        public void SetCurrentUserPreference(string strAddinID, string strKey, object varValue)
        {
            // A null value is stored as an empty string, so the preference store never receives
            // null.
            if (varValue == null)
            {
                varValue = String.Empty;
            }
            ZenvatoApp.Instance.PAWApp.WriteUserPreference(strAddinID, strKey, varValue);
        }

        public string ProductType
        {
            get
            {
                string sType = String.Empty;
                // Only the last character of the version counts, and "T" is tested first. A
                // version ending "T" gives "EVAL", one ending "E" gives "EDU", and anything else
                // gives "FULL".
                if (ZenvatoApp.Instance.PAWApp.ProductVersion.EndsWith("T"))
                    sType = "EVAL";
                else if (ZenvatoApp.Instance.PAWApp.ProductVersion.EndsWith("E"))
                    sType = "EDU";
                else
                    sType = "FULL";

                return sType;
            }
        }

        public string ProductID
        {
            get { return ZenvatoApp.Instance.PAWApp.ProductTypeName; }
        }

        public string ProductVersion
        {
            get { return ZenvatoApp.Instance.ProductVersion; }
        }

        public string ProductHostFlavor
        {
            get { return ZenvatoApp.Instance.PAWApp.ProductID; }
        }

        public string ProductVersionYear
        {
            get
            {
                string STR_Year = String.Empty;

                try
                {
                    Int32 iNumber = 0;
                    string sProductNumber = ZenvatoApp.Instance.PAWApp.ProductNumber;
                    // The first four characters are the year and the rest is a release number. For
                    // example, "12343" gives "1234 (SR-3)" and "12340" gives "1234". With exactly
                    // four characters, parsing the empty remainder throws after the year is
                    // already set, so the result is just the year. With fewer than four characters
                    // or null, the result is empty.
                    STR_Year = sProductNumber.Substring(0, 4);

                    iNumber = Int32.Parse(sProductNumber.Substring(4));

                    if (iNumber != 0)
                        STR_Year = STR_Year + " (SR-" + iNumber.ToString() + ")";
                }
                catch
                {
                }

                return STR_Year;
            }
        }

        public void ShowHelp(string HelpFile, int ContextID)
        {
            ZenvatoApp.Instance.ShowHelp(HelpFile, ContextID);
        }

        public void GetObsoleteServiceList(out string[] varObsoleteWarningServices, out DateTime[] varObsoleteWarningDates, out string[] varObsoleteServices, out DateTime[] varObsoleteDates, out string[] varRetiredWarningServices, out DateTime[] varRetiredWarningDates)
        {
            ZenvatoApp.Instance.PAWApp.GetObsoleteServiceList(out varObsoleteWarningServices, out varObsoleteWarningDates, out varObsoleteServices, out varObsoleteDates, out varRetiredWarningServices, out varRetiredWarningDates);
        }

        public void SetOneTimeMsgFlag(string MsgId, int value)
        {
            // The explicit cast narrows the int to Int16 before it reaches SetOTMValue.
            ZenvatoApp.Instance.PAWApp.SetOTMValue(MsgId, (Int16)value);
        }

        public void SetObsolescenceGracePeriod()
        {
            ZenvatoApp.Instance.PAWApp.SetObsolescenceGracePeriod();
        }

        public bool IsFeatureObsolete(string feature)
        {
            return ZenvatoApp.Instance.PAWApp.IsFeatureObsolete(feature);
        }

        public bool IsFeatureRetired(String feature)
        {
            return ZenvatoApp.Instance.PAWApp.IsFeatureRetired(feature);
        }

        public string CurrentCompanyName
        {
            get { return ZenvatoApp.Instance.PAWApp.CurrentCompanyName; }
        }

        public string HelpPath
        {
            get { return ZenvatoApp.Instance.HelpPath; }
        }

        public string CurrentMultipleFlavorName
        {
            get { return ZenvatoApp.Instance.PAWApp.CurrentMultipleFlavorName; }
        }

        public IAppObj AppObj
        {
            // Returns the instance created in the constructor, so every call yields the same
            // object.
            get { return m_AppObj; }
        }

        #region IHostApp Members


        public IObsoleteInfo GetObsoleteServices()
        {
            string[] varObsoleteWarningServices;
            DateTime[] varObsoleteWarningDates;
            string[] varObsoleteServices;
            DateTime[] varObsoleteDates;
            string[] varRetiredWarningServices;
            DateTime[] varRetiredWarningDates;
            // The arrays are passed unchanged into ObsoleteInfo in the same order they were
            // returned.
            GetObsoleteServiceList(out varObsoleteWarningServices, out varObsoleteWarningDates, out varObsoleteServices, out varObsoleteDates, out varRetiredWarningServices, out varRetiredWarningDates);
            return new ObsoleteInfo(varObsoleteWarningServices, varObsoleteWarningDates, varObsoleteServices, varObsoleteDates, varRetiredWarningServices, varRetiredWarningDates);
        }


        #endregion
    }
}
