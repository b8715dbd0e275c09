/*
 * Decides step by step whether AI document capture is shown and usable, and recomputes every
 * answer on each read with nothing cached. The feature flag and retirement state give
 * FeatureAccessible. The menu check adds product activation, the current user's permission and the
 * company kind. Availability then adds obsolescence and monthly-credit entitlement, and the last
 * step is onboarding, which means a stored customer id in AIDocCaptureSystemPreferences. The
 * static event lets callers announce that onboarding changed.
 */
using System;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using static Sage.Zenvato.BusinessLogic.CloudID.CloudIDAuthModel;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.AIDocCapture
{
    /// <summary>
    /// Model handling all things related with AIDocCapture
    /// </summary>
    public static class AIDocCaptureModel
    {
        public const string INTERNAL_SHORTNAME_AIDC = "AIDC";

        /// <summary>
        /// Configuration key passed to CloudServiceModel.GetEnvironmentFromConfig to find the
        /// server settings.
        /// </summary>
        private const string AIDC_SERVER_KEY = "AIDocCaptureServer";

        /// <summary>
        /// Monthly credits = 0 means user is not entitled to AIDC. 
        /// But the value can be -1, which means unlimited and entitled to AIDC. 
        /// It should not be equal to 0.
        /// </summary>
        public const int MIN_MONTHLY_CREDITS_FOR_ENTITLEMENT = 1;
        public static event EventHandler AIDCOnboardingUpdated;

        /// <summary>
        /// Enabled and retired are separate checks, so a feature that is enabled but retired reads
        /// as not accessible.
        /// </summary>
        public static bool AIDocCapture_FeatureAccessible
        {
            get { return AIDocCapture_Enabled && !AIDocCapture_Retired; }
        }

        public static bool AIDocCapture_Enabled
        {
            get { return FlavorManager.FeatureEnabled("AI Document Capture"); }
        }

        public static bool AIDocCapture_Obsolete
        {
            get { return ObsoleteService.IsFeatureObsolete("AI Document Capture"); ; }
        }

        public static bool AIDocCapture_Retired
        {
            get { return ObsoleteService.IsFeatureRetired("AI Document Capture"); ; }
        }

        public static bool AIDocCapture_isAnyAccessAllowed
        {
            // Always checks the user currently held by CompanyContext, not a user passed in.
            get { return HasAIDocCaptureGenVendorTransAccess(CompanyContext.Instance.CurrentUser); }
        }

        public static bool AIDocCapture_isMenuAvailable
        {
            // Obsolescence and entitlement are not checked here, so the menu can be available
            // while AIDocCapture_isAvailable is false.
            get { return ActivationModel.IsProductActivated() && AIDocCapture_FeatureAccessible && AIDocCapture_isAnyAccessAllowed && IsValidCompany(); }
        }

        public static bool AIDocCapture_isAvailable
        {
            get { return AIDocCapture_isMenuAvailable && !AIDocCapture_Obsolete && IsEntitled(); }
        }

        public static bool IsAIDCAvailableAndOnboarded
        {
            get { return AIDocCapture_isAvailable && IsAIDocCaptureOnboarded(); }
        }

        /// <summary>
        /// Skips the activation, user-permission and company checks that the menu path requires,
        /// but does require onboarding.
        /// </summary>
        public static bool IsVendorSyncAvailable
        {
            get { return AIDocCapture_FeatureAccessible && !AIDocCapture_Obsolete && IsEntitled() && IsAIDocCaptureOnboarded(); }
        }

        public static void RaiseAIDCOnboardingUpdated()
        {
            // The sender is null because the event is static, and the null-conditional call makes
            // raising it with no subscribers a no-op.
            AIDCOnboardingUpdated?.Invoke(null, EventArgs.Empty);
        }

        public static CloudIdConfiguration GetEnvironment()
        {
            return CloudServiceModel.GetEnvironmentFromConfig(AIDC_SERVER_KEY);
        }

        public static bool IsValidCompany()
        {
            // Rejects sample companies and archived or expired ones, and also rejects core-type
            // companies but only while the consolidation feature is enabled.
            return !CompanyHelper.IsSampleCompany() 
                && !Company.Instance.IsArchivedCoOrExpired 
                && (!FlavorManager.FeatureEnabled("Company Consolidation") || Company.Instance.ExtendedType != (int) Company.ExtendedTypeEnum.enumCore);
        }

        public static bool AdministrativeTaskAllowed()
        {
            return CloudServiceModel.IsCloudSetupAllowed(INTERNAL_SHORTNAME_AIDC, null);
        }

        public static bool HasAIDC()
        {
            // Passes for 1 or more credits, so 5 gives true and 0 gives false.
            return GetAIDCMonthlyCredits() >= MIN_MONTHLY_CREDITS_FOR_ENTITLEMENT;
        }

        public static bool IsEntitled()
        {
            // Both the general cloud entitlement and the credit check must hold.
            return CloudServiceModel.IsCloudEntitled() && HasAIDC();
        }

        public static int GetAIDCMonthlyCredits()
        {
            return CompanyContext.Instance.Services.Entitlement.GetAIDCMonthlyCredits();
        }

        public static bool IsAIDocCaptureOnboarded()
        {
            // A fresh instance is built on each call, and only the customer id loader is actually
            // run.
            var prefs = new AIDocCaptureSystemPreferences();
            // A blank or whitespace-only customer id counts as not onboarded.
            return !string.IsNullOrWhiteSpace(prefs.CustomerId);
        }

        public static bool HasAIDocCaptureGenVendorTransAccess(User user)
        {
            // Relies on the ordering of AccessLevel values, so Read and any higher level pass.
            return user.GetAccessLevel(PermissionType.AIDocCaptureGenVendorTrans) >= AccessLevel.Read;
        }
    }
}
