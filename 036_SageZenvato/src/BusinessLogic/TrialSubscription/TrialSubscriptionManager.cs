/*
 * Works out trial subscription state from two injected services. The serial number manager decides
 * whether the current serial number is a trial. The subscription service's end date drives
 * DaysRemaining, and both IsTrialExpired and IsTrialExpiring build on that count.
 * OverrideReadOnlyMessage combines these checks to replace the standard read-only message with a
 * trial message that carries the trial sales phone number.
 */
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using System;

namespace Sage.Zenvato.BusinessLogic.TrialSubscription
{
    public class TrialSubscriptionManager
    {
        #region Properties

        public string EndOfTrialURL
        {
            get
            {
                return Zenvato.Common.ResourceManager.Instance.GetString("TrialSubscription.EndOfTrialURL");
            }
        }

        public string TrialContactPhoneNumber
        {
            get
            {
                return Zenvato.Common.ContactIni.ReadValue(Zenvato.Common.ContactIni.ContactIniKeyEnum.ContactInfoTrialSalesNumber);
            }
        }

        public string ReadOnlyMessage
        {
            get
            {
                // The resource string is formatted with the trial sales phone number as argument
                // 0.
                return string.Format(Zenvato.Common.ResourceManager.Instance.GetString("TrialSubscription.ReadonlyMessage"), TrialContactPhoneNumber);
            }
        }

        #endregion

        #region Member Variables
        /// <summary>
        /// Warning window in days; with no end date DaysRemaining returns one more than this, so
        /// that case counts as neither expiring nor expired.
        /// </summary>
        private static readonly int EXPIRATION_WARNING_THRESHOLD_DAYS = 15;

        ISerialNumberManager m_serialNumberManager;
        ISoftwareSubscriptionService m_softwareSubscriptionService;
        #endregion

        #region Constructor
        public TrialSubscriptionManager(ISerialNumberManager serialNumberManager, ISoftwareSubscriptionService softwareSubscriptionService)
        {
            m_serialNumberManager = serialNumberManager;
            m_softwareSubscriptionService = softwareSubscriptionService;
        }
        #endregion 
        #region Public Methods

        public bool IsTrial()
        {
            return m_serialNumberManager.IsTrialSubscriptionSerialNumber(m_serialNumberManager.CurrentSerialNumber);
        }

        public bool IsTrialExpired()
        {
            return (DaysRemaining() == 0);
        }

        public bool IsTrialExpiring()
        {
            return (DaysRemaining() <= EXPIRATION_WARNING_THRESHOLD_DAYS);
        }

        /// <summary>
        /// Example: an end date 10 days after today gives 10, which is expiring but not expired; an
        /// end date in the past is clamped to 0. TimeSpan.Days drops any fraction, so an end date
        /// later today also gives 0 and counts as expired.
        /// </summary>
        public int DaysRemaining()
        {
            int daysRemain = EXPIRATION_WARNING_THRESHOLD_DAYS + 1; // backup plan is we arent in a trial or something

            // DateTime.MinValue means the service has no end date, which keeps the default of 16.
            if (m_softwareSubscriptionService.EndDate != DateTime.MinValue)
            {
                daysRemain = (m_softwareSubscriptionService.EndDate - System.DateTime.Today).Days;
                if (daysRemain < 0)
                {
                    daysRemain = 0;
                }
            }

            return daysRemain;
        }

        /// <summary>
        /// Only an expired trial can change the result. The leading '|' is stripped only for the
        /// comparison, so a non-matching text is returned as passed in, pipe included, and showHelp
        /// is left untouched. On this path currentMessage must not be null, because StartsWith is
        /// called on it.
        /// </summary>
        public string OverrideReadOnlyMessage(string currentMessage, ref bool showHelp)
        {
            //Start with no override
            string message = currentMessage;
            if (IsTrial() && IsTrialExpired())
            {
                //Check for the weird retirement code. (From ApplicationManager.SetApplicationModeData and Model.CheckApplicationState)
                if (currentMessage.StartsWith("|"))
                {
                    currentMessage = currentMessage.Substring(1);
                }

                //Check if we have the standard readonly message(ResourceId.cs 17780).
                string retiredForReadOnlyMessage = Sage.Zenvato.Common.ResourceManager.Instance.GetString("17780");
                if (String.Equals(currentMessage, retiredForReadOnlyMessage, StringComparison.InvariantCultureIgnoreCase))
                {
                    message = this.ReadOnlyMessage;
                    showHelp = false;
                }
            }

            return message;
        }

        #endregion
    }
}
