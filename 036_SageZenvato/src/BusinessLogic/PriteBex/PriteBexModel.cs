using System;
using System.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;


namespace Sage.Zenvato.BusinessLogic.PriteBex
{
    /// <summary>
    /// Static gate for the HR add-on: feature flags, subscription entitlement, onboarding state,
    /// user permissions and cloud roles decide whether payroll may offer it.
    /// </summary>
    public class PriteBexModel
    {
        #region Constants

        public static readonly string INTERNAL_SHORTNAME_HR = "HR";

        #endregion //Constants

        #region Access permissions Properties
        /// <summary>
        /// Gets whether PriteBex feature is available.
        /// This property does not consider if the user has sufficient acess set.
        /// </summary>
        public static bool PriteBex_FeatureAccessible
        {
            get
            {
                // Both conditions apply, so a retired feature reads as inaccessible even while its
                // flag stays enabled.
                return FlavorManager.FeatureEnabled("PriteBex") &&
                       !ObsoleteService.IsFeatureRetired("PriteBex");
            }
        }

        // PriteBex - Manage Employee
        public static bool PriteBex_ManageEmpAccessAllowed
        {
            get
            {
                // Reads the current user on every call, so the result follows whoever is signed in
                // when it is asked.
                return UserHasHREmployeeAccess(CompanyContext.Instance.CurrentUser);
            }
        }

        // PriteBex - Upload Payslips
        public static bool PriteBex_UploadPayslipsAllowed
        {
            get
            {
                return UserHasHRPayslipsAccess(CompanyContext.Instance.CurrentUser);
            }
        }

        // PriteBex - Any Access
        public static bool PriteBex_isAnyAccessAllowed
        {
            get
            {
                // True when the user holds either HR permission; payslip uploads alone are enough.
                return PriteBex_UploadPayslipsAllowed || PriteBex_ManageEmpAccessAllowed;
            }
        }

        /// <summary>
        /// Gets whether PriteBex feature is obsolete.
        /// This means that the feature is still available, however, user will have to drill down to 
        /// the properties window to adjust the configuration or to sync.
        /// </summary>
        public static bool PriteBex_Obsolete
        {
            get
            {
                return ObsoleteService.IsFeatureObsolete("PriteBex");
            }
        }

        /// <summary>
        /// Gets whether PriteBex feature is retired.
        /// </summary>
        public static bool PriteBex_Retired
        {
            get
            {
                return ObsoleteService.IsFeatureRetired("PriteBex");
            }
        }

        public enum EmployeeSyncSettings
        {
            /// <summary>
            /// Order matters if these values are stored as integers: Automatic is 0 and Manual is
            /// 1.
            /// </summary>
            Automatic,                              //Once filled, payroll will be able to create employees without manual by the admin.
            Manual,                                 //Admin will have to manually create/activate a payroll employee from available PriteBex employee list.
        }

        public enum PayslipDeliverySettings
        {
            /// <summary>
            /// Stored ordinals depend on this order; add new values at the end.
            /// </summary>
            AutomaticAfterCheckProcessing,      //Payslip Uploads will occur automatically after the one time only payroll check processing. "Upload to PriteBex" checkbox will be checked by default.
            AutomaticOnCheckDate,               //Payslip Uploads will occur via SPP (Sage PayrolL Processor). Subsequent payslip uploads will occur with SPP. 
            Manual,                              //Payslip uploads to PriteBex is manual after the one time only payroll check processing. User need to explicitly check "Upload to PriteBex" checkbox.
        }

        public static bool IsSyncAvailable
        {
            // All four must hold. An obsolete feature stays accessible but blocks sync, and the
            // evaluation stops at the first false condition, so later checks like entitlement are
            // skipped.
            get { return PriteBex_FeatureAccessible && !PriteBex_Obsolete && IsEntitled() && IsPriteBexOnboarded(); }            
                        
        }

        /// <summary>
        /// Indicates if PriteBex has been onboarded and employees have been added/synced to cloud.
        /// </summary>
        public static bool IsPriteBexOnboarded() 
        {
            // Each call builds a fresh preferences object, so the result reflects the stored value
            // at call time.
            PriteBexSystemPreferences pritebex_pref = new PriteBexSystemPreferences();
            // Onboarded means any tenant id other than the empty string.
            return pritebex_pref.TenantID != string.Empty;
        }

        /// <summary>
        /// Indicates if the product is activated.
        /// </summary>
        public static bool IsActivated()
        {
            return ActivationModel.IsProductActivated();
        }

        /// <summary>
        /// To retrieve the onboarding date of PriteBex.
        /// </summary>
        public static DateTime GetOnboardDate()
        {
            PriteBexSystemPreferences pritebex_pref = new PriteBexSystemPreferences();
            return pritebex_pref.OnboardingDate;
        }

