using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// Serial numbers, activation codes and the product's activation state.
    /// </summary>
    public interface ISerialNumberManager
    {
        string CustomerID { get; }

        string CurrentSerialNumber { get; }

        bool IsProductActivated { get; }

        string FormatSerialNumber(string unformattedSerialNumber);

        int GetMaximumDecoratedSerialNumberLength();

        SerialNumberManager.ErrorType ValidateActivationInfo(string serialNumber, string activationCode, string customerID, bool allowSerialNumberOnly);

        SerialNumberManager.ErrorType StoreActivation(string serialNumber, string activationCode, string customerID, string recommenderID, bool storeAdditionalVersion);

        int GetNumberOfEnvironmentVersions();

        bool IsSerialNumberValid(string serialNumber);

        bool IsProductOnlineTrial();

        bool IsTrialSerialNumber(string serialNumber);

        bool IsTrialSubscriptionSerialNumber(string serialNumber);

        bool IsEducationSerialNumber(string serialNumber);

        bool IsVersionRegistered(FlavorManager.WelvivioProductTypeCode productTypeCode);

        string CleanAndFormattedSerialNumber(string rawSerialNumber);

        FlavorManager.WelvivioProductTypeCode GetProductTypeFromSerialNumber(string serialNumber);

        bool IsPreReleaseSerialNumber(string serialNumber);

        int GetSalesChannelFromSerialNumber(string serialNumber);

        void SetCurrentSerialNumber(string serialNumber);
    }
}
