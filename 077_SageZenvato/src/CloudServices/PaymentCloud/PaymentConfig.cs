/*
 * Reads the payment download timings, in minutes, from the PAYMENTS section of the configuration
 * file. When a value is absent or empty, it falls back to 15 minutes between downloads and 5
 * minutes before the first one.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.CloudServices.PaymentCloud
{
    public class PaymentConfig : ConfigFile
    {
        #region Const

        const string csConfigFilePaymentSection                         = "PAYMENTS";
	    const string csConfigFilePaymentDownloadIntervalValue           = "DownloadInterval";
	    const string csConfigFilePaymentInitialIntervalValue            = "InitialInterval";
        //Mins to run the background thread, should be more than 5 to catch up with SNS messages
	    const double DOWNLOAD_TIME_INTERVAL                             = 15.0;              
        //Mins initial download after setting up
	    const double INITIAL_TIME_INTERVAL                              = 5.0;               

        #endregion

        #region Constructor

        public PaymentConfig()
        {
        }

        #endregion

        #region Properties

        public double PaymentDownloadInterval
        {
            get
            {
                // An empty default means a missing key falls through to the constant fallback
                // instead of being parsed.
                string intervalString = base.GetStringValue(csConfigFilePaymentSection, csConfigFilePaymentDownloadIntervalValue, string.Empty);
                if (!string.IsNullOrEmpty(intervalString))
                {
                    return Convert.ToDouble(intervalString);
                }
                //otherwise
                return DOWNLOAD_TIME_INTERVAL;                
            }
        }

        public double PaymentInitialInterval
        {
            get
            {
                // A value below zero, such as -1, is returned as is; the download manager then
                // drops its worker and timer instead of scheduling a first run.
                string intervalString = base.GetStringValue(csConfigFilePaymentSection, csConfigFilePaymentInitialIntervalValue, string.Empty);
                if (!string.IsNullOrEmpty(intervalString))
                {
                    return Convert.ToDouble(intervalString);
                }
                //otherwise
                return INITIAL_TIME_INTERVAL;
            }
        }
        #endregion
    }
}
