using Sage.Sync.Meldevik.DataTypes;
using Sage.Sync.Meldevik.Xml;
using System;

namespace Sage.Sync.Meldevik.Helpers
{
    internal static class ExtensionMethods
    {
        #region "Methods"

        /// <summary>Adds an error.</summary>
        /// <param name="info">The information.</param>
        /// <param name="ErrNumber">The error number.</param>
        /// <param name="ErrDescription">The error description.</param>
        /// <param name="CallStack">The call stack.</param>
        public static void AddError(this ResultInfo info, long ErrNumber, string ErrDescription, string CallStack)
        {
            // Any added error marks the result with status 1 and severity 3, whatever they were
            // before.
            info.Status = 1;
            info.Severity = 3;

            try
            {
                Sage.Sync.Meldevik.Xml.Error Error = new Error();
                Error.ErrorId = ErrNumber.ToString();
                Error.ErrorDescription = ErrDescription;
                Error.CallStack = CallStack;
                // Marks the error as raised on this side rather than by the service.
                Error.Source = "Client";

                // Errors must already be non-null; this method does not create the list.
                info.Errors.Add(Error);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>Adds the exception as an error.</summary>
        /// <param name="info">The information.</param>
        /// <param name="e">The exception.</param>
        public static void AddException(this ResultInfo info, Exception e)
        {
            // The HResult becomes the error number and no call stack is recorded.
            info.AddError(e.HResult, e.Message, string.Empty);
        }

        /// <summary>
        /// Validates the driver information for non-empty properties and AT LEAST one driver.
        /// </summary>
        /// <param name="info">The driver information.</param>
        /// <exception cref="System.ArgumentNullException">SyncGuid</exception>
        /// <exception cref="ArgumentNullException">Drivers</exception>
        public static void Validate(this DriverInfo info)
        {
            // Checks run in order and stop at the first failure, so only one missing field is
            // reported.
            if (string.IsNullOrWhiteSpace(info.SyncGuid))
            {
                throw new ArgumentNullException("SyncGuid");
            }

            // An empty list fails the same way as a missing one: at least one driver is required.
            if (info.Drivers == null || info.Drivers.Count == 0)
            {
                throw new ArgumentNullException("Drivers");
            }

            // Each driver is validated in turn; the first invalid one throws and later ones are
            // not checked.
            foreach (Driver driver in info.Drivers)
            {
                driver.Validate();
            }
        }

        /// <summary>Validates the <see cref="Driver"/> information for non-empty properties.</summary>
        /// <param name="step">The driver information.</param>
        /// <exception cref="System.ArgumentNullException">Type</exception>
        /// <exception cref="ArgumentNullException">ProgId</exception>
        /// <exception cref="ArgumentNullException">Action</exception>
        /// <exception cref="ArgumentNullException">Description</exception>
        public static void Validate(this Driver step)
        {
            // Whitespace-only values count as missing for all four fields.
            if (string.IsNullOrWhiteSpace(step.Type))
            {
                throw new ArgumentNullException("Type");
            }

            if (string.IsNullOrWhiteSpace(step.ProgId))
            {
                throw new ArgumentNullException("ProgId");
            }

            if (string.IsNullOrWhiteSpace(step.Action))
            {
                throw new ArgumentNullException("Action");
            }

            if (string.IsNullOrWhiteSpace(step.Description))
            {
                throw new ArgumentNullException("Description");
            }
        }

        /// <summary>Returns a status enumeration.</summary>
        /// <param name="info">The result information.</param>
        /// <returns>The enumeration</returns>
        public static ResultStatus GetStatus(this ResultInfo info)
        {
            // Plain cast: an unknown number yields an enum value with no named member instead of
            // an error.
            return (ResultStatus)info.Status;
        }

        /// <summary>Returns a severity enumeration.</summary>
        /// <param name="info">The result information.</param>
        /// <returns>The enumeration</returns>
        public static ResultSeverity GetSeverity(this ResultInfo info)
        {
            return (ResultSeverity)info.Severity;
        }
        #endregion
    }
}
