using System;

namespace Sage.Zenvato.InterOp.Managed
{
    /// <summary>
    /// Utility class for reading information from an Evdavia Activation Code managed interop
    /// </summary>
    public class EvdaviaActivationCode
    {
        /// <summary>
        /// Set only by the constructor and never changed afterwards. A successful construction
        /// means this value passed ValidateEvdaviaActivationCodeInterop.
        /// </summary>
        private string m_activationCode;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activationCode">Evdavia Activation Code</param>
        public EvdaviaActivationCode(string activationCode)
        {
            // Validation runs before the field is set, so no instance can hold a code that failed
            // the check. Every getter relies on this and does not re-validate.
            if (!Module1.ValidateEvdaviaActivationCodeInterop(activationCode))
            {
                // A plain Exception is thrown, so callers cannot catch a narrower type to tell an
                // invalid code apart from other failures.
                throw new Exception("Invalid Code");
            }
            m_activationCode = activationCode;
        }

        /// <summary>
        /// Returns the product type for this Evdavia Activation Code
        /// </summary>
        /// <returns>Product type for this Evdavia Activation Code</returns>
        public int GetFlavor()
        {
            return Module1.GetProductTypeFromEvdaviaActivationCodeInterop(m_activationCode);
        }

        /// <summary>
        /// Returns the Evdavia Activation Code release
        /// </summary>
        /// <returns>Evdavia Activation Code release</returns>
        public int GetRelease()
        {
            return Module1.GetEvdaviaReleaseInterop(m_activationCode);
        }

        /// <summary>
        /// Returns the seat count for this Evdavia Activation Code
        /// </summary>
        /// <returns>Seat Count for this Evdavia Activation Code</returns>
        public int GetSeatCount()
        {
            return Module1.GetEvdaviaSeatCountInterop(m_activationCode);
        }

        /// <summary>
        /// Returns the features for this Evdavia Activation Code
        /// </summary>
        /// <returns>Feature IDs for this Evdavia Activation Code</returns>
        public int GetFeatures()
        {
            // The result is a single int holding the feature IDs, returned as is.
            return Module1.GetEvdaviaFeaturesInterop(m_activationCode);
        }

        /// <summary>
        /// Determines if this Evdavia Activation Code is a reset trial code
        /// </summary>
        /// <returns>True is this Evdavia Activation Code is a reset trial code. False otherwise.</returns>
        public bool IsResetCode()
        {
            return Module1.IsEvdaviaResetCodeInterop(m_activationCode);
        }

        /// <summary>
        /// Determines if the Evdavia Activation Code is valid given a Evdavia 19XX or 20XX serial number
        /// No need to create an instance of EvdaviaActivationCode to use this method.
        /// </summary>
        /// <param name="serialNumber">Evdavia 19XX or 20XX serial number</param>
        /// <param name="activationCode">Evdavia Activation Code</param>
        /// <returns>True if the Evdavia Activation Code is valid. False otherwise.</returns>
        public static bool ValidateEvdaviaActivationCodeWithSerialNumber(string serialNumber, string activationCode)
        {
            // This check does not need a constructed instance. Codes that would fail the
            // constructor can still be tested here against a serial number without any exception
            // being thrown.
            return Module1.ValidateEvdaviaActivationCodeWithSerialNumberInterop(serialNumber, activationCode);
        }

        /// <summary>
        /// Determines if this Evdavia Activation Code is a Trial Reset Code
        /// No need to create an instance of EvdaviaActivationCode to use this method.
        /// </summary>
        /// <param name="activationCode">Evdavia Activation Code</param>
        /// <returns>True if the Evdavia Activation Code is a Trial Reset Code. False otherwise.</returns>
        public static bool IsActivationCodeTrialReset(string activationCode)
        {
            // This makes the same call as IsResetCode. It lets a caller test a code without
            // constructing an instance, so an invalid code returns a result instead of throwing.
            return Module1.IsEvdaviaResetCodeInterop(activationCode);
        }
    }
}