        /// <summary>
        /// Set the last synced date time if there is a successful service request
        /// </summary>
        public static void SetLastSyncDate(DateTime date)
        {
            // Saves a new preferences object with only LastSync assigned.
            PriteBexSystemPreferences pritebex_pref = new PriteBexSystemPreferences() { LastSync = date };
            pritebex_pref.Save();
        }

        public static DateTime GetLastSyncDate()
        {
            PriteBexSystemPreferences pritebex_pref = new PriteBexSystemPreferences();
            return pritebex_pref.LastSync;
        }

        /// <summary>
        /// Entitlement Check
        /// </summary>
        public static bool IsEntitled()
        {
            // Without cloud entitlement the subscription lookup is never made.
            if (CloudServiceModel.IsCloudEntitled())
            {

                // The subscription is checked against the company working date with the time of
                // day dropped, not the system clock.
                return PayrollService.HasCurrentPayrollSubscription(Company.WorkingDate.Date);
            }
            else
            {
                return false;
            }
        }

        public static bool IsPriteBexUploadsAllowed()
        {
            return PriteBex_UploadPayslipsAllowed;
        }

        public static bool IsPriteBexManagementAllowed()
        {
            return PriteBex_ManageEmpAccessAllowed;
        }

        public static bool IsPriteBexRetiredAllowed()
        {
            return PriteBex_Retired;
        }


        public static bool AdministrativeTaskAllowed()
        {
            // The explicit null forwards to the optional-parameter overload; the null user is
            // passed on to CloudServiceModel unchanged.
            return AdministrativeTaskAllowed(null);
        }

        /// <param name="user">User</param>
        public static bool AdministrativeTaskAllowed(User user = null)
        {
            bool isAdminAllowed;

            // Companies not yet onboarded to the cloud fall back to the plain admin check.
            if (!Company.Instance.IsCloudOnboarded)
            {
                isAdminAllowed = CloudServiceModel.IsAdmin(user);
            }
            else
            {
                // We currently support only V1 for program flavours.
                // V3 accounts shouldn't be offered payroll/hr as well.
                // Try to determine if user has any one of the V3
                // account owners.
                if (CloudServiceModel.AccountProvisionedWithV3())
                {
                    // V3-provisioned accounts require cloud ownership.
                    isAdminAllowed = CloudServiceModel.IsCloudOwner(user);
                }
                else
                {
                    // Other accounts check setup rights for the HR short name.
                    isAdminAllowed = CloudServiceModel.IsCloudSetupAllowed(INTERNAL_SHORTNAME_HR, user);
                }                
            }

            return isAdminAllowed;
        }

        /// <summary>
        /// Determines if the user has the role 'Payroll Owner'.
        /// </summary>
        public static bool IsPrimaryOwner(User user = null)
        {
            bool isPrimaryOwner;

            // Without cloud onboarding nobody counts as primary owner.
            if (!Company.Instance.IsCloudOnboarded)
                isPrimaryOwner = false;

            else
                //Account owner for some flavors is "CloudRole.AccountOwner", not "CloudRole.PayrollOwner"
                //If it is "CloudRole.AccountOwner", we need to use IsAccountOwner()
                if (CloudServiceModel.AccountProvisionedWithV3() || CloudServiceModel.CloudRole.AccountOwner != CloudServiceConfigFile.Instance.AdminRequiredRole(INTERNAL_SHORTNAME_HR))
                {
                    // Ownership is checked through IsCloudOwner unless the HR admin role in the
                    // config is AccountOwner and the account is not V3; that case alone uses
                    // IsAccountOwner.
                    isPrimaryOwner = CloudServiceModel.IsCloudOwner(user);
                }
                else
                {
                        isPrimaryOwner = CloudServiceModel.IsAccountOwner(user);
                }

            return isPrimaryOwner;
        }

        /// <summary>
        /// Checks Whether User has HR Access
        /// </summary>
        public static bool UserHasHRAccess(User user)
        {
            return UserHasHRPayslipsAccess(user) || UserHasHREmployeeAccess(user);
        }

        /// <summary>
        /// Checks Whether User has HR Payslips Access
        /// </summary>
        public static bool UserHasHRPayslipsAccess(User user)
        {
            // Edit or higher grants access, which assumes AccessLevel values rise with privilege.
            // A null user throws here.
            return user.GetAccessLevel(PermissionType.PriteBexUploadPayslips) >= AccessLevel.Edit;
        }

        /// <summary>
        /// Checks Whether User has HR Employees Access
        /// </summary>
        public static bool UserHasHREmployeeAccess(User user)
        {
            // Same Edit threshold as the payslip check, applied to the employee permission.
            return user.GetAccessLevel(PermissionType.PriteBexManageEmpAccess) >= AccessLevel.Edit;
        }

        /// <summary>
        /// Get cloud user id by guid
        /// </summary>
        public static Guid GetCloudUserId(Guid guid)
        {
            return CloudServiceModel.GetCloudUserId(guid);
        }

        #endregion //Access
    }
}
