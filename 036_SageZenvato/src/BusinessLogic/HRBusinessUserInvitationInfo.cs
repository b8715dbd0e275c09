/*
 * Adapts a User to IUserBusinessInvitationInfo for an HR invitation flow. The constructor
 * validates the given user, then tries to load a fresh copy from the store by Guid and falls back
 * to the given object if that load throws. The invitation state (Accepted, Token, CloudUserId) is
 * read and written straight through that user in memory and reaches the store only through Save.
 * Roles maps the user's two payroll dashboard permissions onto at most one role name.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public class HRBusinessUserInvitationInfo : IUserBusinessInvitationInfo
    {

        /// <summary>
        /// Read from resources once when the type is initialized; Roles reads the same resource key
        /// again on each call.
        /// </summary>
        public static readonly string ProductCode = Common.ResourceManager.Instance.GetString("PriteBex.Payroll.ConnectedBridgeProductCode");
        private const string HR_MANAGER = "SyveVikPayroll_Payroll_Manager";
        private const string HR_PAYSLIPS = "SyveVikPayroll_Payroll_Publisher";
        private const string HR_EMPLOYEE = "SyveVikPayroll_Payroll_Employee";

        private User m_user;        

        public HRBusinessUserInvitationInfo(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            if (string.IsNullOrEmpty(user.UserID))
            {
                throw new ArgumentException("'UserID' cannot be null or empty.", "UserID");
            }

            // Any exception from the load, not only a missing record, falls back to the caller's
            // object, which may carry unsaved changes.
            try
            {
                m_user = new User();
                m_user.Load(user.Guid);
            }
            catch (Exception)
            {
                m_user = user;
            }

            // Captured once here, so later changes to the user's UserID are not reflected.
            UserId = m_user.UserID;
        }

        /// <summary>
        /// Returns the UserID of the User used to initialize this object
        /// </summary>
        public string UserId
        {
            get; private set;
        }

        /// <summary>
        /// Checks if the user is Sage Account owner or not.
        /// </summary>
        public bool IsCloudOwner
        {
            get
            {
                return PriteBexModel.IsPrimaryOwner(m_user);
            }
        }

        /// <summary>
        /// Returns the role information of the user.
        /// </summary>
        public OrgUserRoleInfo Roles
        {
            get
            {
                // A new OrgUserRoleInfo is built on every read; new Guid throws if either
                // preference text is not a valid Guid.
                PriteBexSystemPreferences sshrSystemPreferences = new PriteBexSystemPreferences();
                var orgUserRoleInfo = new OrgUserRoleInfo() { RoleName = new List<string>(),
                    ProductInstanceId = new Guid(sshrSystemPreferences.ProductInstanceId), 
                    TenantId = new Guid(sshrSystemPreferences.TenantID), 
                    ProductCode = Common.ResourceManager.Instance.GetString("PriteBex.Payroll.ConnectedBridgeProductCode") };

                // When not onboarded, RoleName is returned as an empty list.
                if (PriteBexModel.IsPriteBexOnboarded())
                {
                    // Full or any higher access level counts as admin.
                    bool isPayrollAdmin = m_user.GetAccessLevel(PermissionType.EditPayrollDashboard) >= AccessLevel.Full;
                    bool isManualPayrollAdmin = m_user.GetAccessLevel(PermissionType.EditManualPayrollDashboard) >= AccessLevel.Full;

                    // Both permissions give HR_MANAGER, only EditPayrollDashboard gives
                    // HR_EMPLOYEE, only EditManualPayrollDashboard gives HR_PAYSLIPS, and neither
                    // leaves RoleName empty.
                    if (isPayrollAdmin && isManualPayrollAdmin)
                    {
                        orgUserRoleInfo.RoleName.Add(HR_MANAGER);                        
                    }
                    else if(isPayrollAdmin && !isManualPayrollAdmin)
                    {
                        orgUserRoleInfo.RoleName.Add(HR_EMPLOYEE);
                    }
                    else if (!isPayrollAdmin && isManualPayrollAdmin)
                    {
                        orgUserRoleInfo.RoleName.Add(HR_PAYSLIPS);
                    }                                                       
                }
                return orgUserRoleInfo;
            }
        }


        /// <summary>
        /// Gets/Sets whether the user has accepted the HR Bridge invitation.
        /// </summary>
        public bool Accepted
        {
            get
            {
                return m_user.HRBIAccepted;
            }
            set
            {
                // Changes only the in-memory user; it is persisted by Save.
                m_user.HRBIAccepted = value;
            }
        }

        /// <summary>
        /// Gets/Sets the accept token
        /// </summary>
        public Guid Token
        {
            get
            {
                return m_user.HRBIToken;
            }
            set
            {
                m_user.HRBIToken = value;
            }
        }

        /// <summary>
        /// Gets the e-mail address of the user.
        /// </summary>
        public string Email
        {
            get
            {
                // A null email is returned as an empty string.
                return m_user.Email ?? string.Empty;
            }
        }

        public Guid CloudUserId
        {
            get
            {
                return m_user.CloudUserId;
            }

            set
            {
                m_user.CloudUserId = value;
            }
        }
      
        public string UserName
        {
            get
            {
                return m_user.Name ?? string.Empty;
            }
        }

        /// <summary>
        /// Saves the user if it exists.  Throws an exception if anything goes wrong.
        /// </summary>
        public void Save()
        {
            if (m_user != null)
            {
                // A user not yet in the store is skipped without error, so its invitation changes
                // are not saved.
                if(User.DoesUserExist(m_user.Guid))
                {
                    m_user.Save();
                }
            }
        }
    }
}
