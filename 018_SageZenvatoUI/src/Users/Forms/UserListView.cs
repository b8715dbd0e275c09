/*
 * Runs the user security dialog for the open company. It shows a user grid backed by two lists of
 * UserListViewData, an optional roles grid, a tab for an external database login, and panels for
 * SAL and shared-company collaboration. The constructor decides read-only and exclusive-access
 * state, builds the tabs from the licensee store and the user records, and snapshots users, emails
 * and roles. Edits from the buttons, links and checkboxes pass through NewUser, EditUser, SaveUser
 * and SaveLicensees, which keep both lists, the license counts and the buttons in step through
 * RefreshScreen. On close, UserListView_Closing saves the external login and the licensees, then
 * compares current users with the opening snapshots to drive HR, SAL and RDA provisioning.
 * UserListView_Closed then ends exclusive access and commits the batched save.
 */
namespace Sage.Zenvato.UI.Users.Forms
{
   #region Using Directives
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Drawing;
   using System.Linq;
   using System.Windows.Forms;
   using Sage.Collaboration;
   using Sage.Zenvato.BusinessLogic;
   using Sage.Zenvato.BusinessLogic.CloudID;
   using Sage.Zenvato.BusinessLogic.CloudService;
   using Sage.Zenvato.BusinessLogic.Collections;
   using Sage.Zenvato.BusinessLogic.Pendo;
   using Sage.Zenvato.BusinessLogic.Query;
   using Sage.Zenvato.BusinessLogic.PriteBex;
   using Sage.Zenvato.Common;
   using Sage.Zenvato.DataTypes;
   using Sage.Zenvato.UI.CloudOnboarding;
   using Sage.Zenvato.UI.CloudOnboarding.RemoteFlow;
   using Sage.Zenvato.UI.Controls;
   using Sage.Zenvato.UI.Controls.RalnefenGrid;
   using Sage.Zenvato.UI.Users.UserControls;
   using Sage.Zenvato.InterOp.Managed;
   using Sage.Zenvato.UI.Operations;
   using Sage.DALRONO.RALNONO.Framework.Common;
   using Sage.DALRONO.RALNONO.Framework.DataTypes;
   #endregion

   /************************************************************************
   ' Class name
   '    UserListView
   '
   '************************************************************************/
   [Dialog(DialogID.UsersAndRoles)]
   public class UserListView : ZenvatoDialog
   {
      #region Enumerations
      /// <summary>
      /// Column indices for the user grid. NumColumns shares the value 4 with UserEmail, and
      /// InitializeUserListTab sets the sheet's column count from it after adding the four columns.
      /// </summary>
      private enum GridColumn
      {
         NumColumns = 4, // Number of grid columns.
         UserIsLicensed = 1,
         UserName = 2,
         UserAccessRights = 3,

         // Email address of the user.
         UserEmail = 4
      }

      /// <summary>
      /// Column indices passed to the role grid's column definitions. SelectCurrentRole reads cell
      /// column 0 of the grid to find the role ID of each row.
      /// </summary>
      private enum RoleGridColumn
      {
         RoleID = 1,
         RoleDescription = 2
      }

      /// <summary>
      /// Result codes cast from the integers returned by the licensee store's UpdateUser and
      /// InsertNewUser. The values are implicit, so enNoError is 0 and each later name is one more.
      /// In this class only enNoError, enDatabaseError, enUserLimitReached,
      /// enMaxLicensesCountReached and enInvalidUsername are tested; any other value makes SaveUser
      /// show no message and leave the lists unchanged.
      /// </summary>
      private enum ErrorType
      {
         enNoError,
         enInvalidUsername,
         enUsernameExists,
         enUserLimitReached,
         enInvalidSerialNumber,
         enDatabaseError,
         enInvalidCustomerID,
         enInvalidRegistrationNumber,
         enRegKeyError,
         enMaxLicensesCountReached
      }

      /// <summary>
      /// Indices of the two items that InitializeComponent adds to m_comboShowWhichUsers, in the
      /// same order. Index 0 shows the full list, index 1 the company-only list.
      /// </summary>
      private enum ShowWhichUsersComboOptions
      {
         ShowUsersInAllCompanies = 0,
         ShowUsersInJustThisCompany = 1
      }

      /// <summary>
      /// Values stored in UserListViewData.Hyperlink to tell m_grid_HyperlinkClicked which action a
      /// row's link runs. LockHyperlink takes the next value, 2, and 0 means no link, which is what
      /// the unlock handler sets after unlocking.
      /// </summary>
      private enum HyperlinkType
      {
         CompanyHyperlink = 1,

         // The hyperlink column is used both for adding a user to this company and for unlocking a user
         LockHyperlink // Used to hyperlink whether a user should be unlocked or not
      }

      #endregion

      /// <summary>
      /// Evaluated on every access. Callers across this class use it to choose between role-based
      /// and rights-based grid text, button captions, dialogs and tabs.
      /// </summary>
      public static bool FeatureRoles
      {
         get { return FlavorManager.FeatureEnabled("Roles"); }
      }

      /// <summary>
      /// Vertical gap in pixels. It is the tab control's top in the minimal layout and also the
      /// space added below each visible top panel.
      /// </summary>
      private static int SEPARATION_FOR_UPPER_TABS = 15;

      /// <summary>
      /// Suffix that marks a licensee with no user record in this company. szLockUser below also
      /// ends with this text, which GetRealName has to allow for.
      /// </summary>
      private static string szNotCompanyUser = " *";
      /// <summary>
      /// Suffix that marks a locked-out company user. It is added together with szLockoutLink on
      /// the Rights text, and both are removed together on unlock.
      /// </summary>
      private static string szLockUser = " **";

      #region Members

      /// <summary>
      /// ID of the role to keep selected across role grid refreshes. SelectCurrentRole sets it, and
      /// EditRole sets it before a save; it is empty when the grid has no roles.
      /// </summary>
      private string m_currentRoleID = "";
      /// <summary>
      /// Password entered through the Change dialog. It is held in memory until SaveCrystalUser
      /// writes it on close, and it is cleared when the None option is saved.
      /// </summary>
      private string crystalExternalPassword = String.Empty;
      #region Controls

      private Button m_btnNew;
      private Button m_btnCopy;
      private Button m_btnDelete;
      private Label m_labelUserListMsg;
      private Button m_btnClose;
      private Button m_btnHelp;
      private ZenvatoGrid m_grid;
      private Sage.Zenvato.UI.Controls.ZenvatoTabControl xtraTabControl1;
      private Label label_NumberUsersRemaining;
      private Label label1;
      private TabPage xtraTabUserListPage;
      private TabPage xtraTabCrystalPage;
      private TabPage xtraTabRolesListPage;
      private Button m_btnViewUserRights;
      private Button m_btnEditUersRolesRights;
      private Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_hyperLinkSetUpAccountant;
      private Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink m_hyperLinkGetMoreLicenses;
      private Label m_labelStarExplained;
      private Panel m_panelGridBorder;
      private Label label2;
      private ComboBox m_comboShowWhichUsers;
      private Button m_btnEditRole;
      private Button m_btnNewRole;
      private Button m_btnDeleteRole;
      private Button m_btnCopyRole;
      private Panel m_panelRoleGridBorder;
      private ZenvatoGrid m_roleGrid;
      private Label m_labelRoleMessage;
      private Panel m_labelRoleMessageBorder;
      private CloudCollaborationUserControl m_CloudCollaborationUserControl;
      /// <summary>
      /// Count of rows in the company-only list. InitializeListOfUsers and SaveUser rebuild it, and
      /// a delete lowers it; the delete handler uses it to protect the only active admin.
      /// </summary>
      private Int32 NumberCompanyLevelUsers;

      #endregion

      #endregion

      #region Properties

      /// <summary>
      /// True when this dialog took exclusive access itself, so UserListView_Closed knows whether
      /// to release it.
      /// </summary>
      protected bool StartedExclusiveAccess { get; private set; }

      /// <summary>
      /// Whether edits are allowed. Most buttons, the Licensed column and the child dialogs'
      /// read-only flag, passed as !ExclusiveAccess, follow it.
      /// </summary>
      protected bool ExclusiveAccess
      {
         get { return exclusiveAccess; }
         set { exclusiveAccess = value; }
      }

      /// <summary>
      /// When true, no ' *' or ' **' markers are added, RefreshScreen does not recompute the
      /// license count, and the Show combo keeps no selection.
      /// </summary>
      protected bool ForceReadOnly
      {
         get { return forceReadOnly; }
         set { forceReadOnly = value; }
      }

      /// <summary>
      /// Set in the constructor from the SAL eligibility check. OnLoad reads it to hide the SAL
      /// panel.
      /// </summary>
      public bool ForceHideSALPanel
      {
         get { return forceHideSALPanel; }
         set { forceHideSALPanel = value; }
      }

      /// <summary>
      /// Read in OnLoad; when true, the collaboration panel is hidden even if remote data access is
      /// not retired.
      /// </summary>
      public bool ForceHideRDAPanel
      {
         get { return forceHideRDAPanel; }
         set { forceHideRDAPanel = value; }
      }

      /// <summary>
      /// True when the company-only list has a row. NewUser uses it to choose the first-user
      /// dialog, and Setlabel_NumberUsersRemaining uses it to choose the empty-company message.
      /// </summary>
      protected bool CompanyHasUsers
      {
         get { return (dataSourceUserList.Count > 0); }
      }

      /// <summary>
      /// Counts Licensed rows in the full list, so it includes licensees marked ' *' from other
      /// companies. RefreshScreen copies it into m_UsedLicenseCount unless read-only.
      /// </summary>
      protected uint LicensedUserCount
      {
         get
         {
            uint userCount = 0;
            foreach (UserListViewData Data in dataSourceUserList_All)
            {
               if (Data.Licensed)
               {
                  userCount++;
               }
            }
            return (userCount);
         }
      }

      /// <summary>
      /// Compares list sizes only. Every company row is also in the full list, so equal sizes mean
      /// the full list has no ' *' rows. For example, 5 rows in the full list and 4 in the company
      /// list give false, and RefreshScreen can then show the full list with the star note.
      /// </summary>
      protected bool AllLicensedInCompany
      {
         get
         {
            if (dataSourceUserList.Count == dataSourceUserList_All.Count)
            {
               return (true);
            }
            else
            {
               return (false);
            }
         }
      }

      /// <summary>
      /// Counts full-list rows whose Hyperlink is LockHyperlink. The unlock handler resets
      /// Hyperlink to 0, so an unlocked row drops out of the count at the next refresh.
      /// </summary>
      protected uint LockedUserCount
      {
         get
         {
            uint numberLocked = 0;
            foreach (UserListViewData Data in dataSourceUserList_All)
            {
               if (Data.Hyperlink == (int) HyperlinkType.LockHyperlink)
               {
                  numberLocked++;
               }
            }

            return numberLocked;
         }
      }

      #endregion

      private String internalDBUserID = CompanyContext.Instance.GetDBUserName(CompanyContext.DBUserID.Internal);
      /// <summary>
      /// Database login names read once when the dialog is built. externalDBUserID is shown as the
      /// login ID on the Data Access tab.
      /// </summary>
      private String externalDBUserID = CompanyContext.Instance.GetDBUserName(CompanyContext.DBUserID.External);
      /// <summary>
      /// Company-level user record loaded by InitializeCrystalTab. RefreshScreen calls that method
      /// only while this is null.
      /// </summary>
      private User m_CompanyUser;
      /// <summary>
      /// Set when a licensee has no user record here outside read-only mode. If no such row is
      /// found, the Show combo, its label and the ' *' note are hidden.
      /// </summary>
      private bool m_FoundExternalUser;
      /// <summary>
      /// License limit from the licensee store, read once in InitializeUserListTab. It is used by
      /// the license label, by SaveUser's default license state and by the checkbox limit.
      /// </summary>
      private uint m_MaxAllowedLicenses;
      /// <summary>
      /// Running count of licensed rows. RefreshScreen refreshes it from LicensedUserCount unless
      /// read-only, and the checkbox handler adjusts it before the rows are saved.
      /// </summary>
      private uint m_UsedLicenseCount;
      /// <summary>
      /// Set by the checkbox handler. SaveLicensees writes rows only while it is true, and nothing
      /// in this class sets it back to false.
      /// </summary>
      private bool m_DirtyUserList;

      /// <summary>
      /// Starts true so that the first SelectedIndexChanged, raised during setup, is swallowed.
      /// </summary>
      private bool m_bDontDoRefresh = true;

      /// <summary>
      /// Company-only rows: company users, including locked-out rows, but never ' *' rows. The row
      /// objects are shared with the full list, so a change to a row shows in both views.
      /// </summary>
      private ArrayList dataSourceUserList = new ArrayList();
      /// <summary>
      /// Every listed licensee and user record, including ' *' rows for users of other companies.
      /// License counts and name lookups use this list.
      /// </summary>
      private ArrayList dataSourceUserList_All = new ArrayList();
      private Panel m_panelUserListMessageBorder;
      private Panel m_panelUserListMessageBorderPadding;
      private Panel m_labelRoleMessageBorderPadding;
      private Button m_btnResetPassword;
      private Button m_btnPasswordOptions;
      private Label m_labelTwoStarExplained;
      private ZenvatoLabel m_oledbHelpLink;
      private Label m_labelAccessOutsideZenvato;
      private ZenvatoLabel m_labelRecommendation;
      private RadioButton m_rbtnNone;
      private RadioButton m_rbtnLoginInformation;
      private Label m_labelPassword;
      private Label m_labelID;
      private GroupBox m_gbAccessOutsideZenvato;
      private Label m_ExternalUserID;
      private Button m_btnChange;
      public Label m_ExternalPassword;
      private GroupBox m_gbDataFunctionsCrystal;
      private ZenvatoLabel label_usingCrystal;
      /// <summary>
      /// Set through SetCrystalExternalPassword and reset in InitializeCrystalTab. SaveCrystalUser
      /// rewrites the database login only when it is true.
      /// </summary>
      private bool externalPasswordChanged;
      /// <summary>
      /// Text shown in the password label when no external login exists. SaveCrystalUser compares
      /// the label text with it to refuse saving login access without a password.
      /// </summary>
      public const string BLANK_PASSWORD = "blank";

      private List<User> startingMissingUserEmailList; 
      /// <summary>
      /// Users at open, sorted by name. It is the baseline for every provisioning check on close,
      /// and those checks match users by Guid.
      /// </summary>
      private List<User> startingUserList; 
      private bool resumeBtnClicked = false;
      private bool resumeAutomaticallyOnClose;

      /// <summary>
      /// Role lists per user Guid captured at open. The HR checks use them to recompute the access
      /// levels a user had when the dialog opened.
      /// </summary>
      private Dictionary<Guid, RoleList> startingUserAndRoles;

      private SageAccountLoginUserControl m_SageAccountLoginUserControl;

      #region Methods

      /// <summary>
      /// Order matters here: read-only and exclusive access are decided before InitializeComponent
      /// and the tab setup, because the Licensed column and RefreshScreen's button states read
      /// ExclusiveAccess.
      /// </summary>
      public UserListView(bool forceReadOnly, bool resumeRequired)
         : base(0u, 0, 17530)
      {
         // A cloud-onboarded company with its shared drive in use must be opened by its authorized
         // signed-in user to be edited; otherwise the dialog is forced read-only.
         if (Company.Instance.IsCloudOnboarded && 
            Company.Instance.IsSageDriveInUse && !CloudOnboarding.CloudConnect.IsAuthorizedUserLoggedInForCompany())
         {
            ForceReadOnly = true;
         }
         else
         {
            ForceReadOnly = forceReadOnly;
         }
         // The SAL panel is hidden when the company is not eligible; OnLoad applies this.
         this.ForceHideSALPanel = !Sage.Zenvato.BusinessLogic.Company.IsEligibleForSALFeature();
         this.ForceHideRDAPanel = false; 
         
         // Read on close: when true, the close handler does not call ResumeSharing itself, even if
         // resume was clicked.
         this.resumeAutomaticallyOnClose = resumeRequired;

         // must save changes through single batch = delay saving
         PTKmsServices.SetDelaySaving(true, false);

         // Exclusive access is ended on close only if this dialog started it, so a session already
         // exclusive on open stays exclusive.
         this.StartedExclusiveAccess = !this.ForceReadOnly && !GeneralInterop.IsCompanyInExclusiveAccess();
         // Without exclusive access the dialog stays open, but the edit buttons and grids are
         // limited; see RefreshScreen and InitializeUserListTab.
         this.ExclusiveAccess =
            !this.ForceReadOnly && (GeneralInterop.IsCompanyInExclusiveAccess() ||
                                    SingleUserAccess.StartExclusiveAccess(false));

         InitializeComponent();
         // The designer caption ends in "- ", and the company name completes it.
         this.Text = this.Text + Sage.Zenvato.BusinessLogic.Company.Instance.CompanyName;

         // These static events outlive the dialog; Dispose unsubscribes each one so a closed
         // dialog is not kept alive or called.
         Sage.Zenvato.BusinessLogic.Role.RoleSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(Role_RoleSaved);
         m_grid.SpreadCtrl.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(OnGridCellDoubleClick);
         m_grid.HyperlinkClicked += new HyperlinkClickedEventHandler(m_grid_HyperlinkClicked);
         this.HelpRequested += new HelpEventHandler(ZenvatoDialogHelpRequested);

         // Builds the user grid and fills both lists from the licensee store. It also reads
         // m_MaxAllowedLicenses and does the first refresh.
         InitializeUserListTab();

         User.UserSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(User_UserSaved);

         // HandleProgramFlavors, run inside InitializeUserListTab, has already removed the Roles
         // tab when roles are off, so the role grid is filled only when they are on.
         if (UserListView.FeatureRoles)
         {
            InitializeRoleListTab();
         }

         // The raw constructor argument is tested here, not ForceReadOnly, so the Roles and Data
         // Access tabs stay visible when read-only mode was forced only by the cloud check.
         if (forceReadOnly)
         {
            // The tab pages are removed from the tab strip, not hidden. The role grid on the
            // removed page has still been built and filled.
            this.xtraTabControl1.Controls.Remove(xtraTabRolesListPage);
            this.xtraTabControl1.Controls.Remove(xtraTabCrystalPage);
            m_hyperLinkSetUpAccountant.Hide();
            m_hyperLinkGetMoreLicenses.Hide();
         }

         // The panel callbacks return bool results to their panels. Every SAL handler goes through
         // CheckSALPrerequisites except the turn-off handler.
         CloudCollaborationUserControl.TriggerShareClicked += CheckOnboardStatusForShareBtnClick;
         m_SageAccountLoginUserControl.TriggerSetUpSageAccountsOffClicked += HandleSetUpSageAccountsOffClick;
         m_SageAccountLoginUserControl.TriggerTurnOnSALClicked += HandleTurnOnSALClick;
         m_SageAccountLoginUserControl.TriggerSetUpSageAccountsOnClicked += HandleSetUpSageAccountsOnClick;
         m_SageAccountLoginUserControl.TriggerTurnOffSALClicked += HandleTurnOffSALClick;

         // Stop or resume on the paused panel closes the dialog through SetStopOrResumeSharing,
         // and a save from the add-email dialog goes through SaveUser like any other edit.
         CloudCollaborationPausedControl.TriggerStopResumeClicked += SetStopOrResumeSharing;
         CloudOnboarding.RemoteFlow.AddUserEmailAddress.TriggerSaveUser += SaveUser;

         // These snapshots of users, emails and roles are the baseline that the provisioning
         // checks on close compare against to find added, removed and changed users.
         startingMissingUserEmailList = CheckUsersMissingEmailAddresses();
         startingUserList = GetCurrentListOfUsers();
         startingUserAndRoles = GetCurrentUsersAndRoles();
      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Each handler removed here was added in the constructor. A delegate built from the same
         // method and target compares equal, so -= with a new delegate removes the earlier one.
         if (disposing)
         {
            Sage.Zenvato.BusinessLogic.Role.RoleSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(Role_RoleSaved);
            m_grid.SpreadCtrl.CellDoubleClick -= new FarPoint.Win.Spread.CellClickEventHandler(OnGridCellDoubleClick);
            m_grid.HyperlinkClicked -= new HyperlinkClickedEventHandler(m_grid_HyperlinkClicked);
            this.HelpRequested -= new HelpEventHandler(ZenvatoDialogHelpRequested);

            User.UserSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(User_UserSaved);
            CloudCollaborationUserControl.TriggerShareClicked -= CheckOnboardStatusForShareBtnClick;
            CloudCollaborationPausedControl.TriggerStopResumeClicked -= SetStopOrResumeSharing;
            CloudOnboarding.RemoteFlow.AddUserEmailAddress.TriggerSaveUser -= SaveUser;

            m_SageAccountLoginUserControl.TriggerSetUpSageAccountsOffClicked -= HandleSetUpSageAccountsOffClick;
            m_SageAccountLoginUserControl.TriggerTurnOnSALClicked -= HandleTurnOnSALClick;
            m_SageAccountLoginUserControl.TriggerSetUpSageAccountsOnClicked -= HandleSetUpSageAccountsOnClick;
            m_SageAccountLoginUserControl.TriggerTurnOffSALClicked -= HandleTurnOffSALClick;

            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// base.OnLoad raises Load, which runs UserListView_Load and its warnings, before the panels
      /// are set up. Both panel visibilities must be final before AdjustLayoutForVisiblePanels
      /// reads them.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         PendoTracking.Interact("UserManagmentCloudOnboardingUserSecurityPage");
         base.OnLoad(e);

         if (!ObsoleteService.IsFeatureRetired("Remote Data Access") 
            && !this.ForceHideRDAPanel)
         {
            // EnableCollaboration holds the toggle's state. The close handler reads it again to
            // set the company's share status.
            m_CloudCollaborationUserControl.EnableCollaboration = Company.Instance.IsSageDriveInUse;
         }
         else
         {
            m_CloudCollaborationUserControl.Visible = false;
         }

         // Set before AdjustLayoutForVisiblePanels, which reads both Visible values.
         m_SageAccountLoginUserControl.Visible = !this.ForceHideSALPanel;
         AdjustLayoutForVisiblePanels();

         //Disable Cloud collaboration button if Read only mode is On/ Not have exclusive company access
         if (forceReadOnly || !ExclusiveAccess)
         {
            // Only the panel's direct child controls are disabled; the panel itself stays enabled
            // and visible.
            foreach (Control c in m_CloudCollaborationUserControl.Controls)
            {
               c.Enabled = false;
            }
         }
      }

      /// <summary>
      /// Example: with only the SAL panel, 78 px high, the height becomes 489 + 93 = 582, the tabs
      /// move from y 15 to y 108 and the buttons from 451 to 544. With neither panel visible, only
      /// the minimal layout applies.
      /// </summary>
      private void AdjustLayoutForVisiblePanels()
      {
         // The designer layout assumes both top panels are visible. Any other combination first
         // collapses to the minimal layout and then adds back the height of the one visible panel.
         if (m_SageAccountLoginUserControl.Visible && 
            m_CloudCollaborationUserControl.Visible)
         {
            // Both panels are visible; no need to adjust.
            return;
         }

         this.ResetControlsToMinimalLayout();

         if (m_SageAccountLoginUserControl.Visible == true &&
             m_CloudCollaborationUserControl.Visible == false)
         {
            this.AdjustControlsForPanel(m_SageAccountLoginUserControl);
         }
         else if (m_SageAccountLoginUserControl.Visible == false &&
                  m_CloudCollaborationUserControl.Visible == true)
         {
            this.AdjustControlsForPanel(m_CloudCollaborationUserControl);
            //place CollaborationPanel position instead of SAL
            m_CloudCollaborationUserControl.Location = m_SageAccountLoginUserControl.Location;
         }
      }

      /// <summary>
      /// Sets fixed positions rather than offsets, so the result does not depend on the designer
      /// values: height 489, tab control at y 15, Close and Help at y 451.
      /// </summary>
      private void ResetControlsToMinimalLayout()
      {
         // Reset clientSize (back to the one set by the SAL panel)
         this.ClientSize = new System.Drawing.Size(
            this.ClientSize.Width,
            489);

         this.xtraTabControl1.Location = new Point(this.xtraTabControl1.Location.X, SEPARATION_FOR_UPPER_TABS);

         this.m_btnClose.Location = new Point(this.m_btnClose.Location.X, 451);
         this.m_btnHelp.Location = new Point(this.m_btnHelp.Location.X, 451);
      }

      /// <summary>
      /// Must follow ResetControlsToMinimalLayout, because it adds to the current height and
      /// positions instead of setting them.
      /// </summary>
      private void AdjustControlsForPanel(Control visiblePanel)
      {
         // A visible panel costs its height plus the gap. For example, a 78 px panel plus 15 gives
         // an offset of 93.
         var verticalOffset = visiblePanel.Height + SEPARATION_FOR_UPPER_TABS;

         // Increase the form height and push the bottom buttons down.
         this.ClientSize = new System.Drawing.Size(
            this.ClientSize.Width,
            this.ClientSize.Height + verticalOffset);

         this.OffsetControlVertically(this.xtraTabControl1, verticalOffset);
         this.OffsetControlVertically(this.m_btnClose, verticalOffset);
         this.OffsetControlVertically(this.m_btnHelp, verticalOffset);
      }

      private void OffsetControlVertically(Control control, int offset)
      {
         control.Location = new Point(control.Location.X, control.Location.Y + offset);
      }

      /// <summary>
      /// Called from InitializeUserListTab before the grid columns are built. Without roles, the
      /// edit button edits rights directly and the Roles tab is removed; with roles, only the
      /// caption changes.
      /// </summary>
      void HandleProgramFlavors()
      {
         if (UserListView.FeatureRoles == false)
         {
            // Remove the role management tab
            m_btnEditUersRolesRights.Text = "&Edit User's Rights";
            m_btnViewUserRights.Hide();
            // Without roles, the View Rights button is hidden and each button below it moves up
            // one slot to close the gap. The order matters because each move reads a location
            // before it is overwritten.
            m_btnPasswordOptions.Location = m_btnResetPassword.Location;
            m_btnResetPassword.Location = m_btnDelete.Location;
            m_btnDelete.Location = m_btnCopy.Location;
            // m_btnViewUserRights is hidden but keeps its location, so Copy takes the slot just
            // below Edit.
            m_btnCopy.Location = m_btnViewUserRights.Location;
            this.xtraTabControl1.Controls.Remove(this.xtraTabRolesListPage);
         }
         else
         {
            // The designer caption is already this text; it is set again so both branches set the
            // caption.
            m_btnEditUersRolesRights.Text = "&Edit User's Roles";
         }
      }

      /// <summary>
      /// Central redraw for the user tab. It chooses which list to bind and updates the star notes,
      /// the license label, the button states and the selection. A null userName keeps the
      /// currently selected name; otherwise the named row is selected.
      /// </summary>
      void RefreshScreen(string userName)
      {
         // The cursor restored at the end is the default one, not whatever cursor was in effect on
         // entry.
         Cursor tempCursor = System.Windows.Forms.Cursors.Default;
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         if (!ForceReadOnly)
         {
            // In read-only mode the last count is kept, so the remaining-licenses label is not
            // recomputed.
            m_UsedLicenseCount = LicensedUserCount;
         }

         string highlightedName = null;
         if (userName != null)
         {
            highlightedName = userName;
         }
         else
         {
            // With no name passed, the row selected before the rebind is the one looked up again
            // afterwards.
            highlightedName = GetSelectedUserIDFromGrid().Name;
         }

         // The full list is shown only when some licensed users are outside this company;
         // otherwise the two lists are the same and the " *" note is not needed.
         if (m_comboShowWhichUsers.SelectedIndex == (int)ShowWhichUsersComboOptions.ShowUsersInAllCompanies
             && AllLicensedInCompany == false)
         {
            // Only this branch binds the full list, which holds the ' *' rows.
            m_grid.RefreshData(dataSourceUserList_All);
            m_labelStarExplained.Show();
         }
         else
         {
            m_grid.RefreshData(dataSourceUserList);
            m_labelStarExplained.Hide();
         }

         if (LockedUserCount > 0)
         {
            m_labelTwoStarExplained.Show();
         }
         else
         {
            m_labelTwoStarExplained.Hide();
         }

         // Passes m_UsedLicenseCount, which read-only mode does not update in this method.
         Setlabel_NumberUsersRemaining(m_UsedLicenseCount);

         // NonEmptyRows counts grid rows that hold data, so an empty list disables the grid and
         // every per-user button.
         bool rowsSelected = m_grid.NonEmptyRows > 0;

         m_btnNew.Enabled = ExclusiveAccess;
         m_btnCopy.Enabled = rowsSelected && ExclusiveAccess;
         m_btnDelete.Enabled = rowsSelected && ExclusiveAccess;

         m_btnEditUersRolesRights.Enabled = rowsSelected && ExclusiveAccess;
         m_btnViewUserRights.Enabled = (rowsSelected && ExclusiveAccess);
         m_btnPasswordOptions.Enabled = (rowsSelected && ExclusiveAccess);
         // Reset Password does not need exclusive access, unlike the other per-user buttons.
         m_btnResetPassword.Enabled = rowsSelected;

         // With no rows, the grid switches to single select and is disabled, so an empty row
         // cannot be chosen.
         m_grid.OperationMode = rowsSelected ? OperationMode.RowMode : OperationMode.SingleSelect;
         m_grid.Enabled = rowsSelected;

         if (highlightedName != null)
         {
            int viewRow = 0;

            if (m_grid.DataSource != null)
            {
               ArrayList dataSource = (ArrayList)m_grid.DataSource;

               for (int modelRow = 0; modelRow < dataSource.Count; modelRow++)
               {
                  UserListViewData data = (UserListViewData)dataSource[modelRow];

                  // Names compare exactly, markers included, so a plain name does not match a row
                  // that still carries ' *' or ' **', and row 0 is selected instead.
                  if (data.Name.CompareTo(highlightedName) == 0)
                  {
                     // The match is searched in data order and then mapped to the grid's sorted
                     // view row. If nothing matches, row 0 is selected.
                     viewRow = m_grid.GetViewRowFromModelRow(modelRow);

                     break;
                  }
               }

               m_grid.SetSelectedRow(viewRow, 1, true);
            }
         }

         // The Data Access tab is set up on the first refresh only, because InitializeCrystalTab
         // assigns m_CompanyUser.
         if (m_CompanyUser == null)
         {
            InitializeCrystalTab();
         }
         System.Windows.Forms.Cursor.Current = tempCursor;
      }

      /// <summary>
      /// Rebuilds the role rows from the role store on each call. doDefaultSort is true on the
      /// first fill; later refreshes keep the grid's current sort.
      /// </summary>
      void RefreshRoleScreen(bool doDefaultSort)
      {
         ArrayList roleList = new ArrayList();

         UserListView.SetListOfRoles(roleList);

         if (doDefaultSort)
         {
            // DefaultSortColumn is 0 on this grid, the role ID column.
            m_roleGrid.RefreshData(m_roleGrid.DefaultSortColumn, roleList);
         }
         else
         {
            m_roleGrid.RefreshData(roleList);
         }

         // Selection is restored after the rebind, so the buttons below act on the same role as
         // before.
         SelectCurrentRole();

         bool rowsSelected = (roleList.Count > 0);

         m_btnNewRole.Enabled = ExclusiveAccess;
         // Edit stays enabled without exclusive access because m_btnEditRole_Click then opens the
         // role read-only.
         m_btnEditRole.Enabled = rowsSelected;
         m_btnCopyRole.Enabled = rowsSelected && ExclusiveAccess;
         m_btnDeleteRole.Enabled = rowsSelected && ExclusiveAccess;
      }

      void SelectCurrentRole()
      {
         bool selectionMade = false;

         // Keeps the previously selected role selected across refreshes. If that role is gone,
         // falls back to the first row, or clears the ID when the grid is empty.
         if (m_currentRoleID.Length > 0)
         {
            // The loop stops at the first row whose column 0 text equals the stored ID, compared
            // exactly and with case. It walks view rows, so it works on the sorted grid.
            for (int rowInx = 0; rowInx < m_roleGrid.NonEmptyRows && !selectionMade; rowInx++)
            {
               if (m_roleGrid.SpreadSheetCtrl.Cells[rowInx, 0].Value.ToString() == m_currentRoleID)
               {
                  selectionMade = true;
                  m_roleGrid.SetSelectedRow(rowInx, 0, true);
               }
            }
         }

         if (!selectionMade)
         {
            if (m_roleGrid.NonEmptyRows > 0)
            {
               m_currentRoleID = m_roleGrid.SpreadSheetCtrl.Cells[0, 0].Value.ToString();
               m_roleGrid.SetSelectedRow(0, 0, true);
            }
            else
            {
               m_currentRoleID = "";
            }
         }
      }

      /// <summary>
      /// Takes the licensed count as an argument because the checkbox handler passes a pending
      /// value before storing it. Besides the label, it sets the message panel text and which of
      /// the two help links shows.
      /// </summary>
      void Setlabel_NumberUsersRemaining(uint NumberOfLicensedLicencees)
      {
         uint MaxLicenses = m_MaxAllowedLicenses;
         // uint arithmetic gives the free license count. For example, max 5 and 3 used gives "2
         // licenses remaining"; with 1 unused the plural 's' is left off.
         uint NumberOfUnusedLicenses = MaxLicenses - NumberOfLicensedLicencees;
         // Example: a maximum of 1 with 1 used gives "0 licenses remaining", but the next test
         // then hides the label because the maximum is 1.
         this.label_NumberUsersRemaining.Text = NumberOfUnusedLicenses.ToString() + " license";

         if (1 != NumberOfUnusedLicenses)
         {
            this.label_NumberUsersRemaining.Text += 's';
         }

         this.label_NumberUsersRemaining.Text += " remaining";

         // Single-license and BUILD/INTEGRATED products hide the count, which matches
         // InitializeUserListTab hiding the Licensed column for the same cases.
         if ((1 == MaxLicenses) ||
            (FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.BUILD) ||
            (FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.INTEGRATED)
            )
         {
            label_NumberUsersRemaining.Hide();
         }
         else if (NumberOfUnusedLicenses == 0)
         {
            label_NumberUsersRemaining.Show();
            // Bold marks that no licenses are left. A new Font is built from the form's font on
            // each call.
            label_NumberUsersRemaining.Font = new Font(this.Font, FontStyle.Bold);
         }
         else
         {
            label_NumberUsersRemaining.Show();
            label_NumberUsersRemaining.Font = new Font(this.Font, FontStyle.Regular);
         }

         // Three message cases follow: no company users, a product that hides licensing, or the
         // state of the licenses.
         if (CompanyHasUsers == false)
         {
            // Index 0 is the all-companies view, so the longer message mentions other companies
            // only while their rows can be shown.
            if (dataSourceUserList_All.Count != 0 && m_comboShowWhichUsers.SelectedIndex == 0)
            {
               m_labelUserListMsg.Text = "There are no users set up in this company, but there are users in other companies. To create the administrator, click the 'New user' button or add a user from another company as the administrator. To hide users in other companies, click the 'Show' drop down.";
            }
            else
            {
               m_labelUserListMsg.Text = "There are no users set up in this company. To create the administrator, click the 'New user' button.";
            }

            m_hyperLinkSetUpAccountant.Hide();
            m_hyperLinkGetMoreLicenses.Hide();
         }
         else if (1 == MaxLicenses ||
                  (FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.BUILD) ||
                  (FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.INTEGRATED)
                  )
         {
            // With licensing hidden, the message is blank and both help links show.
            m_labelUserListMsg.Text = string.Empty;
            m_hyperLinkSetUpAccountant.Show();
            m_hyperLinkGetMoreLicenses.Show();
         }
         else
         {
            // Adjust the hyperlink location since the number remaining is always shown here.
            m_hyperLinkSetUpAccountant.Location = new Point(3, 40);

            // Equal counts mean every user is already licensed, so there are free licenses but no
            // one waiting for one.
            if (NumberOfUnusedLicenses > 0 && dataSourceUserList_All.Count == LicensedUserCount)
            {
               m_labelUserListMsg.Text = "Users who are not licensed cannot log into Ledgerline. The number of Ledgerline licenses available depends on the serial number(s) used to register.";
               m_hyperLinkSetUpAccountant.Show();
               m_hyperLinkGetMoreLicenses.Hide();
            }
            else if (NumberOfUnusedLicenses > 0 && dataSourceUserList_All.Count > LicensedUserCount)
            {
               m_labelUserListMsg.Text = "Because you have licenses available, unlicensed users will be automatically licensed when they log in. To restrict a user's access to sensitive information, do not simply unlicense them. Instead, ";

               if (FeatureRoles)
               {
                  m_labelUserListMsg.Text += "click Edit User's Roles to choose roles for this user.";
               }
               else
               {
                  m_labelUserListMsg.Text += "click Edit User's Rights, and then choose the Selected Access option.";
               }
               m_hyperLinkSetUpAccountant.Show();
               m_hyperLinkGetMoreLicenses.Hide();
            }
            else
            {
               // Reached when no licenses remain. The text reports the maximum, not the used
               // count.
               string userCount = MaxLicenses.ToString();

               m_labelUserListMsg.Text =
                  "You have " + userCount + " licensed users, which is the maximum number allowed according to " +
                  "your license agreement. If you need to give another user access to Ledgerline, you will have to " +
                  "take away access from someone else first (uncheck the licensed checkbox). Then their license " +
                  "will be available for someone else.";

               m_hyperLinkSetUpAccountant.Hide();
               m_hyperLinkGetMoreLicenses.Show();
            }
         }
      }

      /// <summary>
      /// Builds both lists in two passes: licensees from the licensee store, then user records not
      /// already listed. Users found only in the second pass are also inserted into the licensee
      /// store, unlicensed, so the store covers every listed user.
      /// </summary>
      void InitializeListOfUsers()
      {
         //Show list of all users
         dataSourceUserList_All.Clear();
         // Both lists are emptied in place, so references held to these list objects stay valid.
         dataSourceUserList.Clear();

         UserListViewData tempData = null;

         NumberCompanyLevelUsers = 0;

         // Each GetFirstUser and GetNextUser step is followed by reads of
         // CInteropEnvironmentUserRecord's fields, which hold the current licensee.
         if (CLicenseesDataInterface.GetFirstUser())
         {
            bool bNonInteractive = false;

            do
            {
               // Reset on each row, so the non-interactive flag of the previous row does not carry
               // over.
               bNonInteractive = false;

               // Clear out anything left in the UserData
               tempData = new UserListViewData();

               tempData.Licensed = CInteropEnvironmentUserRecord.m_bIsLicensed;
               tempData.Name = CInteropEnvironmentUserRecord.m_strUserName;
               // The licensee store's email is kept for ' *' rows; company users take the email
               // from their record below.
               tempData.Email = CInteropEnvironmentUserRecord.m_strEmail;

               User companyLevelUser = new User();

               // A licensee is a company-level user only if the user record loads by exact-case
               // name. Non-interactive users are left out of both lists. A name with no record
               // becomes a " *" row with an add-to-company hyperlink, shown only in the full list.
               if (companyLevelUser.LoadCaseSensitive(tempData.Name))
               {
                  if (!companyLevelUser.IsNonInteractiveUser)
                  {
                     bNonInteractive = false;
                     NumberCompanyLevelUsers++;
                     tempData.Admin = companyLevelUser.IsAdmin;
                     // For a locked user, GetUserRights is called again below so the unlock link
                     // is appended to plain rights text.
                     tempData.Rights = GetUserRights(companyLevelUser);
                     tempData.Email = companyLevelUser.Email;

                     // Show lock on users locked out
                     if (!ForceReadOnly && companyLevelUser.LoginLockout)
                     {
                        // Marker and link are added together; m_grid_HyperlinkClicked removes both
                        // by length.
                        tempData.Name += szLockUser;
                        tempData.Rights = GetUserRights(companyLevelUser) + szLockoutLink;
                        tempData.Hyperlink = (int)HyperlinkType.LockHyperlink;
                     }

                     dataSourceUserList.Add(tempData);
                  }
                  else
                  {
                     bNonInteractive = true;
                  }
               }
               else if (!ForceReadOnly)
               {
                  tempData.Name += szNotCompanyUser;
                  tempData.Rights = "No access - ~Add user to this company~";
                  tempData.Hyperlink = (int)HyperlinkType.CompanyHyperlink;

                  m_FoundExternalUser = true;
               }

               // Non-interactive users are kept out of the full list as well, so they never appear
               // or count toward LicensedUserCount.
               if (!bNonInteractive)
               {
                  dataSourceUserList_All.Add(tempData);
               }
            }
            while (CLicenseesDataInterface.GetNextUser());
         }

         // Finally add each user managed by security as well.
         UserList userList = new UserList();

         // The filter comes from ComposeNonInteractiveUserFilterGroup; IsUserRecord below further
         // limits which entries are added.
         userList.Filter = UserList.ComposeNonInteractiveUserFilterGroup();
         userList.Load(userList.Filter);

         foreach (User user in userList)
         {
            bool isInaccessibleEnd = false;

            foreach (UserListViewData found in dataSourceUserList_All)
            {
               // Markers are stripped before comparing, so a " *" or " **" row still counts as
               // present.
               if (GetRealName(found.Name) == user.Name)
               {
                  isInaccessibleEnd = true;

                  break;
               }
            }

            // isInaccessibleEnd is true when the name is already listed, so only user records
            // missing from the licensee pass are added here.
            if (!isInaccessibleEnd && user.IsUserRecord)
            {
               tempData = new UserListViewData();
               tempData.Name = user.Name;
               tempData.Licensed = false;
               tempData.Rights = UserListView.GetUserRights(user);
               tempData.Admin = user.IsAdmin;
               tempData.Email = user.Email;
               
               // A user record here is a company user, so the row goes into both lists and shows
               // in either view.
               dataSourceUserList_All.Add(tempData);
               dataSourceUserList.Add(tempData);

               // InsertNewUser takes no arguments, so the record fields are set first. This user
               // enters the licensee store unlicensed.
               CInteropEnvironmentUserRecord.m_strUserName = tempData.Name; 
               CInteropEnvironmentUserRecord.m_bIsLicensed = tempData.Licensed; 
               CInteropEnvironmentUserRecord.m_bIsAdministrator = tempData.Admin; 
               CInteropEnvironmentUserRecord.m_strEmail = tempData.Email;

               CLicenseesDataInterface.InsertNewUser();
            }
         }

         // The first refresh after setup; it comes after the combo change that m_bDontDoRefresh
         // swallowed.
         RefreshScreen(null);
      }

      /// <summary>
      /// Builds the text for the rights column. With roles, an active user gets a comma list of
      /// role IDs and an inactive user gets "Inactive"; without roles, a summary of access. It
      /// returns null for a null user, for an active user with no roles, or for a summary value the
      /// switch does not list.
      /// </summary>
      static public string GetUserRights(User user)
      {
         string szAccess = null;
         if (user != null)
         {
            if (UserListView.FeatureRoles)
            {
               if (user.IsActive)
               {
                  foreach (Role role in user.Roles)
                  {
                     // Each ID is followed by ", ", and the trailing two characters are cut below.
                     // Example: roles A and B build "A, B, ", which becomes "A, B".
                     szAccess += role.RoleID + ", ";
                  }
                  if (!String.IsNullOrEmpty(szAccess))
                  {
                     szAccess = szAccess.Substring(0, szAccess.Length - 2);
                  }
               }
               else
               {
                  szAccess = "Inactive";
               }
            }
            else
            {
               if (user.IsActive)
               {
                  switch (user.AccessSummary)
                  {
                     case Role.AccessSummaryType.AllAccess:
                        {
                           szAccess = "All areas";
                           if (user.IsAdmin)
                           {
                              szAccess += ", admin";
                           }
                           break;
                        }
                     case Role.AccessSummaryType.SelectedAccess:
                        {
                           szAccess = "Selected areas";
                           break;
                        }
                     case Role.AccessSummaryType.NoAccess:
                        {
                           szAccess = "No access";
                           break;
                        }
                  }
               }
               else
               {
                  // An inactive user reads "No access" here, while with roles the same user reads
                  // "Inactive".
                  szAccess = "No access";
               }
            }
         }

         return (szAccess);
      }

      /// <summary>
      /// Adds one row per role, leaving out roles with a blank ID and roles whose Guid is among the
      /// non-interactive users' roles. HasRole marks the roles the given user holds; with a null
      /// user every row is false.
      /// </summary>
      static public void SetListOfRoles(ArrayList dataSource, User user)
      {
         HashSet<Guid> dbSuppliedGuids = User.GetNonInteractiveRoleGuids();

         RoleList roleList = new RoleList();

         foreach (Role role in roleList)
         {
            if (role.RoleID != "" && !dbSuppliedGuids.Contains(role.Guid))
            {
               RoleListViewData tempData = new RoleListViewData();

               tempData.Guid = role.Guid;
               tempData.Name = role.RoleID;
               tempData.Description = role.Description;
               // HasRole looks the role up by ID, not by Guid.
               tempData.HasRole = ((user != null) && user.HasRole(role.RoleID));
               dataSource.Add(tempData);
            }
         }
      }

      static public void SetListOfRoles(ArrayList dataSource)
      {
         // Overload for the role tab, where no user is being edited, so every HasRole is false.
         UserListView.SetListOfRoles(dataSource, null);
      }

      /// <summary>
      /// UserID and email preset the new user: the add-to-company link passes an existing name and
      /// email, while the New button passes none. The user is saved only when the dialog returns OK
      /// and left the user modified.
      /// </summary>
      protected void NewUser(string UserID, string email)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         User user = new User();

         // A fresh Guid is made up front, so the user has an identity before any dialog or save.
         user.GenerateUniqueUserGuid();
         user.Name = UserID;
         user.IsActive = true;
         user.Email = email;

         Form dlg = null;
         // The first user in a company gets the first-user dialog, which creates the
         // administrator. Later users get the roles or rights dialog.
         if (CompanyHasUsers)
         {
            if (UserListView.FeatureRoles)
            {
               dlg = new UserRolesView(user, !ExclusiveAccess, true, false, false);
            }
            else
            {
               dlg = new UserRightsView(user, !ExclusiveAccess, true, false, false);
            }
         }
         else
         {
            // FirstUserRightsView takes only the user and no read-only flag.
            dlg = new FirstUserRightsView(user);
         }

         if (DialogResult.OK == dlg.ShowDialog(this))
         {
            SaveUser(user);
         }
      }

      /// <summary>
      /// Writes the user record, then brings the licensee store and both lists in line with it. It
      /// is also the handler for the add-email dialog's save trigger.
      /// </summary>
      protected void SaveUser(User user)
      {
         if (user.IsModified == false)
         {
            return;
         }
         // Update() repaints before the blocking saves. Pending license checkbox changes are
         // written first, so UpdateUser below sees each row's stored license state.
         Update();
         SaveLicensees();

         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
         // The user record is saved before the licensee store is touched, so a failed licensee
         // write does not undo the record.
         user.Save();

         // These static fields feed InsertNewUser below when the user is not yet a licensee;
         // UpdateUser takes its values as arguments instead.
         CInteropEnvironmentUserRecord.m_bIsAdministrator = user.IsAdmin;
         CInteropEnvironmentUserRecord.m_strUserName = user.Name;
         CInteropEnvironmentUserRecord.m_strEmail = user.Email;

         // Default license state for a user not already in the licensee list: licensed only while
         // a free license remains and more than one license exists. The loop below replaces it
         // with the row's current state when the name is found.
         if (m_UsedLicenseCount < m_MaxAllowedLicenses &&
            m_MaxAllowedLicenses > 1)
         {
            CInteropEnvironmentUserRecord.m_bIsLicensed = true;
         }
         else
         {
            CInteropEnvironmentUserRecord.m_bIsLicensed = false;
         }

         ErrorType databaseError;

         bool foundMatch = false;

         foreach (UserListViewData data in dataSourceUserList_All)
         {
            string name = GetRealName(data.Name);

            // String.Compare is case-sensitive here, so a licensee whose name differs only in case
            // is treated as new and inserted.
            if (String.Compare(user.Name, name) == 0)
            {
               foundMatch = true;
               CInteropEnvironmentUserRecord.m_bIsLicensed = data.Licensed;
               break;
            }
         }

         if (foundMatch)
         {
            // The row's own license state is written back, so saving a user's details does not
            // change whether they are licensed.
            databaseError = (ErrorType)CLicenseesDataInterface.UpdateUser(user.Name, user.IsAdmin, CInteropEnvironmentUserRecord.m_bIsLicensed, user.Email);
         }
         else
         {
            databaseError = (ErrorType)CLicenseesDataInterface.InsertNewUser();

            // An insert past the license limit still succeeds in the database but is reported as
            // enMaxLicensesCountReached. The switch below then warns, and the new row is added
            // unlicensed.
            if (databaseError == ErrorType.enNoError &&
                m_UsedLicenseCount >= m_MaxAllowedLicenses &&
                m_MaxAllowedLicenses > 1 &&
                FlavorManager.GetProductType() != FlavorManager.WelvivioProductTypeCode.BUILD &&
                FlavorManager.GetProductType() != FlavorManager.WelvivioProductTypeCode.INTEGRATED)
            {
               // OK warning...
               databaseError = ErrorType.enMaxLicensesCountReached;
            }
         }

         bool SaveToSpreadsheet = false;
         // Any other error value, such as enInvalidUsername or enRegKeyError, shows no message and
         // leaves both lists unchanged.
         switch (databaseError)
         {
            case ErrorType.enNoError:
               {
                  // No error, save it to the spreadsheet
                  SaveToSpreadsheet = true;
                  break;
               }
            case ErrorType.enDatabaseError:
               {
                  ZenvatoMessageBox.Show(this, 17743L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                  break;
               }
            case ErrorType.enUserLimitReached:
            case ErrorType.enMaxLicensesCountReached:
               {
                  // Message Drop, no register, save to spreadsheet
                  ZenvatoMessageBox.Show(this, 17744L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                  SaveToSpreadsheet = true;
                  break;
               }
         }

         if (SaveToSpreadsheet)
         {
            if (foundMatch)
            {
               // A second pass finds the same row by plain name to copy the saved fields onto it.
               foreach (UserListViewData data in dataSourceUserList_All)
               {
                  string name = GetRealName(data.Name);

                  if (name == user.Name)
                  {
                     // Assigning the stripped name removes a ' *' marker, so a row from another
                     // company becomes a plain company row after the save.
                     data.Name = name;
                     data.Rights = GetUserRights(user);
                     data.Admin = user.IsAdmin;
                     data.Email = user.Email;
                     break;
                  }
               }
            }
            else
            {
               UserListViewData tempData = new UserListViewData();

               // Only a clean insert is shown as licensed, so the row matches m_bIsLicensed as
               // computed above.
               tempData.Licensed = (databaseError == ErrorType.enNoError);
               tempData.Name = user.Name;
               tempData.Rights = GetUserRights(user);
               tempData.Admin = user.IsAdmin;
               tempData.Email = user.Email;
               dataSourceUserList_All.Add(tempData);
            }

            // The company-only list and its count are rebuilt from the full list, so both stay
            // consistent with the full-list entry updated or added above.
            NumberCompanyLevelUsers = 0;
            // A new list is assigned rather than cleared, and RefreshScreen binds the grid to it.
            dataSourceUserList = new ArrayList();

            // ' *' rows stay only in the full list after the rebuild.
            foreach (UserListViewData data in dataSourceUserList_All)
            {
               // A row belongs to this company when GetRealName finds no marker to strip, or when it
               // carries the " **" (locked out) marker. Rows with " *" (other companies only) fail.
               if (data.Name == GetRealName(data.Name) || data.Name.EndsWith(szLockUser))
               {
                  dataSourceUserList.Add(data);
                  NumberCompanyLevelUsers++;
               }
            }
         }

         // The saved user's row is selected again after the rebind.
         RefreshScreen(user.Name);
      }

      /// <summary>
      /// Returns the name with one trailing marker removed, or unchanged when it has none; null
      /// stays null.
      /// </summary>
      string GetRealName(string name)
      {
         string trueName = name;

         if (trueName != null)
         {
            if (trueName.EndsWith(szNotCompanyUser))
            {
               // Only one marker is stripped. " **" also ends in " *", so the " *" test runs first
               // and a locked name such as "Bob **" comes back as "Bob *".
               trueName = trueName.Remove(trueName.Length - UserListView.szNotCompanyUser.Length, UserListView.szNotCompanyUser.Length);
            }
            else if (trueName.EndsWith(szLockUser))
            {
               trueName = trueName.Remove(trueName.Length - UserListView.szLockUser.Length, UserListView.szLockUser.Length);
            }
         }
         return trueName;
      }

      /// <summary>
      /// Returns the row at the grid's current model row from the bound list, or a new empty row
      /// when nothing is bound or the index is past the end. Callers test the returned Name for
      /// null.
      /// </summary>
      UserListViewData GetSelectedUserIDFromGrid()
      {
         UserListViewData userListDataItem = new UserListViewData();
         if (m_grid.DataSource != null)
         {
            ArrayList dataSource = (ArrayList)m_grid.DataSource;

            if (dataSource.Count > 0 &&
                m_grid.CurrentModelRow < dataSource.Count)
            {
               // CurrentModelRow indexes the bound list in data order, not in the sorted view
               // order.
               userListDataItem = (UserListViewData)dataSource[m_grid.CurrentModelRow];
            }
         }

         return (userListDataItem);
      }

      /// <summary>
      /// Returns the Name of the selected role row, or null when the grid is unbound, empty or its
      /// index is out of range.
      /// </summary>
      string GetSelectedRoleIDFromGrid()
      {
         string selectedRole = null;

         if (m_roleGrid.DataSource != null)
         {
            ArrayList dataSource = (ArrayList)m_roleGrid.DataSource;

            if (dataSource.Count > 0 &&
                m_roleGrid.CurrentModelRow < dataSource.Count)
            {
               RoleListViewData roleListDataItem = (RoleListViewData)dataSource[m_roleGrid.CurrentModelRow];

               if (roleListDataItem != null)
               {
                  selectedRole = roleListDataItem.Name;
               }
            }
         }

         return selectedRole;
      }

      /// <summary>
      /// Loads the user by ID, runs the cloud-owner email guard, opens the roles or rights dialog
      /// and saves on OK. A failed load shows a warning instead.
      /// </summary>
      private void EditUser(string UserID)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         User user = new User();

         if (user.SafeLoadByUserID(UserID))
         {
            bool cancel = false;
            if (user.IsCloudOwner)
            {
               // A cloud owner's email may be changed only by that owner, when allowed and after
               // confirming. Otherwise the edit is cancelled before the dialog opens.
               if (User.CanChangeCloudOwnerEmail && user.IsCurrentUser)
               {
                  DialogResult drChangeEmail = ZenvatoMessageBox.Show(
                     this,
                     0, //don't have string id's.
                     ResourceManager.Instance.GetString("CloudOnboarding.CloudOwner.ChangeEmailWarning"),
                     System.Windows.Forms.MessageBoxIcon.Warning,
                     MessageBoxExButtons.YesNo);

                  // Only No cancels; any other answer goes on to the edit dialog.
                  cancel = drChangeEmail == System.Windows.Forms.DialogResult.No;
               }
               else
               {
                  // Cannot change cloud owner e-mail.
                  CloudConnect.ShowCannotChangeDataOwnerEmailWarning(this);

                  cancel = true;
               }
            }

            if (!cancel)
            {
               Form dlg = null;
               if (UserListView.FeatureRoles)
               {
                  dlg = new UserRolesView(user, !ExclusiveAccess, false, false, false);
               }
               else
               {
                  dlg = new UserRightsView(user, !ExclusiveAccess, false, false, false);
               }

               if (DialogResult.OK == dlg.ShowDialog(this))
               {
                  // An OK with no change leaves both the user record and the licensee store alone.
                  if (user.IsModified)
                  {
                     SaveUser(user);

                     // When the edited user is the signed-in user, the cached current user is
                     // reloaded so that later checks in this session see the new rights.
                     if (String.Compare(user.Name, CompanyContext.Instance.CurrentUser.Name, true) == 0)
                     {
                        CompanyContext.Instance.CurrentUser.Load(CompanyContext.Instance.CurrentUser.Guid);
                     }
                  }
               }

            }
         }
         else
         {
            ZenvatoMessageBox.Show(this, 29709L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      /// <summary>
      /// The user is loaded only to confirm that it exists; the password dialog takes the ID itself
      /// and is disposed as soon as it closes.
      /// </summary>
      private void ResetPassword(string UserID)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         User user = new User();

         if (user.SafeLoadByUserID(UserID))
         {
            Form dlg = new ChangePassword(UserID, !ExclusiveAccess, true);
            dlg.ShowDialog();
            dlg.Dispose();
         }
         else
         {
            ZenvatoMessageBox.Show(this, 6612L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      /// <summary>
      /// In this class crystalExternalPassword is set only by SetCrystalExternalPassword, and the
      /// database account changes only on close, in SaveCrystalUser.
      /// </summary>
      private void ResetPasswordForExternalCrystalUser()
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         using (Form form = new ChangelExternalPassword(this))
         {
            form.ShowDialog();
         }


      }

      /// <summary>
      /// Saves only on OK with changes. m_currentRoleID is set before Save so any role refresh that
      /// follows, such as Role_RoleSaved's, reselects this role.
      /// </summary>
      private void EditRole(Role role, bool readOnly)
      {
         if (role != null)
         {
            SecurityControlTabView dlg = new SecurityControlTabView(role, readOnly, SecurityControlTabView.ViewType.RoleView);
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
               if (role.IsModified)
               {
                  m_currentRoleID = role.RoleID;
                  role.Save();
               }
            }
         }
      }

      /// <summary>
      /// Order: flavor handling, license limit, column definitions, then the user load. Setting the
      /// combo index here, before any rows exist, raises the change event that m_bDontDoRefresh
      /// swallows.
      /// </summary>
      protected void InitializeUserListTab()
      {
         // In read-only mode the combo is left with no selection, so RefreshScreen binds the
         // company-only list.
         if (!ForceReadOnly)
         {
            m_comboShowWhichUsers.SelectedIndex = (int)ShowWhichUsersComboOptions.ShowUsersInAllCompanies;
         }

         HandleProgramFlavors();

         m_MaxAllowedLicenses = CLicenseesDataInterface.GetAllowedUserCount();

         BaseColDefVisibility licensedVisibility = BaseColDefVisibility.Visible;
         int userNameColumnWidth = 1950;
         int rightsColumnWidth = 3200;
         int licensedColumnWidth = 900;
         int emailColumnWidth = 3950;

         // With one license, or in BUILD/INTEGRATED products, the Licensed column is hidden and
         // its width is given to the other columns.
         if (1 >= CLicenseesDataInterface.GetAllowedUserCount() ||
            FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.BUILD ||
            FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.INTEGRATED)
         {
            // The widths add up to 10000 in both layouts: 1950 + 3200 + 900 + 3950 when the
            // Licensed column shows, and 2500 + 3500 + 0 + 4000 when it is hidden.
            licensedVisibility = BaseColDefVisibility.Hidden;
            licensedColumnWidth = 0;

            userNameColumnWidth = 2500;
            rightsColumnWidth = 3500;
            emailColumnWidth = 4000;
         }

         // isReadOnly goes only to the Licensed checkbox column; the other columns pass fixed
         // values.
         bool isReadOnly = !ExclusiveAccess;

         GenericColDefData displayUserLicensed = new GenericColDefData((int)GridColumn.UserIsLicensed, "Licensed", "Licensed", licensedColumnWidth, false, false, licensedVisibility, isReadOnly);
         displayUserLicensed.DisplayFormatType = BaseColDisplayFormatType.CheckBoxformat;
         displayUserLicensed.HeaderAlignment = BaseColAlignmentType.Center;
         displayUserLicensed.Alignment = BaseColAlignmentType.Center; 

         GenericColDefData displayUserName = new GenericColDefData((int)GridColumn.UserName, "User Name", "Name", userNameColumnWidth, false, false, BaseColDefVisibility.Visible, true);
         displayUserName.DisplayFormatType = BaseColDisplayFormatType.StringFormat;
         displayUserName.HeaderAlignment = BaseColAlignmentType.Center;
         // Name is also the grid's default sort column, index 1.
         displayUserName.SortType = GenericColSortType.Ascending;

         string accessAreasOrRoles;
         if (UserListView.FeatureRoles)
         {
            accessAreasOrRoles = "Roles for This Company";
         }
         else
         {
            accessAreasOrRoles = "Access Areas for This Company";
         }

         // The Rights column is the hyperlink column whose clicks m_grid_HyperlinkClicked handles.
         HyperLinkColDefData displayUserRights = new HyperLinkColDefData((int)GridColumn.UserAccessRights, accessAreasOrRoles, "Rights", rightsColumnWidth, false, false, BaseColDefVisibility.Visible, false);
         displayUserRights.HeaderAlignment = BaseColAlignmentType.Center;

         GenericColDefData displayEmail = new GenericColDefData((int)GridColumn.UserEmail, "Email", "Email", emailColumnWidth, false, false, BaseColDefVisibility.Visible, true);
         displayEmail.DisplayFormatType = BaseColDisplayFormatType.CellNoteOnTipWindow;
         displayEmail.HeaderAlignment = BaseColAlignmentType.Center;
         displayEmail.SortType = GenericColSortType.Ascending;

         m_grid.AddColumn(displayUserLicensed);
         m_grid.AddColumn(displayUserName);
         m_grid.AddColumn(displayUserRights);
         m_grid.AddColumn(displayEmail);
         // The column count must match the four columns added above; NumColumns is set to 4 for
         // this reason.
         m_grid.SpreadSheetCtrl.ColumnCount = (int)GridColumn.NumColumns;
         // Header cell (0, 3) is the fourth column, Email, and gets its own back color.
         m_grid.SpreadSheetCtrl.ColumnHeader.Cells.Get(0, 3).BackColor = System.Drawing.Color.FromArgb(236, 233, 216);

         // Loaded last, after every column exists, because it ends in RefreshScreen, which binds
         // the rows.
         InitializeListOfUsers();

         // With no ' *' rows, the two lists hold the same rows and the Show choice would change
         // nothing.
         if (m_FoundExternalUser == false)
         {
            m_comboShowWhichUsers.Hide();
            label2.Hide();
            m_labelStarExplained.Hide();
         }
      }

      /// <summary>
      /// Called only when roles are on. The columns are added once, then the first fill uses the
      /// default sort.
      /// </summary>
      protected void InitializeRoleListTab()
      {
         GenericColDefData displayRoleID = new GenericColDefData((int)RoleGridColumn.RoleID, "Role", "Name", 2000, false, false, BaseColDefVisibility.Visible, true);
         displayRoleID.HeaderAlignment = BaseColAlignmentType.Center;
         displayRoleID.SortType = GenericColSortType.Ascending;
         m_roleGrid.AddColumn(displayRoleID);

         GenericColDefData displayRoleDesc = new GenericColDefData((int)RoleGridColumn.RoleDescription, "Description", "Description", 8000, false, false, BaseColDefVisibility.Visible, true);
         displayRoleDesc.HeaderAlignment = BaseColAlignmentType.Center;
         m_roleGrid.AddColumn(displayRoleDesc);

         // True on the first fill, so the rows are sorted by the default column.
         RefreshRoleScreen(true);

         m_labelRoleMessage.Text = ResourceManager.Instance.GetString("User.Security.RoleList.Message");
      }

      /// <summary>
      /// Sets the Data Access tab from whether the external database login exists. If it does, the
      /// login option is chosen and the password is masked; if not, the BLANK_PASSWORD placeholder
      /// shows and Change is disabled.
      /// </summary>
      protected void InitializeCrystalTab()
      {
         m_CompanyUser = null;

         // Setup the default company user information
         m_CompanyUser = new User();
         // An empty key loads the company-level user record.
         m_CompanyUser.Load(new KeyInfo<string>(""), null);

         // Whether the account exists decides the option shown, not any choice made earlier in
         // this dialog.
         bool doesExternalDBUserExist = CompanyContext.Instance.DoesDbUserExist(CompanyContext.DBUserID.External);
         externalPasswordChanged = false;
         if (doesExternalDBUserExist)
         {
            // Checking this radio raises its CheckedChanged, which enables Change; the line after
            // the masking then sets Change from exclusive access instead.
            this.m_rbtnLoginInformation.Checked = true;
            this.SetCrystalExternalPasswordWithAsterisks();
            m_btnChange.Enabled = ExclusiveAccess;
         }
         else
         {
            this.m_ExternalPassword.Font = new Font("Tahoma", 8.25f, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.m_ExternalPassword.Text = UserListView.BLANK_PASSWORD;
            this.m_btnChange.Enabled = false;
         }
         this.m_ExternalUserID.Text = externalDBUserID;
         this.m_rbtnNone.Enabled = ExclusiveAccess;
         this.m_rbtnLoginInformation.Enabled = ExclusiveAccess;
      }

      /// <summary>
      /// Returns false to keep the dialog open when login access is chosen with the placeholder
      /// password, or when a user validation error is thrown. The cursor is restored in finally on
      /// every path.
      /// </summary>
      bool SaveCrystalUser()
      {
         Cursor originalCursor = this.Cursor;
         this.Cursor = Cursors.WaitCursor;

         try
         {
            // Runs on every close; with None chosen and no external account, nothing changes.
            if (m_rbtnLoginInformation.Checked == true)
            {
               // BLANK_PASSWORD is the placeholder text shown when no external account exists.
               // Choosing login access while the placeholder is still shown is refused, and the
               // dialog stays open.
               if (String.Compare(m_ExternalPassword.Text, UserListView.BLANK_PASSWORD) == 0)
               {
                  ZenvatoMessageBox.Show(this, 17132L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                  return false;
               }

               // The database account is rewritten only when a new password was entered through
               // Change.
               if (externalPasswordChanged == true)
               {
                  UpdateDBUser(m_ExternalUserID.Text, crystalExternalPassword);
               }

            }
            else
            {
               // Choosing None removes the external database account, if one exists, when the
               // dialog closes.
               if (CompanyContext.Instance.DoesDbUserExist(CompanyContext.DBUserID.External))
               {
                  RemoveDBUser(m_ExternalUserID.Text);
               }
               crystalExternalPassword = String.Empty;
            }
         }
         catch (Sage.Zenvato.BusinessLogic.UserValidationException ex)
         {
            // Validation errors are shown through UserRightsView's shared handler, and false then
            // keeps the dialog open.
            UserRightsView.HandleUserValidationException(ex, this);
            return false;
         }
         finally
         {
            this.Cursor = originalCursor;
         }

         return true;
      }

      /// <summary>
      /// Public entry for the password dialog. It masks the label and records whether the next
      /// close should rewrite the account.
      /// </summary>
      public void SetCrystalExternalPassword(string newPassword, bool wasExternalPasswordChanged )
      {
         crystalExternalPassword = newPassword;
         SetCrystalExternalPasswordWithAsterisks();
         externalPasswordChanged = wasExternalPasswordChanged;
      }

      /// <summary>
      /// Returns the assigned text, eight asterisks; the callers in this class ignore the result.
      /// </summary>
      public string SetCrystalExternalPasswordWithAsterisks()
      {
         return m_ExternalPassword.Text = "********";
         
      }

      void UpdateDBUser(string userId, string password)
      {
         // The password is trimmed first, so leading and trailing spaces are not stored. Example:
         // " abc " becomes "abc", 3 characters, with no warning.
         string passwd = password.Trim();

         // Passwords longer than 8 characters only trigger a warning; the trimmed password is
         // still sent.
         if (passwd.Length > 8)
         {
            ZenvatoMessageBox.Show(this, 17809L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }

         CompanyContext.Instance.UpdateDBUser(userId, passwd);
      }

      void RemoveDBUser(string userId)
      {
         CompanyContext.Instance.RemoveDBUser(userId);
      }

      /// <summary>
      /// Iterates the list bound to m_grid, so only rows in the current view are written.
      /// </summary>
      private void SaveLicensees()
      {
         // Returns at once when no license checkbox has changed in this dialog.
         if (m_DirtyUserList)
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Only rows the checkbox handler marked Dirty are written. A name unknown to the
            // licensee store (enInvalidUsername) is inserted instead.
            foreach (UserListViewData data in (ArrayList)m_grid.DataSource)
            {
               if (data.Dirty)
               {
                  string name = GetRealName(data.Name);

                  // GetRealName removes a ' *' marker before the name is passed to the store.
                  ErrorType databaseError = (ErrorType)CLicenseesDataInterface.UpdateUser(name, data.Admin, data.Licensed, data.Email);

                  if (databaseError == ErrorType.enInvalidUsername)
                  {
                     CInteropEnvironmentUserRecord.m_strUserName = name;
                     CInteropEnvironmentUserRecord.m_bIsLicensed = data.Licensed;
                     CInteropEnvironmentUserRecord.m_bIsAdministrator = data.Admin;
                     CInteropEnvironmentUserRecord.m_strEmail = data.Email;
                     CLicenseesDataInterface.InsertNewUser();
                  }
               }
            }
         }
      }

      #region Designer Generated Code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      /// <summary>
      /// Backing fields for ExclusiveAccess, ForceReadOnly and the panel-hiding properties. OnLoad
      /// reads forceReadOnly directly.
      /// </summary>
      protected bool exclusiveAccess = false;
      protected bool forceReadOnly = false;
      protected bool forceHideSALPanel = false;
      protected bool forceHideRDAPanel = false;

      /// <summary>
      /// Creates and lays out every control and wires the handlers for the grid checkbox, buttons,
      /// combo, radios, links, and form Load, Closing and Closed. The positions here assume both
      /// top panels are visible, and OnLoad changes them when either one is hidden.
      /// </summary>
      private void InitializeComponent()
      {
         Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
         Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
         Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
         Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
         this.m_grid = new Sage.Zenvato.UI.Controls.RalnefenGrid.ZenvatoGrid();
         this.m_btnDelete = new System.Windows.Forms.Button();
         this.m_btnCopy = new System.Windows.Forms.Button();
         this.m_btnViewUserRights = new System.Windows.Forms.Button();
         this.m_btnNew = new System.Windows.Forms.Button();
         this.m_labelUserListMsg = new System.Windows.Forms.Label();
         this.m_btnClose = new System.Windows.Forms.Button();
         this.m_btnHelp = new System.Windows.Forms.Button();
         this.xtraTabControl1 = new Sage.Zenvato.UI.Controls.ZenvatoTabControl();
         this.xtraTabUserListPage = new System.Windows.Forms.TabPage();
         this.m_btnPasswordOptions = new System.Windows.Forms.Button();
         this.m_btnResetPassword = new System.Windows.Forms.Button();
         this.m_panelUserListMessageBorder = new System.Windows.Forms.Panel();
         this.m_panelUserListMessageBorderPadding = new System.Windows.Forms.Panel();
         this.m_hyperLinkSetUpAccountant = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
         this.m_hyperLinkGetMoreLicenses = new Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink();
         this.label2 = new System.Windows.Forms.Label();
         this.m_comboShowWhichUsers = new System.Windows.Forms.ComboBox();
         this.m_panelGridBorder = new System.Windows.Forms.Panel();
         this.m_labelStarExplained = new System.Windows.Forms.Label();
         this.m_btnEditUersRolesRights = new System.Windows.Forms.Button();
         this.label_NumberUsersRemaining = new System.Windows.Forms.Label();
         this.m_labelTwoStarExplained = new System.Windows.Forms.Label();
         this.xtraTabRolesListPage = new System.Windows.Forms.TabPage();
         this.m_labelRoleMessageBorder = new System.Windows.Forms.Panel();
         this.m_labelRoleMessageBorderPadding = new System.Windows.Forms.Panel();
         this.m_labelRoleMessage = new System.Windows.Forms.Label();
         this.m_panelRoleGridBorder = new System.Windows.Forms.Panel();
         this.m_roleGrid = new Sage.Zenvato.UI.Controls.RalnefenGrid.ZenvatoGrid();
         this.m_btnEditRole = new System.Windows.Forms.Button();
         this.m_btnNewRole = new System.Windows.Forms.Button();
         this.m_btnDeleteRole = new System.Windows.Forms.Button();
         this.m_btnCopyRole = new System.Windows.Forms.Button();
         this.xtraTabCrystalPage = new System.Windows.Forms.TabPage();
         this.m_gbDataFunctionsCrystal = new System.Windows.Forms.GroupBox();
         this.label_usingCrystal = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
         this.m_gbAccessOutsideZenvato = new System.Windows.Forms.GroupBox();
         this.m_btnChange = new System.Windows.Forms.Button();
         this.m_ExternalPassword = new System.Windows.Forms.Label();
         this.m_ExternalUserID = new System.Windows.Forms.Label();
         this.m_labelAccessOutsideZenvato = new System.Windows.Forms.Label();
         this.m_labelPassword = new System.Windows.Forms.Label();
         this.m_rbtnNone = new System.Windows.Forms.RadioButton();
         this.m_labelRecommendation = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
         this.m_rbtnLoginInformation = new System.Windows.Forms.RadioButton();
         this.m_labelID = new System.Windows.Forms.Label();
         this.m_oledbHelpLink = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
         this.label1 = new System.Windows.Forms.Label();
         this.m_CloudCollaborationUserControl = new Sage.Zenvato.UI.Users.UserControls.CloudCollaborationUserControl();
         this.m_SageAccountLoginUserControl = new Sage.Zenvato.UI.Users.UserControls.SageAccountLoginUserControl();
         this.xtraTabControl1.SuspendLayout();
         this.xtraTabUserListPage.SuspendLayout();
         this.m_panelUserListMessageBorder.SuspendLayout();
         this.m_panelUserListMessageBorderPadding.SuspendLayout();
         this.m_panelGridBorder.SuspendLayout();
         this.xtraTabRolesListPage.SuspendLayout();
         this.m_labelRoleMessageBorder.SuspendLayout();
         this.m_labelRoleMessageBorderPadding.SuspendLayout();
         this.m_panelRoleGridBorder.SuspendLayout();
         this.xtraTabCrystalPage.SuspendLayout();
         this.m_gbDataFunctionsCrystal.SuspendLayout();
         this.m_gbAccessOutsideZenvato.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_advisorNotificationIcon
         // 
         this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.m_advisorNotificationIcon.Location = new System.Drawing.Point(689, 21);
         this.m_advisorNotificationIcon.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
         // 
         // m_grid
         // 
         this.m_grid.AllowDoubleClickDrillDown = true;
         this.m_grid.AutoAddUnBoundRows = true;
         this.m_grid.AutoSort = false;
         this.m_grid.DefaultSortAscending = true;
         this.m_grid.DefaultSortColumn = 1;
         this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_grid.HorizontalScrollEnabled = false;
         this.m_grid.HyperlinkColor = System.Drawing.Color.Blue;
         this.m_grid.HyperlinkHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(33)))));
         this.m_grid.Location = new System.Drawing.Point(1, 1);
         this.m_grid.Margin = new System.Windows.Forms.Padding(3);
         this.m_grid.MinColumnPercentageWidth = 500;
         this.m_grid.Name = "m_grid";
         this.m_grid.OperationMode = Sage.Zenvato.UI.Controls.RalnefenGrid.OperationMode.RowMode;
         this.m_grid.ResetDefaultColumns = false;
         this.m_grid.RowCount = 500;
         this.m_grid.Size = new System.Drawing.Size(635, 183);
         this.m_grid.TabIndex = 0;
         this.m_grid.CheckBoxClicked += new Sage.Zenvato.UI.Controls.RalnefenGrid.CheckBoxClickedEventHandler(this.m_grid_CheckBoxClicked);
         // 
         // m_btnDelete
         // 
         this.m_btnDelete.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnDelete.Enabled = false;
         this.m_btnDelete.Location = new System.Drawing.Point(682, 167);
         this.m_btnDelete.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnDelete.Name = "m_btnDelete";
         this.m_btnDelete.Size = new System.Drawing.Size(104, 23);
         this.m_btnDelete.TabIndex = 9;
         this.m_btnDelete.Text = "&Delete User";
         this.m_btnDelete.UseVisualStyleBackColor = false;
         this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
         // 
         // m_btnCopy
         // 
         this.m_btnCopy.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnCopy.Enabled = false;
         this.m_btnCopy.Location = new System.Drawing.Point(682, 137);
         this.m_btnCopy.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnCopy.Name = "m_btnCopy";
         this.m_btnCopy.Size = new System.Drawing.Size(104, 23);
         this.m_btnCopy.TabIndex = 8;
         this.m_btnCopy.Text = "C&opy User";
         this.m_btnCopy.UseVisualStyleBackColor = false;
         this.m_btnCopy.Click += new System.EventHandler(this.m_btnCopy_Click);
         // 
         // m_btnViewUserRights
         // 
         this.m_btnViewUserRights.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnViewUserRights.Enabled = false;
         this.m_btnViewUserRights.Location = new System.Drawing.Point(682, 107);
         this.m_btnViewUserRights.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnViewUserRights.Name = "m_btnViewUserRights";
         this.m_btnViewUserRights.Size = new System.Drawing.Size(104, 23);
         this.m_btnViewUserRights.TabIndex = 7;
         this.m_btnViewUserRights.Text = "&View User\'s Rights";
         this.m_btnViewUserRights.UseVisualStyleBackColor = false;
         this.m_btnViewUserRights.Click += new System.EventHandler(this.m_btnViewUserRights_Click);
         // 
         // m_btnNew
         // 
         this.m_btnNew.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnNew.Location = new System.Drawing.Point(682, 47);
         this.m_btnNew.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnNew.Name = "m_btnNew";
         this.m_btnNew.Size = new System.Drawing.Size(104, 23);
         this.m_btnNew.TabIndex = 5;
         this.m_btnNew.Text = "&New User";
         this.m_btnNew.UseVisualStyleBackColor = false;
         this.m_btnNew.Click += new System.EventHandler(this.m_btnNew_Click);
         // 
         // m_labelUserListMsg
         // 
         this.m_labelUserListMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_labelUserListMsg.Location = new System.Drawing.Point(5, 5);
         this.m_labelUserListMsg.Margin = new System.Windows.Forms.Padding(0);
         this.m_labelUserListMsg.Name = "m_labelUserListMsg";
         this.m_labelUserListMsg.Size = new System.Drawing.Size(758, 68);
         this.m_labelUserListMsg.TabIndex = 11;
         // 
         // m_btnClose
         // 
         this.m_btnClose.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnClose.Location = new System.Drawing.Point(313, 615);
         this.m_btnClose.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnClose.Name = "m_btnClose";
         this.m_btnClose.Size = new System.Drawing.Size(88, 23);
         this.m_btnClose.TabIndex = 1;
         this.m_btnClose.Text = "Save and &Close";
         this.m_btnClose.UseVisualStyleBackColor = false;
         this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
         // 
         // m_btnHelp
         // 
         this.m_btnHelp.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnHelp.Location = new System.Drawing.Point(435, 615);
         this.m_btnHelp.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnHelp.Name = "m_btnHelp";
         this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
         this.m_btnHelp.TabIndex = 2;
         this.m_btnHelp.Text = "&Help";
         this.m_btnHelp.UseVisualStyleBackColor = false;
         this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
         // 
         // xtraTabControl1
         // 
         this.xtraTabControl1.Controls.Add(this.xtraTabUserListPage);
         this.xtraTabControl1.Controls.Add(this.xtraTabRolesListPage);
         this.xtraTabControl1.Controls.Add(this.xtraTabCrystalPage);
         this.xtraTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
         this.xtraTabControl1.ItemSize = new System.Drawing.Size(67, 21);
         this.xtraTabControl1.Location = new System.Drawing.Point(8, 183);
         this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(3);
         this.xtraTabControl1.Name = "xtraTabControl1";
         this.xtraTabControl1.Padding = new System.Drawing.Point(0, 0);
         this.xtraTabControl1.SelectedIndex = 0;
         this.xtraTabControl1.Size = new System.Drawing.Size(816, 421);
         this.xtraTabControl1.TabBackColor = System.Drawing.Color.White;
         this.xtraTabControl1.TabBorderColor = System.Drawing.Color.Black;
         this.xtraTabControl1.TabForeColor = System.Drawing.Color.Black;
         this.xtraTabControl1.TabIndex = 0;
         this.xtraTabControl1.TabSelectedBackColor = System.Drawing.Color.White;
         this.xtraTabControl1.TabSelectedBorderColor = System.Drawing.Color.Black;
         this.xtraTabControl1.TabSelectedForeColor = System.Drawing.Color.Black;
         this.xtraTabControl1.TabSelectionVerticalShift = 0;
         // 
         // xtraTabUserListPage
         // 
         this.xtraTabUserListPage.BackColor = System.Drawing.Color.White;
         this.xtraTabUserListPage.Controls.Add(this.m_btnPasswordOptions);
         this.xtraTabUserListPage.Controls.Add(this.m_btnResetPassword);
         this.xtraTabUserListPage.Controls.Add(this.m_panelUserListMessageBorder);
         this.xtraTabUserListPage.Controls.Add(this.label2);
         this.xtraTabUserListPage.Controls.Add(this.m_comboShowWhichUsers);
         this.xtraTabUserListPage.Controls.Add(this.m_panelGridBorder);
         this.xtraTabUserListPage.Controls.Add(this.m_labelStarExplained);
         this.xtraTabUserListPage.Controls.Add(this.m_btnEditUersRolesRights);
         this.xtraTabUserListPage.Controls.Add(this.label_NumberUsersRemaining);
         this.xtraTabUserListPage.Controls.Add(this.m_btnNew);
         this.xtraTabUserListPage.Controls.Add(this.m_btnDelete);
         this.xtraTabUserListPage.Controls.Add(this.m_btnCopy);
         this.xtraTabUserListPage.Controls.Add(this.m_btnViewUserRights);
         this.xtraTabUserListPage.Controls.Add(this.m_labelTwoStarExplained);
         this.xtraTabUserListPage.Location = new System.Drawing.Point(4, 24);
         this.xtraTabUserListPage.Margin = new System.Windows.Forms.Padding(3);
         this.xtraTabUserListPage.Name = "xtraTabUserListPage";
         this.xtraTabUserListPage.Size = new System.Drawing.Size(808, 393);
         this.xtraTabUserListPage.TabIndex = 0;
         this.xtraTabUserListPage.Text = "&User List";
         // 
         // m_btnPasswordOptions
         // 
         this.m_btnPasswordOptions.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnPasswordOptions.Enabled = false;
         this.m_btnPasswordOptions.Location = new System.Drawing.Point(682, 227);
         this.m_btnPasswordOptions.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnPasswordOptions.Name = "m_btnPasswordOptions";
         this.m_btnPasswordOptions.Size = new System.Drawing.Size(104, 23);
         this.m_btnPasswordOptions.TabIndex = 11;
         this.m_btnPasswordOptions.Text = "&Password Options";
         this.m_btnPasswordOptions.UseVisualStyleBackColor = false;
         this.m_btnPasswordOptions.Click += new System.EventHandler(this.m_btnPasswordOptions_Click);
         // 
         // m_btnResetPassword
         // 
         this.m_btnResetPassword.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnResetPassword.Enabled = false;
         this.m_btnResetPassword.Location = new System.Drawing.Point(682, 197);
         this.m_btnResetPassword.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnResetPassword.Name = "m_btnResetPassword";
         this.m_btnResetPassword.Size = new System.Drawing.Size(104, 23);
         this.m_btnResetPassword.TabIndex = 10;
         this.m_btnResetPassword.Text = "Re&set Password";
         this.m_btnResetPassword.UseVisualStyleBackColor = false;
         this.m_btnResetPassword.Click += new System.EventHandler(this.m_btnResetPassword_Click);
         // 
         // m_panelUserListMessageBorder
         // 
         this.m_panelUserListMessageBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
         this.m_panelUserListMessageBorder.Controls.Add(this.m_panelUserListMessageBorderPadding);
         this.m_panelUserListMessageBorder.Location = new System.Drawing.Point(17, 298);
         this.m_panelUserListMessageBorder.Margin = new System.Windows.Forms.Padding(3);
         this.m_panelUserListMessageBorder.Name = "m_panelUserListMessageBorder";
         this.m_panelUserListMessageBorder.Padding = new System.Windows.Forms.Padding(1);
         this.m_panelUserListMessageBorder.Size = new System.Drawing.Size(769, 80);
         this.m_panelUserListMessageBorder.TabIndex = 14;
         // 
         // m_panelUserListMessageBorderPadding
         // 
         this.m_panelUserListMessageBorderPadding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_panelUserListMessageBorderPadding.Controls.Add(this.m_hyperLinkSetUpAccountant);
         this.m_panelUserListMessageBorderPadding.Controls.Add(this.m_hyperLinkGetMoreLicenses);
         this.m_panelUserListMessageBorderPadding.Controls.Add(this.m_labelUserListMsg);
         this.m_panelUserListMessageBorderPadding.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_panelUserListMessageBorderPadding.Location = new System.Drawing.Point(1, 1);
         this.m_panelUserListMessageBorderPadding.Margin = new System.Windows.Forms.Padding(3);
         this.m_panelUserListMessageBorderPadding.Name = "m_panelUserListMessageBorderPadding";
         this.m_panelUserListMessageBorderPadding.Padding = new System.Windows.Forms.Padding(5);
         this.m_panelUserListMessageBorderPadding.Size = new System.Drawing.Size(767, 78);
         this.m_panelUserListMessageBorderPadding.TabIndex = 14;
         // 
         // m_hyperLinkSetUpAccountant
         // 
         this.m_hyperLinkSetUpAccountant.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkSetUpAccountant.Cursor = System.Windows.Forms.Cursors.Hand;
         this.m_hyperLinkSetUpAccountant.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.m_hyperLinkSetUpAccountant.ForeColor = System.Drawing.Color.Blue;
         this.m_hyperLinkSetUpAccountant.HoverBG = true;
         this.m_hyperLinkSetUpAccountant.HoverBGColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkSetUpAccountant.HoverColor = System.Drawing.Color.Empty;
         this.m_hyperLinkSetUpAccountant.HoverFGColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(33)))));
         this.m_hyperLinkSetUpAccountant.Location = new System.Drawing.Point(5, 34);
         this.m_hyperLinkSetUpAccountant.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_hyperLinkSetUpAccountant.Name = "m_hyperLinkSetUpAccountant";
         this.m_hyperLinkSetUpAccountant.OriginalBGColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkSetUpAccountant.OriginalFGColor = System.Drawing.Color.Blue;
         this.m_hyperLinkSetUpAccountant.Size = new System.Drawing.Size(216, 18);
         this.m_hyperLinkSetUpAccountant.TabIndex = 13;
         this.m_hyperLinkSetUpAccountant.Text = "How to set up your accountant as a user";
         this.m_hyperLinkSetUpAccountant.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_hyperLinkSetUpAccountant_MouseDown);
         // 
         // m_hyperLinkGetMoreLicenses
         // 
         this.m_hyperLinkGetMoreLicenses.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkGetMoreLicenses.Cursor = System.Windows.Forms.Cursors.Hand;
         this.m_hyperLinkGetMoreLicenses.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.m_hyperLinkGetMoreLicenses.ForeColor = System.Drawing.Color.Blue;
         this.m_hyperLinkGetMoreLicenses.HoverBG = true;
         this.m_hyperLinkGetMoreLicenses.HoverBGColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkGetMoreLicenses.HoverColor = System.Drawing.Color.Empty;
         this.m_hyperLinkGetMoreLicenses.HoverFGColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(33)))));
         this.m_hyperLinkGetMoreLicenses.Location = new System.Drawing.Point(5, 52);
         this.m_hyperLinkGetMoreLicenses.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_hyperLinkGetMoreLicenses.Name = "m_hyperLinkGetMoreLicenses";
         this.m_hyperLinkGetMoreLicenses.OriginalBGColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_hyperLinkGetMoreLicenses.OriginalFGColor = System.Drawing.Color.Blue;
         this.m_hyperLinkGetMoreLicenses.Size = new System.Drawing.Size(216, 16);
         this.m_hyperLinkGetMoreLicenses.TabIndex = 12;
         this.m_hyperLinkGetMoreLicenses.Text = "How to get more licenses";
         this.m_hyperLinkGetMoreLicenses.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_hyperLinkGetMoreLicenses_MouseDown);
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(396, 20);
         this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(55, 18);
         this.label2.TabIndex = 2;
         this.label2.Text = "Show:  ";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // m_comboShowWhichUsers
         // 
         this.m_comboShowWhichUsers.DisplayMember = "1";
         this.m_comboShowWhichUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboShowWhichUsers.Items.AddRange(new object[] {
            "Users in All Companies",
            "Users in This Company"});
         this.m_comboShowWhichUsers.Location = new System.Drawing.Point(452, 19);
         this.m_comboShowWhichUsers.Margin = new System.Windows.Forms.Padding(3);
         this.m_comboShowWhichUsers.MaxDropDownItems = 2;
         this.m_comboShowWhichUsers.Name = "m_comboShowWhichUsers";
         this.m_comboShowWhichUsers.Size = new System.Drawing.Size(171, 21);
         this.m_comboShowWhichUsers.TabIndex = 3;
         this.m_comboShowWhichUsers.SelectedIndexChanged += new System.EventHandler(this.m_comboShowWhichUsers_SelectedIndexChanged);
         // 
         // m_panelGridBorder
         // 
         this.m_panelGridBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
         this.m_panelGridBorder.Controls.Add(this.m_grid);
         this.m_panelGridBorder.ImeMode = System.Windows.Forms.ImeMode.Off;
         this.m_panelGridBorder.Location = new System.Drawing.Point(17, 48);
         this.m_panelGridBorder.Margin = new System.Windows.Forms.Padding(3);
         this.m_panelGridBorder.Name = "m_panelGridBorder";
         this.m_panelGridBorder.Padding = new System.Windows.Forms.Padding(1);
         this.m_panelGridBorder.Size = new System.Drawing.Size(638, 186);
         this.m_panelGridBorder.TabIndex = 4;
         // 
         // m_labelStarExplained
         // 
         this.m_labelStarExplained.Location = new System.Drawing.Point(16, 247);
         this.m_labelStarExplained.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelStarExplained.Name = "m_labelStarExplained";
         this.m_labelStarExplained.Size = new System.Drawing.Size(367, 19);
         this.m_labelStarExplained.TabIndex = 10;
         this.m_labelStarExplained.Text = "* has access to another Ledgerline company only";
         // 
         // m_btnEditUersRolesRights
         // 
         this.m_btnEditUersRolesRights.AllowDrop = true;
         this.m_btnEditUersRolesRights.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnEditUersRolesRights.Enabled = false;
         this.m_btnEditUersRolesRights.Location = new System.Drawing.Point(682, 77);
         this.m_btnEditUersRolesRights.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnEditUersRolesRights.Name = "m_btnEditUersRolesRights";
         this.m_btnEditUersRolesRights.Size = new System.Drawing.Size(104, 23);
         this.m_btnEditUersRolesRights.TabIndex = 6;
         this.m_btnEditUersRolesRights.Text = "&Edit User\'s Roles";
         this.m_btnEditUersRolesRights.UseVisualStyleBackColor = false;
         this.m_btnEditUersRolesRights.Click += new System.EventHandler(this.m_btnEditUserRolesRights_Click);
         // 
         // label_NumberUsersRemaining
         // 
         this.label_NumberUsersRemaining.Location = new System.Drawing.Point(17, 25);
         this.label_NumberUsersRemaining.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.label_NumberUsersRemaining.Name = "label_NumberUsersRemaining";
         this.label_NumberUsersRemaining.Size = new System.Drawing.Size(187, 19);
         this.label_NumberUsersRemaining.TabIndex = 0;
         this.label_NumberUsersRemaining.Text = "100 licenses remaining";
         this.label_NumberUsersRemaining.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
         // 
         // m_labelTwoStarExplained
         // 
         this.m_labelTwoStarExplained.Location = new System.Drawing.Point(16, 267);
         this.m_labelTwoStarExplained.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelTwoStarExplained.Name = "m_labelTwoStarExplained";
         this.m_labelTwoStarExplained.Size = new System.Drawing.Size(260, 16);
         this.m_labelTwoStarExplained.TabIndex = 10;
         this.m_labelTwoStarExplained.Text = "** is currently locked out of this company";
         // 
         // xtraTabRolesListPage
         // 
         this.xtraTabRolesListPage.BackColor = System.Drawing.Color.White;
         this.xtraTabRolesListPage.Controls.Add(this.m_labelRoleMessageBorder);
         this.xtraTabRolesListPage.Controls.Add(this.m_panelRoleGridBorder);
         this.xtraTabRolesListPage.Controls.Add(this.m_btnEditRole);
         this.xtraTabRolesListPage.Controls.Add(this.m_btnNewRole);
         this.xtraTabRolesListPage.Controls.Add(this.m_btnDeleteRole);
         this.xtraTabRolesListPage.Controls.Add(this.m_btnCopyRole);
         this.xtraTabRolesListPage.Location = new System.Drawing.Point(4, 24);
         this.xtraTabRolesListPage.Margin = new System.Windows.Forms.Padding(3);
         this.xtraTabRolesListPage.Name = "xtraTabRolesListPage";
         this.xtraTabRolesListPage.Size = new System.Drawing.Size(808, 393);
         this.xtraTabRolesListPage.TabIndex = 1;
         this.xtraTabRolesListPage.Text = "&Roles List";
         // 
         // m_labelRoleMessageBorder
         // 
         this.m_labelRoleMessageBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
         this.m_labelRoleMessageBorder.Controls.Add(this.m_labelRoleMessageBorderPadding);
         this.m_labelRoleMessageBorder.Location = new System.Drawing.Point(17, 264);
         this.m_labelRoleMessageBorder.Margin = new System.Windows.Forms.Padding(3);
         this.m_labelRoleMessageBorder.Name = "m_labelRoleMessageBorder";
         this.m_labelRoleMessageBorder.Padding = new System.Windows.Forms.Padding(1);
         this.m_labelRoleMessageBorder.Size = new System.Drawing.Size(601, 80);
         this.m_labelRoleMessageBorder.TabIndex = 5;
         // 
         // m_labelRoleMessageBorderPadding
         // 
         this.m_labelRoleMessageBorderPadding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_labelRoleMessageBorderPadding.Controls.Add(this.m_labelRoleMessage);
         this.m_labelRoleMessageBorderPadding.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_labelRoleMessageBorderPadding.Location = new System.Drawing.Point(1, 1);
         this.m_labelRoleMessageBorderPadding.Margin = new System.Windows.Forms.Padding(3);
         this.m_labelRoleMessageBorderPadding.Name = "m_labelRoleMessageBorderPadding";
         this.m_labelRoleMessageBorderPadding.Padding = new System.Windows.Forms.Padding(5);
         this.m_labelRoleMessageBorderPadding.Size = new System.Drawing.Size(599, 78);
         this.m_labelRoleMessageBorderPadding.TabIndex = 1;
         // 
         // m_labelRoleMessage
         // 
         this.m_labelRoleMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
         this.m_labelRoleMessage.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_labelRoleMessage.Location = new System.Drawing.Point(5, 5);
         this.m_labelRoleMessage.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelRoleMessage.Name = "m_labelRoleMessage";
         this.m_labelRoleMessage.Size = new System.Drawing.Size(589, 68);
         this.m_labelRoleMessage.TabIndex = 0;
         // 
         // m_panelRoleGridBorder
         // 
         this.m_panelRoleGridBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
         this.m_panelRoleGridBorder.Controls.Add(this.m_roleGrid);
         this.m_panelRoleGridBorder.Location = new System.Drawing.Point(17, 30);
         this.m_panelRoleGridBorder.Margin = new System.Windows.Forms.Padding(3);
         this.m_panelRoleGridBorder.Name = "m_panelRoleGridBorder";
         this.m_panelRoleGridBorder.Padding = new System.Windows.Forms.Padding(1);
         this.m_panelRoleGridBorder.Size = new System.Drawing.Size(601, 207);
         this.m_panelRoleGridBorder.TabIndex = 0;
         // 
         // m_roleGrid
         // 
         this.m_roleGrid.AllowDoubleClickDrillDown = true;
         this.m_roleGrid.AutoAddUnBoundRows = true;
         this.m_roleGrid.AutoSort = false;
         this.m_roleGrid.DefaultSortAscending = true;
         this.m_roleGrid.DefaultSortColumn = 0;
         this.m_roleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_roleGrid.HorizontalScrollEnabled = false;
         this.m_roleGrid.HyperlinkColor = System.Drawing.Color.Blue;
         this.m_roleGrid.HyperlinkHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(33)))));
         this.m_roleGrid.Location = new System.Drawing.Point(1, 1);
         this.m_roleGrid.Margin = new System.Windows.Forms.Padding(3);
         this.m_roleGrid.MinColumnPercentageWidth = 500;
         this.m_roleGrid.Name = "m_roleGrid";
         this.m_roleGrid.OperationMode = Sage.Zenvato.UI.Controls.RalnefenGrid.OperationMode.SingleSelect;
         this.m_roleGrid.ResetDefaultColumns = false;
         this.m_roleGrid.RowCount = 500;
         this.m_roleGrid.Size = new System.Drawing.Size(599, 205);
         this.m_roleGrid.TabIndex = 0;
         // 
         // m_btnEditRole
         // 
         this.m_btnEditRole.AllowDrop = true;
         this.m_btnEditRole.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnEditRole.Enabled = false;
         this.m_btnEditRole.Location = new System.Drawing.Point(649, 78);
         this.m_btnEditRole.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnEditRole.Name = "m_btnEditRole";
         this.m_btnEditRole.Size = new System.Drawing.Size(96, 23);
         this.m_btnEditRole.TabIndex = 2;
         this.m_btnEditRole.Text = "&View/Edit Role";
         this.m_btnEditRole.UseVisualStyleBackColor = false;
         this.m_btnEditRole.Click += new System.EventHandler(this.m_btnEditRole_Click);
         // 
         // m_btnNewRole
         // 
         this.m_btnNewRole.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnNewRole.Location = new System.Drawing.Point(649, 49);
         this.m_btnNewRole.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnNewRole.Name = "m_btnNewRole";
         this.m_btnNewRole.Size = new System.Drawing.Size(96, 23);
         this.m_btnNewRole.TabIndex = 1;
         this.m_btnNewRole.Text = "&New Role";
         this.m_btnNewRole.UseVisualStyleBackColor = false;
         this.m_btnNewRole.Click += new System.EventHandler(this.m_btnNewRole_Click);
         // 
         // m_btnDeleteRole
         // 
         this.m_btnDeleteRole.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnDeleteRole.Enabled = false;
         this.m_btnDeleteRole.Location = new System.Drawing.Point(649, 142);
         this.m_btnDeleteRole.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnDeleteRole.Name = "m_btnDeleteRole";
         this.m_btnDeleteRole.Size = new System.Drawing.Size(96, 23);
         this.m_btnDeleteRole.TabIndex = 4;
         this.m_btnDeleteRole.Text = "&Delete Role";
         this.m_btnDeleteRole.UseVisualStyleBackColor = false;
         this.m_btnDeleteRole.Click += new System.EventHandler(this.m_btnDeleteRole_Click);
         // 
         // m_btnCopyRole
         // 
         this.m_btnCopyRole.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnCopyRole.Enabled = false;
         this.m_btnCopyRole.Location = new System.Drawing.Point(649, 110);
         this.m_btnCopyRole.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnCopyRole.Name = "m_btnCopyRole";
         this.m_btnCopyRole.Size = new System.Drawing.Size(96, 23);
         this.m_btnCopyRole.TabIndex = 3;
         this.m_btnCopyRole.Text = "C&opy Role";
         this.m_btnCopyRole.UseVisualStyleBackColor = false;
         this.m_btnCopyRole.Click += new System.EventHandler(this.m_btnCopyRole_Click);
         // 
         // xtraTabCrystalPage
         // 
         this.xtraTabCrystalPage.BackColor = System.Drawing.Color.White;
         this.xtraTabCrystalPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.xtraTabCrystalPage.Controls.Add(this.m_gbDataFunctionsCrystal);
         this.xtraTabCrystalPage.Controls.Add(this.m_gbAccessOutsideZenvato);
         this.xtraTabCrystalPage.Controls.Add(this.m_oledbHelpLink);
         this.xtraTabCrystalPage.Controls.Add(this.label1);
         this.xtraTabCrystalPage.Location = new System.Drawing.Point(4, 24);
         this.xtraTabCrystalPage.Margin = new System.Windows.Forms.Padding(3);
         this.xtraTabCrystalPage.Name = "xtraTabCrystalPage";
         this.xtraTabCrystalPage.Size = new System.Drawing.Size(808, 393);
         this.xtraTabCrystalPage.TabIndex = 2;
         this.xtraTabCrystalPage.Text = "Data Access/Cr&ystal Reports";
         // 
         // m_gbDataFunctionsCrystal
         // 
         this.m_gbDataFunctionsCrystal.Controls.Add(this.label_usingCrystal);
         this.m_gbDataFunctionsCrystal.Location = new System.Drawing.Point(327, 82);
         this.m_gbDataFunctionsCrystal.Margin = new System.Windows.Forms.Padding(3);
         this.m_gbDataFunctionsCrystal.Name = "m_gbDataFunctionsCrystal";
         this.m_gbDataFunctionsCrystal.Padding = new System.Windows.Forms.Padding(3);
         this.m_gbDataFunctionsCrystal.Size = new System.Drawing.Size(286, 252);
         this.m_gbDataFunctionsCrystal.TabIndex = 13;
         this.m_gbDataFunctionsCrystal.TabStop = false;
         this.m_gbDataFunctionsCrystal.Text = "Data Functions for Crystal";
         // 
         // label_usingCrystal
         // 
         this.label_usingCrystal.BackColor = System.Drawing.Color.Transparent;
         hotSpotInfo1.Color = null;
         hotSpotInfo1.HelpId = null;
         hotSpotInfo1.HoverColor = null;
         hotSpotInfo1.ID = null;
         hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
         hotSpotInfo1.Value = "If you are using Crystal Reports, click ";
         hotSpotInfo2.Color = null;
         hotSpotInfo2.HelpId = null;
         hotSpotInfo2.HoverColor = null;
         hotSpotInfo2.ID = "InstallDataFunctions";
         hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.URL;
         hotSpotInfo2.Value = "Install Ledgerline Data Functions.";
         this.label_usingCrystal.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2};
         this.label_usingCrystal.Location = new System.Drawing.Point(15, 30);
         this.label_usingCrystal.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.label_usingCrystal.Name = "label_usingCrystal";
         this.label_usingCrystal.Size = new System.Drawing.Size(274, 31);
         this.label_usingCrystal.StatusString = null;
         this.label_usingCrystal.TabIndex = 14;
         this.label_usingCrystal.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.label_usingCrystal_HotSpotClicked);
         // 
         // m_gbAccessOutsideZenvato
         // 
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_btnChange);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_ExternalPassword);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_ExternalUserID);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_labelAccessOutsideZenvato);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_labelPassword);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_rbtnNone);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_labelRecommendation);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_rbtnLoginInformation);
         this.m_gbAccessOutsideZenvato.Controls.Add(this.m_labelID);
         this.m_gbAccessOutsideZenvato.Location = new System.Drawing.Point(15, 82);
         this.m_gbAccessOutsideZenvato.Margin = new System.Windows.Forms.Padding(3);
         this.m_gbAccessOutsideZenvato.Name = "m_gbAccessOutsideZenvato";
         this.m_gbAccessOutsideZenvato.Padding = new System.Windows.Forms.Padding(3);
         this.m_gbAccessOutsideZenvato.Size = new System.Drawing.Size(286, 252);
         this.m_gbAccessOutsideZenvato.TabIndex = 12;
         this.m_gbAccessOutsideZenvato.TabStop = false;
         this.m_gbAccessOutsideZenvato.Text = "Access From Outside Ledgerline";
         // 
         // m_btnChange
         // 
         this.m_btnChange.BackColor = System.Drawing.SystemColors.Control;
         this.m_btnChange.Location = new System.Drawing.Point(101, 161);
         this.m_btnChange.Margin = new System.Windows.Forms.Padding(3);
         this.m_btnChange.Name = "m_btnChange";
         this.m_btnChange.Size = new System.Drawing.Size(73, 25);
         this.m_btnChange.TabIndex = 21;
         this.m_btnChange.Text = "Change";
         this.m_btnChange.UseVisualStyleBackColor = false;
         this.m_btnChange.Click += new System.EventHandler(this.m_btnChange_Click);
         // 
         // m_ExternalPassword
         // 
         this.m_ExternalPassword.BackColor = System.Drawing.SystemColors.Window;
         this.m_ExternalPassword.Location = new System.Drawing.Point(109, 139);
         this.m_ExternalPassword.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_ExternalPassword.Name = "m_ExternalPassword";
         this.m_ExternalPassword.Size = new System.Drawing.Size(160, 21);
         this.m_ExternalPassword.TabIndex = 20;
         // 
         // m_ExternalUserID
         // 
         this.m_ExternalUserID.BackColor = System.Drawing.SystemColors.Window;
         this.m_ExternalUserID.Location = new System.Drawing.Point(109, 114);
         this.m_ExternalUserID.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_ExternalUserID.Name = "m_ExternalUserID";
         this.m_ExternalUserID.Size = new System.Drawing.Size(160, 21);
         this.m_ExternalUserID.TabIndex = 13;
         // 
         // m_labelAccessOutsideZenvato
         // 
         this.m_labelAccessOutsideZenvato.Location = new System.Drawing.Point(15, 30);
         this.m_labelAccessOutsideZenvato.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelAccessOutsideZenvato.Name = "m_labelAccessOutsideZenvato";
         this.m_labelAccessOutsideZenvato.Size = new System.Drawing.Size(254, 31);
         this.m_labelAccessOutsideZenvato.TabIndex = 15;
         this.m_labelAccessOutsideZenvato.Text = "Access to company data by a third-party program from outside Ledgerline:";
         // 
         // m_labelPassword
         // 
         this.m_labelPassword.Location = new System.Drawing.Point(45, 139);
         this.m_labelPassword.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelPassword.Name = "m_labelPassword";
         this.m_labelPassword.Size = new System.Drawing.Size(85, 18);
         this.m_labelPassword.TabIndex = 19;
         this.m_labelPassword.Text = "Password:";
         // 
         // m_rbtnNone
         // 
         this.m_rbtnNone.CausesValidation = false;
         this.m_rbtnNone.Checked = true;
         this.m_rbtnNone.Location = new System.Drawing.Point(31, 65);
         this.m_rbtnNone.Margin = new System.Windows.Forms.Padding(3);
         this.m_rbtnNone.Name = "m_rbtnNone";
         this.m_rbtnNone.Size = new System.Drawing.Size(100, 16);
         this.m_rbtnNone.TabIndex = 10;
         this.m_rbtnNone.TabStop = true;
         this.m_rbtnNone.Text = "None";
         this.m_rbtnNone.CheckedChanged += new System.EventHandler(this.m_rbtnNone_CheckedChanged);
         // 
         // m_labelRecommendation
         // 
         this.m_labelRecommendation.BackColor = System.Drawing.Color.Transparent;
         hotSpotInfo3.Color = null;
         hotSpotInfo3.HelpId = null;
         hotSpotInfo3.HoverColor = null;
         hotSpotInfo3.ID = null;
         hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.None;
         hotSpotInfo3.Value = "Recommendation: Set access from outside of Ledgerline to None unless you are using a third-party program that needs to access your company data.";
         this.m_labelRecommendation.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
         this.m_labelRecommendation.Location = new System.Drawing.Point(12, 193);
         this.m_labelRecommendation.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelRecommendation.Name = "m_labelRecommendation";
         this.m_labelRecommendation.Size = new System.Drawing.Size(268, 46);
         this.m_labelRecommendation.StatusString = null;
         this.m_labelRecommendation.TabIndex = 14;
         // 
         // m_rbtnLoginInformation
         // 
         this.m_rbtnLoginInformation.CausesValidation = false;
         this.m_rbtnLoginInformation.Location = new System.Drawing.Point(31, 87);
         this.m_rbtnLoginInformation.Margin = new System.Windows.Forms.Padding(3);
         this.m_rbtnLoginInformation.Name = "m_rbtnLoginInformation";
         this.m_rbtnLoginInformation.Size = new System.Drawing.Size(206, 26);
         this.m_rbtnLoginInformation.TabIndex = 11;
         this.m_rbtnLoginInformation.Text = "With the following login information:";
         this.m_rbtnLoginInformation.CheckedChanged += new System.EventHandler(this.m_rbtnLoginInformation_CheckedChanged);
         // 
         // m_labelID
         // 
         this.m_labelID.Location = new System.Drawing.Point(81, 114);
         this.m_labelID.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_labelID.Name = "m_labelID";
         this.m_labelID.Size = new System.Drawing.Size(41, 21);
         this.m_labelID.TabIndex = 18;
         this.m_labelID.Text = "ID:";
         // 
         // m_oledbHelpLink
         // 
         this.m_oledbHelpLink.BackColor = System.Drawing.Color.Transparent;
         hotSpotInfo4.Color = null;
         hotSpotInfo4.HelpId = null;
         hotSpotInfo4.HoverColor = null;
         hotSpotInfo4.ID = null;
         hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.URL;
         hotSpotInfo4.Value = "What are OLEDB and ODBC?";
         this.m_oledbHelpLink.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
         this.m_oledbHelpLink.Location = new System.Drawing.Point(22, 40);
         this.m_oledbHelpLink.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.m_oledbHelpLink.Name = "m_oledbHelpLink";
         this.m_oledbHelpLink.Size = new System.Drawing.Size(140, 18);
         this.m_oledbHelpLink.StatusString = null;
         this.m_oledbHelpLink.TabIndex = 7;
         this.m_oledbHelpLink.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_oledbHelpLink_HotSpotClicked);
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(24, 21);
         this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(898, 19);
         this.label1.TabIndex = 2;
         this.label1.Text = "Select the settings for access to your company data by other programs (such as Cry" +
    "stal Reports) via OLEDB or ODBC.";
         // 
         // m_CloudCollaborationUserControl
         // 
         this.m_CloudCollaborationUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.m_CloudCollaborationUserControl.BackColor = System.Drawing.Color.White;
         this.m_CloudCollaborationUserControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.m_CloudCollaborationUserControl.EnableCollaboration = false;
         this.m_CloudCollaborationUserControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.m_CloudCollaborationUserControl.Location = new System.Drawing.Point(12, 107);
         this.m_CloudCollaborationUserControl.Margin = new System.Windows.Forms.Padding(3);
         this.m_CloudCollaborationUserControl.Name = "m_CloudCollaborationUserControl";
         this.m_CloudCollaborationUserControl.Size = new System.Drawing.Size(811, 61);
         this.m_CloudCollaborationUserControl.TabIndex = 3;
         // 
         // m_SageAccountLoginUserControl
         // 
         this.m_SageAccountLoginUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.m_SageAccountLoginUserControl.BackColor = System.Drawing.Color.White;
         this.m_SageAccountLoginUserControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.m_SageAccountLoginUserControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.m_SageAccountLoginUserControl.Location = new System.Drawing.Point(12, 15);
         this.m_SageAccountLoginUserControl.Margin = new System.Windows.Forms.Padding(3);
         this.m_SageAccountLoginUserControl.Name = "m_SageAccountLoginUserControl";
         this.m_SageAccountLoginUserControl.Size = new System.Drawing.Size(811, 78);
         this.m_SageAccountLoginUserControl.TabIndex = 2;
         // 
         // UserListView
         // 
         this.AcceptButton = this.m_btnClose;
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
         this.ClientSize = new System.Drawing.Size(834, 650);
         this.Controls.Add(this.m_CloudCollaborationUserControl);
         this.Controls.Add(this.m_SageAccountLoginUserControl);
         this.Controls.Add(this.xtraTabControl1);
         this.Controls.Add(this.m_btnHelp);
         this.Controls.Add(this.m_btnClose);
         this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.KeyPreview = true;
         this.Margin = new System.Windows.Forms.Padding(4);
         this.Name = "UserListView";
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.Text = "User Security - ";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserListView_Closing);
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserListView_Closed);
         this.Load += new System.EventHandler(this.UserListView_Load);
         this.Controls.SetChildIndex(this.m_btnClose, 0);
         this.Controls.SetChildIndex(this.m_btnHelp, 0);
         this.Controls.SetChildIndex(this.xtraTabControl1, 0);
         this.Controls.SetChildIndex(this.m_CloudCollaborationUserControl, 0);
         this.Controls.SetChildIndex(this.m_SageAccountLoginUserControl, 0);
         this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
         this.xtraTabControl1.ResumeLayout(false);
         this.xtraTabUserListPage.ResumeLayout(false);
         this.m_panelUserListMessageBorder.ResumeLayout(false);
         this.m_panelUserListMessageBorderPadding.ResumeLayout(false);
         this.m_panelGridBorder.ResumeLayout(false);
         this.xtraTabRolesListPage.ResumeLayout(false);
         this.m_labelRoleMessageBorder.ResumeLayout(false);
         this.m_labelRoleMessageBorderPadding.ResumeLayout(false);
         this.m_panelRoleGridBorder.ResumeLayout(false);
         this.xtraTabCrystalPage.ResumeLayout(false);
         this.m_gbDataFunctionsCrystal.ResumeLayout(false);
         this.m_gbAccessOutsideZenvato.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      /// <summary>
      /// Warns when edits are blocked because exclusive access could not be taken; read-only mode
      /// gets no warning. The role note goes through OneTimeMessage.
      /// </summary>
      private void UserListView_Load(object sender, EventArgs e)
      {
         if (!ExclusiveAccess && !ForceReadOnly)
         {
            ZenvatoMessageBox.Show(this, 17794L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
         
         if (FeatureRoles)
         {
            OneTimeMessage.Show(this, "Role_Describe", ResourceManager.Instance.GetString(17810), -17810, MessageBoxIcon.Warning);
         }
      }

      private void m_comboShowWhichUsers_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The first SelectedIndexChanged comes from InitializeUserListTab setting the index
         // before the user list is loaded. It is swallowed once here, and InitializeListOfUsers
         // then does the first refresh itself.
         if (m_bDontDoRefresh)
         {
            m_bDontDoRefresh = false;
            return;
         }

         // Later changes rebind the grid to the other list and keep the selected name selected
         // when that row is in both lists.
         RefreshScreen(null);
      }

      /// <summary>
      /// Passes no preset name and an empty email.
      /// </summary>
      private void m_btnNew_Click(object sender, EventArgs e)
      {
         NewUser(null, string.Empty);
      }

      /// <summary>
      /// Uses the same help ID passed to the base constructor.
      /// </summary>
      private void m_btnHelp_Click(object sender, EventArgs e)
      {
         UserListView.ShowOurHelp(Handle.ToInt32(), 17530);
      }

      private void m_txt_Enter(object sender, EventArgs e)
      {
         ((TextBox)sender).Text = "";
      }

      /// <summary>
      /// Opens EditUser for the row's plain name, only for a left double-click on a data row in
      /// column 1, the user name column after Licensed.
      /// </summary>
      private void OnGridCellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
      {
         //If a mouse click and not a blank or column header cell
         if (e.Button == MouseButtons.Left && !e.ColumnHeader && !e.RowHeader && e.View.ActiveSheetIndex == 0 &&
             e.Button == MouseButtons.Left && !e.ColumnHeader && !e.RowHeader && e.View.ActiveSheetIndex == 0
             && e.Row >= 0 && e.Row < m_grid.NonEmptyRows && e.Column == 1)
         {
            // The name may carry a marker, which is stripped before loading.
            string UserID = GetSelectedUserIDFromGrid().Name;
            if (UserID != null)
            {
               UserID = GetRealName(UserID);
               EditUser(UserID);
            }
         }
      }

      /// <summary>
      /// Deletes the selected user from the user records and the licensee store, then removes the
      /// row from both lists. The checks run in order: only active admin while other users remain,
      /// then confirmation, then cloud owner.
      /// </summary>
      private void m_btnDelete_Click(object sender, EventArgs e)
      {
         // Update() repaints the form before the blocking work below.
         Update();
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         string UserID = GetSelectedUserIDFromGrid().Name;
         if (UserID == null)
         {
            return;
         }
         else
         {
            UserID = GetRealName(UserID);
         }

         User currentUser = new User();

         // Rows without a record here, such as ' *' rows, fail to load and get the warning in the
         // else branch.
         if (currentUser.SafeLoadByUserID(UserID))
         {
            // The only active admin can be deleted only when no other company users remain, so the
            // company is never left with users but no admin.
            if (currentUser.IsOnlyActiveAdmin && NumberCompanyLevelUsers > 1)
            {
               // Example: as the only active admin with 2 company users, the delete is refused;
               // with 1 user left, it goes ahead.
               ZenvatoMessageBox.Show(this, 17706L, MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            else
            {
               if (ZenvatoMessageBox.Show(this, 17789L, MessageBoxIcon.Question, MessageBoxExButtons.YesNo) == DialogResult.Yes)
               {
                  // Cloud owner deletion is refused after the Yes answer and before anything is
                  // deleted, so the user record is kept.
                  if(currentUser.IsCloudOwner)
                  {
                     ZenvatoMessageBox.Show(
                        this,
                        0, //don't have string id's.
                        ResourceManager.Instance.GetString("CloudOnboarding.CloudOwner.CannotDelete"),
                        MessageBoxIcon.Warning,
                        MessageBoxExButtons.OK);
                  
                     return;
                  }
                  currentUser.Delete();
                  // The licensee entry is removed with the same stripped ID as the user record.
                  CLicenseesDataInterface.DeleteUsername(UserID);

                  // Removes the deleted entry from the company list and then the same object from
                  // the full list. It breaks right away because the collection being enumerated
                  // has been changed.
                  ArrayList tempValues = dataSourceUserList;

                  foreach (object value in tempValues)
                  {
                     UserListViewData tempData = (UserListViewData)value;
                     if (GetRealName(tempData.Name) == UserID)
                     {
                        NumberCompanyLevelUsers--;
                        tempValues.Remove(value);
                        tempValues = dataSourceUserList_All;
                        tempValues.Remove(value);
                        break;
                     }
                  }
                  RefreshScreen(null);
               }
            }
         }
         else
         {
            ZenvatoMessageBox.Show(this, 17790L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      /// <summary>
      /// Loads the source user, lets CopyUserView fill a new user, and saves through SaveUser, so
      /// licensing and the lists follow the same path as for a new user.
      /// </summary>
      private void m_btnCopy_Click(object sender, EventArgs e)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         string UserID = GetSelectedUserIDFromGrid().Name;
         if (UserID == null)
         {
            return;
         }
         else
         {
            UserID = GetRealName(UserID);
         }

         User CopyFromUser = new User();

         if (CopyFromUser.SafeLoadByUserID(UserID))
         {
            User CopyToUser = new User();
            CopyUserView Dlg = new CopyUserView(CopyFromUser, CopyToUser);

            if (Dlg.ShowDialog(this) == DialogResult.OK)
            {
               SaveUser(CopyToUser);
            }
         }
         else
         {
            ZenvatoMessageBox.Show(this, 29710L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      /// <summary>
      /// Share-button gate. A sample company is refused; an onboarded company needs access to
      /// connected services and, before sharing starts, a current user with a cloud ID; then
      /// SetupSharing runs.
      /// </summary>
      public bool CheckOnboardStatusForShareBtnClick()
      {
            if (CompanyHelper.IsSampleCompany())
            {
                MessageBox.Show("You cannot share a sample company. Open your company or create a new one if you want to use a service.",
                    "Ledgerline", MessageBoxButtons.OK);
                return false;
            }


         // Not-onboarded companies close this dialog and open the onboarding wizard at the sharing
         // page; false tells the control not to go on.
         if (Company.Instance.IsCloudOnboarded)
         {
            if(CloudServiceModel.HasAccessToConnectedServices())
            {
               if (!Company.Instance.IsSageDriveInUse)
               {
                  string ownerEmail = "";
                  // If no starting user is marked current, the cloud ID test below runs on this
                  // new, unloaded user.
                  User currentUser = new User();
                  // The cloud owner's email and the current user come from the snapshot taken when
                  // the dialog opened.
                  foreach (User user in startingUserList)
                  {
                     if (user.IsCloudOwner)
                     {
                        ownerEmail = user.Email;
                     }
                     if (user.IsCurrentUser)
                     {
                        currentUser = user;
                     }
                  }
                  // A user without a cloud ID cannot start sharing and is sent to the cloud
                  // owner's email instead.
                  if (currentUser.CloudUserId.Equals(Guid.Empty))
                  {
                     MessageBox.Show(
                        "Please contact " + ownerEmail + " and ask them to share the company for you. Once the company is shared you can manage collaboration.",
                        "Ledgerline", MessageBoxButtons.OK);
                     return false;
                  }
               }
               // Reached when sharing is already in use, or when the current user has a cloud ID.
               return SetupSharing();
            }
            else
            {
               CloudConnect.ShowNoAccessToConnectedServicesMessage();
               return false;
            }
         }
         else
         {
            // The dialog closes before the onboarding wizard is launched.
            Close();
            LaunchUnmanagedWindow.LaunchOnboardingWizard(OnboardingPageType.CompanyShares);
            return false;
         }
      }

      /// <summary>
      /// Asks for confirmation only when the shared drive is not yet in use. After confirmation, or
      /// while sharing is paused, it asks for missing emails and repeats the warning while some
      /// remain. It returns true only when the confirmation was accepted.
      /// </summary>
      public bool SetupSharing()
      {
         var dialogResult = DialogResult.Cancel;
         if (!Company.Instance.IsSageDriveInUse)
         {
            using (var confirmationMessage = new CloudOnboarding.AttentionDelayCompanyShare())
            {
               confirmationMessage.ShowDialog();

               dialogResult = confirmationMessage.DialogResult;
            }
         }
         
         //setup company for sharing
         if (dialogResult == DialogResult.OK || Company.Instance.IsSageDrivePaused)
         {
            var missingEmailList = CheckUsersMissingEmailAddresses();
         
            // The follow-up warning runs only after at least one address was added in the first
            // prompt.
            if (missingEmailList.Count > 0 && ShowAddUserEmailAddress(missingEmailList))
            {
                missingEmailList = CheckUsersMissingEmailAddresses();
                ShowUsersNeedSageIDWarning(missingEmailList);
            }
         }
      
         return dialogResult == DialogResult.OK;
      }

      /// <summary>
      /// Builds a new UserList on each call and returns named, interactive users with no email,
      /// sorted by name.
      /// </summary>
      private List<User> CheckUsersMissingEmailAddresses()
      {
         var users = new List<User>();
         UserList userList = new UserList();

         foreach (User user in userList)
         {
            if (String.IsNullOrEmpty(user.Email) && !string.IsNullOrEmpty(user.Name) && !user.IsNonInteractiveUser)
            {
               users.Add(user);
            }
         }

         users.Sort((x, y) => x.Name.CompareTo(y.Name));
         
         return users;
      }

      private void ShowUsersNeedSageIDWarning(List<User> missingEmailList)
      {
         bool stillUsersMissingEmail = true;
         using (var usersMissingSageIdMsg = new CloudOnboarding.UsersNeedSageIDWarning())
         {
            // Repeats until the warning is dismissed or no address is added; the missing list is
            // re-read after each successful add.
            while (stillUsersMissingEmail)
            {
               // The same warning instance is shown again on each pass.
               usersMissingSageIdMsg.ShowDialog();
               if (usersMissingSageIdMsg.DialogResult == DialogResult.OK && 
                   ShowAddUserEmailAddress(missingEmailList))
               {
                  missingEmailList = CheckUsersMissingEmailAddresses();
               }
               else
               {
                  stillUsersMissingEmail = false;
               }
            }
         }
      }

      private bool ShowAddUserEmailAddress(List<User> missingEmailList)
      {
         DialogResult addedAddress;
         using (var addUserEmailAddressDlg = new AddUserEmailAddress(missingEmailList))
         {
            addUserEmailAddressDlg.ShowDialog();
            addedAddress = addUserEmailAddressDlg.DialogResult;
         }
         // Yes, not OK, is the result that means an address was added.
         return addedAddress == DialogResult.Yes;
      }

      private void ShowServiceUnavailableMessage()
      {
         ZenvatoMessageBox.Show(
            this,
            0,
            ResourceManager.Instance.GetString("SageAccountLogin.SetupSageAccounts.NotAvailable"),
            MessageBoxIcon.Warning,
            MessageBoxExButtons.OK);
      }

      /// <summary>
      /// Returns the result of CloudConnect's authorization for the given email. On failure, it
      /// also shows the service message when the auth service reports that it is unavailable.
      /// </summary>
      private bool TryAuthenticateCloudOwner(string email)
      {
         bool cloudOwnerAuthenticationSucceeded = CloudConnect.AuthorizeCloudIdAndPauseIfActive(this, email);

         if (!cloudOwnerAuthenticationSucceeded &&
            CloudIdAuthClient.Instance.IsServiceUnavailable())
         {
            ShowServiceUnavailableMessage();
         }

         return cloudOwnerAuthenticationSucceeded;
      }

      // @return: true if connectivity is fine; false, otherwise.
      private bool CheckConnectivityRequirementsForSAL()
      {
         bool hasInternetConnection = true;

         // Internet access is checked first, so with no connection the service checks are skipped
         // and only that message shows.
         if (!Win32.IsInternetConnected())
         {
            ZenvatoMessageBox.Show(
               this,
               0, //don't have string id's.
               ResourceManager.Instance.GetString("SageNetwork.NoInternetConnection"),
               MessageBoxIcon.Warning,
               MessageBoxExButtons.OK);

            hasInternetConnection = false;
         }
         else if (CloudIdAuthClient.Instance.IsServiceUnavailable() ||
                  Sage.Zenvato.ConnectedBridge.ConnectedBridgeService.Instance.IsServiceUnavailable)
         {
            ShowServiceUnavailableMessage();

            hasInternetConnection = false;
         }

         return hasInternetConnection;
      }

      /// <summary>
      /// With allowUserInteraction false, as in the provisioning steps on close, the check is
      /// silent; with true, it shows the reason and may offer to sign in.
      /// </summary>
      private bool CanCurrentUserManageInvites(bool allowUserInteraction = false)
      {
         bool enable = true;
         User user = User.GetFullCurrentUser();
         // With sign-in accounts on, only admins that have an account may manage invites. Without
         // them, only the cloud owner may, and only while signed in with the same email; that
         // owner may sign in again here to continue.
         if (new CloudOnboardingSystemPreferences().UseSageAccountLogin)
         {
            // Both admin status and an account are needed; missing either one disables management.
            if (!user.IsAdmin || !user.HasSageAccount())
            {
               enable = false;
               if (allowUserInteraction)
               {
                  ZenvatoMessageBox.Show(
                     this,
                     0,
                     ResourceManager.Instance.GetString("SageAccountLogin.ManageSettingsSAL.On"),
                     MessageBoxIcon.Warning,
                     MessageBoxExButtons.OK);
               }
            }
         }
         else if (!user.IsCloudOwner)
         {
            enable = false;
            if (allowUserInteraction)
            {
               ZenvatoMessageBox.Show(
                  this,
                  0,
                  ResourceManager.Instance.GetString("SageAccountLogin.ManageSettingsSAL.Off.NotCloudOwner"),
                  MessageBoxIcon.Warning,
                  MessageBoxExButtons.OK);
            }
         }
         else if (!user.Email.Equals(CloudIDAuthModel.LastUserLogin, StringComparison.OrdinalIgnoreCase)
                  || !CollaborationUtil.Instance.IsUserLoggedIn())
         {
            enable = false;

            if (allowUserInteraction &&
                (ZenvatoMessageBox.Show(
                   this,
                   0,
                   ResourceManager.Instance.GetString("SageAccountLogin.ManageSettingsSAL.Off.NotAuthenticated"),
                   MessageBoxIcon.Warning,
                   MessageBoxExButtons.OKCancel) == DialogResult.OK))
            {
               // A successful sign-in turns management back on for this call.
               enable = TryAuthenticateCloudOwner(user.Email);
            }
         }
         return enable;
      }

      /// <summary>
      /// func runs only when every check passes, and its result becomes the return value. For a
      /// company that is not onboarded, the dialog closes, the onboarding wizard opens and false is
      /// returned.
      /// </summary>
      private bool CheckSALPrerequisites(Func<bool> func)
      {
         bool showPage = false;

         // Checked in order: entitlement, unsaved new users (the current user has an empty Guid),
         // onboarding. Only an onboarded company whose current user may manage invites runs func.
         if (!CloudServiceModel.IsCloudEntitled())
         {
            // The support phone number is read from the contact settings and formatted into the
            // message.
            var phone = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.Phone);
            ZenvatoMessageBox.Show(
               this,
               0, //don't have string id's.
               string.Format(ResourceManager.Instance.GetString("SageAccountLogin.NotEntitled.Message"), phone),
               MessageBoxIcon.Warning,
               MessageBoxExButtons.OK);
         }
         else if (Sage.Zenvato.BusinessLogic.Company.HasUsers &&
                  CompanyContext.Instance.CurrentUser.Guid == Guid.Empty)
         {
            // new user was added but not saved yet
               ZenvatoMessageBox.Show(
                       this,
                       0,
                       ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.RecentSetUpUsers"),
                       ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                       MessageBoxExButtons.OK,
                       MessageBoxIcon.Warning);
         
         }
         else if (Company.Instance.IsCloudOnboarded)
         {
            if (CanCurrentUserManageInvites(true))
            {
               // A null func counts as false.
               showPage = func != null ? func() : false;
            }
         }
         else
         {
            Close();
            LaunchUnmanagedWindow.LaunchOnboardingWizard(OnboardingPageType.AboutSageID);
         }

         return showPage;
      }

      /// <summary>
      /// Shows the SAL setup wizard only after the connectivity checks pass. It returns whether
      /// those checks passed, not what the wizard did.
      /// </summary>
      private bool ShowSageAccountSetupWizardPage()
      {
         bool showPage = CheckConnectivityRequirementsForSAL();

         if (showPage)
         {
            using (CloudOnboardingWizard cloudOnboardingWizard = new CloudOnboardingWizard(
              beginInExpressSetup: false, pageType: OnboardingPageType.UseSageAccountLogin))
            {
               // The wizard runs modally and is disposed when it closes.
               cloudOnboardingWizard.ShowDialog();
            }
         }

         return showPage;
      }

      /// <summary>
      /// If any eligible user has not been invited, it asks for confirmation and shows the setup
      /// wizard; otherwise it only checks connectivity. A true result shows the follow-up message
      /// and goes back to the SAL panel.
      /// </summary>
      private bool TurnOnSAL()
      {
         bool result = false;
         //before turning it on check if there's anyone eligible that's not been invited
         if (this.GetCurrentListOfUsers().Any(user => user.IsEligibleForSageAccountLogin() &&
             !SetupSageAccountsController.IsSageIdInvitedOrAccepted(user)))
         {
            if (ZenvatoMessageBox.Show(
               this,
               0,
               ResourceManager.Instance.GetString("SageAccountLogin.TurnOnSAL.MessageBefore"),
               ResourceManager.Instance.GetString("CloudOnboarding.UseSageAccountLogin.PageTitle"),
               MessageBoxExButtons.OKCancel,
               MessageBoxIcon.Warning) == DialogResult.OK)
            {
               result = this.ShowSageAccountSetupWizardPage();
            }
         }
         else
         {
            // When every eligible user is already invited, turning SAL on needs only connectivity.
            result = this.CheckConnectivityRequirementsForSAL();
         }
         if (result == true)
         {
            ZenvatoMessageBox.Show(
              this,
              0, //don't have string id's.
              ResourceManager.Instance.GetString("SageAccountLogin.TurnOnSAL.MessageAfter"),
              ResourceManager.Instance.GetString("SageAccountLogin.TurnOnSAL.CaptionAfter"),
              MessageBoxExButtons.OK,
              MessageBoxIcon.Information);
         }

         return result;
      }

      /// <summary>
      /// Only asks the question; nothing changes here. It returns true for Yes.
      /// </summary>
      private bool TurnOffSAL()
      {
         DialogResult turnOffSAL = ZenvatoMessageBox.Show(
            this,
            0, //don't have string id's.
            ResourceManager.Instance.GetString("SageAccountLogin.TurnOffSAL.Message"),
            MessageBoxIcon.Warning,
            MessageBoxExButtons.YesNo);

         return (turnOffSAL == DialogResult.Yes);
      }

      /// <summary>
      /// The off-state and on-state setup clicks share the same path through the prerequisites.
      /// </summary>
      public bool HandleSetUpSageAccountsOffClick()
      {
         return this.CheckSALPrerequisites(this.ShowSageAccountSetupWizardPage);
      }

      public bool HandleTurnOnSALClick()
      {
         return this.CheckSALPrerequisites(this.TurnOnSAL);
      }

      public bool HandleSetUpSageAccountsOnClick()
      {
         return this.CheckSALPrerequisites(this.ShowSageAccountSetupWizardPage);
      }

      /// <summary>
      /// Only the current user's admin flag is checked here, without the other SAL prerequisites.
      /// </summary>
      public bool HandleTurnOffSALClick()
      {
         if (CompanyContext.Instance.CurrentUser.IsAdmin)
         {
            return this.TurnOffSAL();
         }
         else
         {
            ZenvatoMessageBox.Show(
               this,
               0, //don't have string id's.
               ResourceManager.Instance.GetString("SageAccountLogin.TurnOffSAL.AdminOnly"),
               MessageBoxIcon.Warning,
               MessageBoxExButtons.OK);

            return false;
         }
      }
      
      /// <summary>
      /// Runs the save and provisioning steps in order. Any exception is logged, and the close goes
      /// ahead unless e.Cancel was already set.
      /// </summary>
      private void UserListView_Closing(object sender, CancelEventArgs e)
      {
         try
         {
            // A pending auto-logout skips every save and provisioning step, so the dialog closes
            // right away.
            if (IsAutoLogoutPending)
            {
               // Setting Cancel to false also clears a cancel set earlier.
               e.Cancel = false;
               return;
            }

            //save the crystal user
            if (SaveCrystalUser() == false)
            {
               // A failed external-account save cancels the close, but the licensee save and cloud
               // steps below still run on this pass.
               e.Cancel = true;
            }

            // Licensee changes are saved even when the external-account save above failed.
            SaveLicensees();
            if (Company.Instance.IsCloudOnboarded)
            {
               // Order matters: HR, then sign-in, then shared-data provisioning run before the
               // share status is written. A failed status change flips the checkbox back and keeps
               // the dialog open.
               if (PriteBexModel.IsPriteBexOnboarded())
               {
                  ProvisionHRUsers();
               }
               
               ProvisionSALUsers();                          
               
               // Returns the number of users provisioned, which decides below whether the email
               // confirmation shows while sharing is paused.
               int successfullyProvisionedCount = ProvisionRDAUsers();

               #region Collaboration

               // The status write is owned by the main window, not by this dialog.
               if (!CloudConnect.SetCompanyShareStatus(ApplicationSession.MainWindow, m_CloudCollaborationUserControl.EnableCollaboration))
               {
                  m_CloudCollaborationUserControl.EnableCollaboration =
                     !m_CloudCollaborationUserControl.EnableCollaboration;

                  e.Cancel = true;
                  return;
               }
               
               #endregion

               //show email confirmation message while pausing if shares were successfully provisioned
               if (Company.Instance.IsSageDrivePaused)
               {
                  if (successfullyProvisionedCount > 0)
                  {
                     LaunchUnmanagedWindow.EmailConfirmation();
                  }
               }
               else if(!Company.Instance.IsSageDrivePaused &&
                  m_CloudCollaborationUserControl.EnableCollaboration)
               {
                  using(var confirmationMessage = new EmailConfirmationMessage())
                  {
                     // The dialog hides itself so only the confirmation shows.
                     Visible = false;
                     confirmationMessage.ShowDialog();
                  }
               }

               // Sharing is resumed here only when the user clicked resume and the dialog was not
               // opened with automatic resume.
               if(!resumeAutomaticallyOnClose && resumeBtnClicked)
               {
                  Visible = false;
                  CloudConnect.ResumeSharing();
               }

               // Admin account permissions are synced only for accounts not provisioned with V3.
               if (!CloudServiceModel.AccountProvisionedWithV3())
               {
                  UpdateOrgServiceAccountPermissions();
               }
            }
         }
         catch (System.Exception ex)
         {
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.UI, "UserListView - UserListView_Closing: Exception:\n{0}", ex.ToString());
         }
      }

      /// <summary>
      /// Skips the sign-in and the progress dialog when no admin needs a change.
      /// </summary>
      private void UpdateOrgServiceAccountPermissions()
      {
         var revokeAccountPermissionsUsers = GetAdminsToRevokeAccountPermissions();
         var grantAccountPermissionsUsers = GetAdminsToGrantAccountPermissions();

         if (revokeAccountPermissionsUsers.Any() || grantAccountPermissionsUsers.Any())
         {
            //User must be signed in to perform org service account
            UIHelper.CallWithWaitCursor(() => CollaborationUtil.Instance.IsUserLoggedIn(true));
            // Both lists go into one operation, run under a progress dialog owned by this form.
            var provisionOperation = new ProvisionUserOrgAccountPermissionOperation();
            provisionOperation.UsersToGrantPermissions = grantAccountPermissionsUsers;
            provisionOperation.UsersToRevokePermissions = revokeAccountPermissionsUsers;

            using (var provisionRequestDialog = new ProgressDialogForAsyncOperation(provisionOperation))
            {
               provisionRequestDialog.ShowDialog(this);
            }
         }

      }

      /// <summary>
      /// Builds five lists from the differences between the snapshot and the current users, wraps
      /// each user in an HR invitation object and runs one operation under a progress dialog when
      /// any list has work. The status-check list is built last because it excludes users already
      /// in the other four.
      /// </summary>
      private void ProvisionHRUsers()
      {
         //Provision any users that need provisioning
         if (Company.Instance.IsCloudOnboarded && CanCurrentUserManageInvites())
         {
            var provisionNewUsers = this.CheckProvisionNewHRUsers();
            var provisionRemovedUsers = this.CheckProvisionedHRUsersRemovedAccess();                
            var provisionDeletedUsers = this.CheckProvisionedHRUsersDeleted();
            var provisionRoleChanges = this.CheckProvisionedUserHRRolesChanged();
            var provisionStatusUpdates = this.CheckHRInvitationStatusUpdateNeeded(
                  provisionNewUsers, provisionRemovedUsers, provisionDeletedUsers, provisionRoleChanges);
            int successfullyProvisionedCount = 0;

            IUserProvisionOperation provisionOperation = new ProvisionHRUserOperation
                {
                    ProvisionUsers =
                        provisionNewUsers.Select(
                            u => new HRBusinessUserInvitationInfo(u) as IUserBusinessInvitationInfo).ToList(),
                    UnprovisionUsers =
                        provisionRemovedUsers.Select(
                            u => new HRBusinessUserInvitationInfo(u) as Sage.Zenvato.BusinessLogic.IUserBusinessInvitationInfo)
                            .ToList(),
                    DeleteUsers =
                        provisionDeletedUsers.Select(
                            u => new HRBusinessUserInvitationInfo(u) as Sage.Zenvato.BusinessLogic.IUserBusinessInvitationInfo)
                            .ToList(),
                    UpdateBusinessUsers =
                        provisionRoleChanges.Select(
                            u => new HRBusinessUserInvitationInfo(u) as Sage.Zenvato.BusinessLogic.IUserBusinessInvitationInfo)
                            .ToList(),
                    CheckInviteUsers =
                        provisionStatusUpdates.Select(
                            u => new HRBusinessUserInvitationInfo(u) as IUserBusinessInvitationInfo)
                            .ToList()
                };

               // AnyToProcess decides whether the progress dialog and the success message appear
               // at all.
               if (provisionOperation.AnyToProcess)
               {
                  using (ProvisionUsersProgressDialog provisionRequestDialog = new ProvisionUsersProgressDialog(provisionOperation))
                  {
                     provisionRequestDialog.ShowDialog(this);
                     // TotalProvisioned is read once the dialog has closed; the success message
                     // shows only for a positive count.
                     successfullyProvisionedCount = provisionOperation.TotalProvisioned;
                  }

                  if (successfullyProvisionedCount > 0)
                  {
                     // Show a confirmation message.
                     ZenvatoMessageBox.Show(
                        this,
                        0, //don't have string id's.
                        ResourceManager.Instance.GetString("PriteBex.ProvisionUsers.Success"),
                        ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
                        MessageBoxExButtons.OK);
                  }
               }
            }
      }

      /// <summary>
      /// Sends two lists: users whose stored invitation is accepted with a cloud ID or has a token,
      /// for status updates, and cloud users whose role-related settings changed since the dialog
      /// opened.
      /// </summary>
      private void ProvisionSALUsers()
      {
         //Provision any users that need provisioning
         if (Company.Instance.IsCloudOnboarded && CanCurrentUserManageInvites())
         {
            var currentUsers = GetCurrentListOfUsers();

            var usersToUpdateStatus = SALBusinessUserInvitationInfoQueryManager.GetUserIdsWithBusinessInvitationStatus()
                  .Select(userName => new SALBusinessUserInvitationInfo(userName) as IUserBusinessInvitationInfo).ToList()
               .Where(u => u.Accepted && u.CloudUserId != Guid.Empty ||
                           u.Token != Guid.Empty).ToList();
            // Cloud users are resent when admin status, the manage-shared-companies level or the
            // access summary changed since the dialog opened.
            var usersRoleChanged = currentUsers.Where(x => x.IsCloudUser &&
                           startingUserList.Exists(y => x.Guid == y.Guid && (x.IsAdmin != y.IsAdmin ||
                                                                               x.GetAccessLevel(PermissionType.ManageSharedCompanies) !=
                                                                               y.GetAccessLevel(PermissionType.ManageSharedCompanies) ||
                                                                               x.AccessSummary !=
                                                                               y.AccessSummary)))
               .Select(u => new SALBusinessUserInvitationInfo(u) as IUserBusinessInvitationInfo)
               .ToList();

            // Only the status and role-change lists are passed; the other list slots are null.
            ProvisionSALUserOperation.UpdateUsers(this, null, null, usersToUpdateStatus, null,
               usersRoleChanged);
         }
      }


      /// <summary>
      /// Collects provision, unprovision, delete and admin-change lists and runs one operation when
      /// any of them has users. Returns how many were provisioned, or 0 when nothing ran.
      /// </summary>
      private int ProvisionRDAUsers()
      {
         // Turning on collaboration here runs the sharing setup first, which may collect missing
         // emails before the provisioning lists are built.
         if (Company.Instance.IsSageDriveInUse && m_CloudCollaborationUserControl.EnableCollaboration)
         {
            SetupSharing();
         }
         List<User> usersToProvision = new List<User>();
         // While sharing is active, users are provisioned for new email without a cloud ID, a
         // changed email, or reactivation. Before sharing, every user with an email except the
         // owner is provisioned.
         if (Company.Instance.IsSageDriveInUse)
         {
            usersToProvision.AddRange(this.CheckEmailExistsAndCloudUserIDMissing());
            usersToProvision.AddRange(this.CheckForUsersWithUpdatedEmails());
            usersToProvision.AddRange(this.CheckForUsersWithNoAccessToSomeAccess());
         }
         else if (m_CloudCollaborationUserControl.EnableCollaboration)
         {
            usersToProvision.AddRange(this.InitialRDAUsers());
         }

         // Recorded before the other lists are built; the operation below runs if this or any
         // other list has users.
         bool wasAListOfUsersToProvision = (usersToProvision.Count > 0);

         // Unprovisioned removed users.
         var usersToUnprovision = this.CheckProvisionedRemovedUsersAndUsersWithDeletedEmails();                               
         // Include unprovisioned removed users.
         var usersToDeleteFromSharedCompany = this.CheckUnprovisionedRemovedUsersAndUsersWithDeletedEmails();
         //Check provisioned user that changed admin role
         var updateUsersAdminRole = this.CheckProvionedUserAdminRoleChanged();
         int successfullyProvisionedCount = 0;

         if ((wasAListOfUsersToProvision) ||
             (usersToUnprovision.Count > 0) || (usersToDeleteFromSharedCompany.Count > 0) || (updateUsersAdminRole.Count > 0))

         {
            ProvisionRDAUserOperation provisionOperation = new ProvisionRDAUserOperation
            {
               ProvisionUsers = usersToProvision,
               UnprovisionUsers = usersToUnprovision,
               SageDriveDeleteUsers = usersToDeleteFromSharedCompany,
               UpdateBusinessUsers = updateUsersAdminRole
            };
               using (ProgressDialogForAsyncOperation provisionRequestDialog = new ProgressDialogForAsyncOperation(provisionOperation))
               {
                  provisionRequestDialog.ShowDialog(this);
                  successfullyProvisionedCount = provisionOperation.TotalProvisioned;
               }
         }

         return successfullyProvisionedCount;
      }

      /// <summary>
      /// Used when sharing is first turned on: every named, interactive user with an email except
      /// the cloud owner. An email of only whitespace counts as empty.
      /// </summary>
      private List<User> InitialRDAUsers()
      {
         var provisionUsers = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            if (!string.IsNullOrWhiteSpace(user.Email) && !user.IsCloudOwner)
            {
               provisionUsers.Add(user);
            }
         }

         return provisionUsers;
      }

      /*
       * OrgService users can't revoke their own account permission
       * so we try to get another user to do it whenever this update permissions was triggered. 
       */
      private List<User> GetAdminsToRevokeAccountPermissions()
      {
         // Only admins in the opening snapshot are considered, and each is looked up in the
         // current list by Guid. Example: an admin at open who is no longer an admin is revoked.
         List<User> currentUsers = GetCurrentListOfUsers();
         return startingUserList.Where(startingUser =>
         {
            bool shouldRevoke = false;
            if (startingUser.IsAdmin)
            {
               // FirstOrDefault gives null for a deleted admin, which counts as a revoke.
               var currentUser = currentUsers.Where(user => user.Guid.Equals(startingUser.Guid)).FirstOrDefault();
               // && binds tighter than ||, so the HasCloudUserId exclusion applies only to the
               // changed-email case. A removed or demoted admin is always revoked.
               shouldRevoke = (
                  currentUser == null || !currentUser.IsAdmin ||
                  !currentUser.Email.Equals(startingUser.Email, StringComparison.OrdinalIgnoreCase)
                  //This case prevents the user from revoking themselves if they lose their account permissions for any reason. 
                  && !CloudServiceModel.HasCloudUserId(startingUser.Guid));
            }
            return shouldRevoke;
         }).ToList();
      }

      private List<User> GetAdminsToGrantAccountPermissions()
      {
         // Every current user that CloudServiceModel finds eligible is compared with that user's
         // state at open.
         List<User> currentUsers = GetCurrentListOfUsers();
         return currentUsers.Where(currentUser =>
         {
            var shouldGrant = false;
            if (CloudServiceModel.IsEligibleForAccountPermissionUpdate(currentUser))
            {
               // A user missing from the snapshot, such as a newly added admin, gives null and is
               // granted.
               var startedUser = startingUserList.Where(user => user.Guid.Equals(currentUser.Guid)).FirstOrDefault();
               // As above, the HasCloudUserId exclusion applies only to the changed-email case.
               // New admins and newly promoted admins are always granted.
               shouldGrant = (
                  startedUser == null || !startedUser.IsAdmin ||
                  !currentUser.Email.Equals(startedUser.Email, StringComparison.OrdinalIgnoreCase)
                  //This case prevents the user from granting themselves permission if they are not in the list or they have a sageId 
                  //and they are admin. This last case can happen if another user deleted and re-added the granted user during this 
                  //company usage session.
                  && !CloudServiceModel.HasCloudUserId(currentUser.Guid));
            }
            return shouldGrant;
         }).ToList();
      }

      /// <summary>
      /// Every named user with an email but no cloud ID, whether new or existing; while sharing is
      /// active these are provisioned.
      /// </summary>
      private List<User> CheckEmailExistsAndCloudUserIDMissing()
      {
         var usersToAdd = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            if (!string.IsNullOrEmpty(user.Email))
            {
               if (user.CloudUserId.Equals(Guid.Empty))
               {
                  usersToAdd.Add(user);
               }
            }
         }
         return usersToAdd;
      }

      /// <summary>
      /// Emails compare in lower case, so a case-only change is not an update. A start user with a
      /// null email counts as changed when the current user has an email.
      /// </summary>
      private List<User> CheckForUsersWithUpdatedEmails()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            if (!string.IsNullOrWhiteSpace(user.Email) &&
                startingUserList.Any(x => x.Guid == user.Guid && x.Email?.ToLower() != user.Email.ToLower()))
            {
               users.Add(user);
            }
         }

         return users;
      }

      /// <summary>
      /// Users inactive at open and active now, with an email; their access came back, so they are
      /// provisioned again.
      /// </summary>
      private List<User> CheckForUsersWithNoAccessToSomeAccess()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            if (startingUserList.Any(x => x.Guid == user.Guid && !x.IsActive && user.IsActive) && 
               !string.IsNullOrEmpty(user.Email))
            {
               users.Add(user);
            }
         }

         return users;
      }

      private List<User> CheckProvisionedRemovedUsersAndUsersWithDeletedEmails()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in startingUserList)
         {
            // A start user is unprovisioned when removed, when their email was cleared, or when
            // they were deactivated, but only if they already have a cloud ID. The next method
            // covers the same cases for users without one. A user may be added more than once.
            if (!currentUsers.Any(x => x.Guid == user.Guid) && !string.IsNullOrEmpty(user.Email))
            {
               if (!System.Guid.Empty.Equals(user.CloudUserId))
               {
                  users.Add(user);
               }
            }
            if (currentUsers.Any(x => x.Guid == user.Guid && string.IsNullOrEmpty(x.Email)) && 
               !string.IsNullOrEmpty(user.Email))
            {
               if (!System.Guid.Empty.Equals(user.CloudUserId))
               {
                  users.Add(user);
               }
            }
            // Deactivation case: the start user was active and the current user with the same Guid
            // is not.
            if (currentUsers.Any(x => (x.Guid == user.Guid && !x.IsActive && user.IsActive) &&  
               !System.Guid.Empty.Equals(user.CloudUserId)))
            {
               users.Add(user);
            }
         }

         return users;
      }

      /// <summary>
      /// Covers the same three cases as the previous check for start users with no cloud ID; these
      /// go to the operation's SageDriveDeleteUsers list.
      /// </summary>
      private List<User> CheckUnprovisionedRemovedUsersAndUsersWithDeletedEmails()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in startingUserList)
         {
            if (!currentUsers.Any(x => x.Guid == user.Guid) && !string.IsNullOrEmpty(user.Email))
            {
               if (System.Guid.Empty.Equals(user.CloudUserId))
               {
                  users.Add(user);
               }
            }
            if (currentUsers.Any(x => x.Guid == user.Guid && string.IsNullOrEmpty(x.Email)) &&
                !string.IsNullOrEmpty(user.Email))
            {
               if (System.Guid.Empty.Equals(user.CloudUserId))
               {
                  users.Add(user);
               }
            }
            if (currentUsers.Any(x => (x.Guid == user.Guid && !x.IsActive && user.IsActive) &&
                System.Guid.Empty.Equals(user.CloudUserId)))
            {
               users.Add(user);
            }
         }

         return users;
      }

      /// <summary>
      /// Current users whose admin flag differs from the snapshot and who have a cloud ID; they are
      /// sent as business-user updates.
      /// </summary>
      private List<User> CheckProvionedUserAdminRoleChanged()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            if (startingUserList.Any(x => x.Guid == user.Guid && x.IsAdmin != user.IsAdmin))
            {
               if (!System.Guid.Empty.Equals(user.CloudUserId))
               {
                  users.Add(user);
               }
            }
         }
         return users;
      }

      private List<User> CheckProvisionNewHRUsers()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in currentUsers)
         {
            // Built from the current user; its Token is tested in the second case below.
            var inviteInfo = new BusinessLogic.HRBusinessUserInvitationInfo(user);
            // Users without an email are not HR-provisioned here.
            if (string.IsNullOrWhiteSpace(user.Email))
            {
               //Don't need to provision users who don't have an email
            }
            else
            {
               // A user is invited to HR when they gained HR access, have HR access but no
               // invitation token (and are not the primary owner), or changed their email while
               // keeping HR access.
               if (startingUserList.Any(x => x.Guid == user.Guid && !UserHadHRAccess(x) &&
                                                PriteBexModel.UserHasHRAccess(user)))
               {
                  users.Add(user);
               }
               else if (!PriteBexModel.IsPrimaryOwner(user) && PriteBexModel.UserHasHRAccess(user) &&
                        Guid.Empty.Equals(inviteInfo.Token))
               {
                  //User is not provisioned successfully
                  users.Add(user);
               }
               else if (startingUserList.Any(x => x.Guid == user.Guid && x.Email?.ToLower() != user.Email.ToLower()) && PriteBexModel.UserHasHRAccess(user))
               {
                  users.Add(user);
               }
            }
         }

         return users;
      }

      /// <summary>
      /// Three unprovision cases per start user who had HR access: email cleared, deactivated, or
      /// HR access lost while staying in the company. A user can be listed more than once when
      /// several cases apply.
      /// </summary>
      private List<User> CheckProvisionedHRUsersRemovedAccess()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();

         foreach (User user in startingUserList)
         {
            if (currentUsers.Any(x => x.Guid == user.Guid && string.IsNullOrEmpty(x.Email)) &&
                !string.IsNullOrEmpty(user.Email) &&
                UserHadHRAccess(user))
            {
               users.Add(user);
            }

            if (currentUsers.Any(x => x.Guid == user.Guid && !x.IsActive && user.IsActive &&
                                         UserHadHRAccess(user)))
            {
               //This covers the case where an active HR user becomes inactive
               users.Add(user);
            }

            // Catches a user who stays in the company but loses HR access.
            if (currentUsers.Any(x => x.Guid == user.Guid && UserHadHRAccess(user) &&
                                         !PriteBexModel.UserHasHRAccess(x)))
            {
               //This covers the very deliberate case where an HR user keeps access to Zenvato
               //but loses access to HR.
               users.Add(user);
            }
         }

         return users;
      }

      /// <summary>
      /// Start users with an email and HR access who are no longer in the current list.
      /// </summary>
      private List<User> CheckProvisionedHRUsersDeleted()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();
         
         foreach (User user in startingUserList)
         {
            if (!currentUsers.Any(x => x.Guid == user.Guid) && !string.IsNullOrEmpty(user.Email) 
                && UserHadHRAccess(user))
            {
               users.Add(user);
            }
         }

         return users;
      }

      private List<User> CheckProvisionedUserHRRolesChanged()
      {
         var users = new List<User>();
         var currentUsers = this.GetCurrentListOfUsers();
         
         foreach (User user in startingUserList)
         {
            // Built from the start user. The invite must have a token, so users never invited are
            // left to CheckProvisionNewHRUsers.
            var inviteInfo = new BusinessLogic.HRBusinessUserInvitationInfo(user);
            if (currentUsers.Any(x => x.Guid == user.Guid && UserHadHRAccess(user) &&
                                         PriteBexModel.UserHasHRAccess(x) &&
                                         !Guid.Empty.Equals(inviteInfo.Token)
                                         && !String.IsNullOrWhiteSpace(user.Email)
                                         && !String.IsNullOrWhiteSpace(x.Email)
               ))
            {

               bool addUser = false;
               // First compares the start user and the current user directly. Because the start
               // snapshot may share role data, the levels are also recomputed from the roles
               // captured at open, taking the highest level across them.
               if (currentUsers.Any(x => x.Guid == user.Guid &&
                                         (user.GetAccessLevel(PermissionType.ManagePendingInvitations) !=
                                          x.GetAccessLevel(PermissionType.ManagePendingInvitations) ||
                                          user.GetAccessLevel(PermissionType.ManageHrUsers) !=
                                          x.GetAccessLevel(PermissionType.ManageHrUsers))))
               {
                  addUser = true;
               }
               else
               {
                  RoleList startingRoles;
                  // Users missing from the role snapshot skip the recompute and are not added.
                  if (startingUserAndRoles.TryGetValue(user.Guid, out startingRoles))
                  {
                     var startingHrUsersAccessLevel = AccessLevel.NoAccess;
                     var startingHrPendingInvitesAccessLevel = AccessLevel.NoAccess;

                     // Keeps the highest level any role grants. Example: one role with NoAccess
                     // and one with a higher ManageHrUsers level yield the higher level.
                     foreach (Role role in startingRoles)
                     {
                        if (role.GetAccessLevel(PermissionType.ManageHrUsers) > startingHrUsersAccessLevel)
                        {
                           startingHrUsersAccessLevel = role.GetAccessLevel(PermissionType.ManageHrUsers);
                        }
                        if (role.GetAccessLevel(PermissionType.ManagePendingInvitations) >
                            startingHrPendingInvitesAccessLevel)
                        {
                           startingHrPendingInvitesAccessLevel =
                              role.GetAccessLevel(PermissionType.ManagePendingInvitations);
                        }
                     }

                     // The levels recomputed from the roles at open are compared with the levels
                     // the start user object reports now.
                     if (startingHrUsersAccessLevel != user.GetAccessLevel(PermissionType.ManageHrUsers) ||
                         startingHrPendingInvitesAccessLevel !=
                         user.GetAccessLevel(PermissionType.ManagePendingInvitations))
                     {
                        addUser = true;
                     }
                  }
               }

               if (addUser)
               {
                  users.Add(user);
               }
            }
         }

         return users;
      }

      private List<User> CheckHRInvitationStatusUpdateNeeded(List<User> usersToProvision,
      List<User> usersToUnprovision,
      List<User> usersToDelete,
      List<User> usersToUpdate)
      {
         var users = new List<User>();
         var startingUsers = this.startingUserList;

         foreach (User user in startingUsers)
         {
            // Only users not already in another HR list get a status check: invited but not yet
            // accepted, or accepted but with no cloud ID yet.
            if (!usersToProvision.Contains(user) &&
               !usersToUnprovision.Contains(user) &&
               !usersToDelete.Contains(user) &&
               !usersToUpdate.Contains(user))
            {
               var inviteInfo = new BusinessLogic.HRBusinessUserInvitationInfo(user);
               // GetCurrentListOfUsers runs for each test, so each test reads the users again.
               if (GetCurrentListOfUsers().Any(x => x.Guid == user.Guid && !user.IsCloudOwner
                                                    && !Guid.Empty.Equals(inviteInfo.Token)
                                                    && !inviteInfo.Accepted))
               {
                  //User is invited but is not accepted and is participating.
                  users.Add(user);
               }

               if (GetCurrentListOfUsers().Any(x => x.Guid == user.Guid && !user.IsCloudOwner
                                                    && inviteInfo.Accepted && Guid.Empty.Equals(user.CloudUserId)))
               {
                  //User has accepted but not updated their cloudIdUserID
                  users.Add(user);
               }
            }
         }
         return users;
      }

      private bool UserHadHRAccess(User user)
      {
         // HR access counts if the user has it now or if any role held at open granted either HR
         // permission.
         bool userHadRoleChangeAccess = PriteBexModel.UserHasHRAccess(user);
         RoleList startingRoles;
         if (!userHadRoleChangeAccess && startingUserAndRoles.TryGetValue(user.Guid, out startingRoles))
         {
            foreach (Role role in startingRoles)
            {
               // |= keeps the flag true once any role grants a level above 0.
               userHadRoleChangeAccess |= role.GetAccessLevel(PermissionType.ManageHrUsers) > 0 ||
                                          role.GetAccessLevel(PermissionType.ManagePendingInvitations) > 0;
            }
         }

         return userHadRoleChangeAccess;
      }

      /// <summary>
      /// Builds the current users from a new UserList on each call, leaving out unnamed and
      /// non-interactive entries, the same filter used for the snapshots taken at open.
      /// </summary>
      private List<User> GetCurrentListOfUsers()
      {
         UserList userList = new UserList();
         var users = new List<User>();

         foreach (User user in userList)
         {
            if (!String.IsNullOrEmpty(user.Name) && !user.IsNonInteractiveUser)
            {
               users.Add(user);
            }
         }

         // Sorted by name so the lists built from it come out in a stable order.
         users.Sort((x, y) => x.Name.CompareTo(y.Name));

         return users;
      }

      /// <summary>
      /// Same filter as GetCurrentListOfUsers. Guids must be unique, because Dictionary.Add throws
      /// on a repeated key.
      /// </summary>
      private Dictionary<Guid, RoleList> GetCurrentUsersAndRoles()
      {
         UserList userList = new UserList();
         Dictionary<Guid, RoleList> usersAndRoles = new Dictionary<Guid, RoleList>();

         foreach (User user in userList)
         {
            if (!String.IsNullOrEmpty(user.Name) && !user.IsNonInteractiveUser)
            {
               usersAndRoles.Add(user.Guid, user.Roles);
            }
         }

         return usersAndRoles;
      }

      /// <summary>
      /// Same path as a double-click on the user name.
      /// </summary>
      private void m_btnEditUserRolesRights_Click(object sender, EventArgs e)
      {
         {
            string UserID = GetSelectedUserIDFromGrid().Name;
            if (UserID != null)
            {
               UserID = GetRealName(UserID);
               EditUser(UserID);
            }
         }
      }

      private void m_btnResetPassword_Click(object sender, EventArgs e)
      {
         string UserID = GetSelectedUserIDFromGrid().Name;
         if (UserID != null)
         {
            UserID = GetRealName(UserID);
            ResetPassword(UserID);

            // In read-only mode, resetting a password also clears the lockout, since the unlock
            // hyperlink is not shown.
            if (this.ForceReadOnly)
            {
               UnlockUser(UserID);
            }
         }
      }

      /// <summary>
      /// Opens the consolidated rights of the user's roles read-only, with no save path.
      /// </summary>
      private void m_btnViewUserRights_Click(object sender, EventArgs e)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         string UserID = GetSelectedUserIDFromGrid().Name;
         if (UserID == null)
         {
            return;
         }
         else
         {
            UserID = GetRealName(UserID);
         }

         User ViewUser = new User();

         if (ViewUser.SafeLoadByUserID(UserID))
         {
            // The second argument has the same position as EditRole's readOnly argument and is
            // passed true here.
            SecurityControlTabView dlg = new SecurityControlTabView(ViewUser.ConsolidatedRoles, true, SecurityControlTabView.ViewType.UserView);
            dlg.ShowDialog(this);
         }
         else
         {
            ZenvatoMessageBox.Show(this, 17805L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      /// <summary>
      /// A new role starts with full access and opens editable, whether or not exclusive access is
      /// held.
      /// </summary>
      private void m_btnNewRole_Click(object sender, EventArgs e)
      {
         Role newRole = new Role();

         newRole.FullAccess = true;
         EditRole(newRole, false);
      }

      /// <summary>
      /// The Administrator role is refused by its exact ID; other roles open read-only without
      /// exclusive access.
      /// </summary>
      private void m_btnEditRole_Click(object sender, EventArgs e)
      {
         string roleID = GetSelectedRoleIDFromGrid();

         if (roleID == null)
         {
            return;
         }
         else if (roleID == "Administrator")
         {
            ZenvatoMessageBox.Show(this, 17807L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return;
         }

         Role editRole = new Role();
         editRole.Load(roleID);

         EditRole(editRole, !ExclusiveAccess);
      }

      /// <summary>
      /// Checks run in order: Administrator, roles still assigned, then confirmation. Only a
      /// confirmed delete refreshes the role grid.
      /// </summary>
      private void m_btnDeleteRole_Click(object sender, EventArgs e)
      {
         string roleID = GetSelectedRoleIDFromGrid();

         if (roleID == null)
         {
            return;
         }
         else if (roleID == "Administrator")
         {
            ZenvatoMessageBox.Show(this, 17806L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return;
         }

         Role deleteRole = new Role();

         deleteRole.Load(roleID);

         // Roles still assigned to a user cannot be deleted.
         if (deleteRole.RoleAssignedToUser)
         {
            ZenvatoMessageBox.Show(this, 17797L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return;
         }

         if (ZenvatoMessageBox.Show(this, 17798L, MessageBoxIcon.Question, MessageBoxExButtons.YesNo) == DialogResult.Yes)
         {
            deleteRole.Delete();
            // false keeps the grid's current sort after the delete.
            RefreshRoleScreen(false);
         }
      }

      /// <summary>
      /// The copy is not saved unless the role dialog returns OK with changes, through EditRole.
      /// </summary>
      private void m_btnCopyRole_Click(object sender, EventArgs e)
      {
         string roleID = GetSelectedRoleIDFromGrid();

         if (roleID == null)
         {
            return;
         }
         else if (roleID == "Administrator")
         {
            ZenvatoMessageBox.Show(this, 17808L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return;
         }

         Role roleToCopy = new Role();
         roleToCopy.Load(roleID);

         Role newRole = new Role();
         // The "Copy of" name may fail property validation until the user edits it in the role
         // dialog.
         newRole.SkipPropertyLevelValidation = true;
         // Example: copying "Sales" gives "Copy of Sales".
         newRole.RoleID = "Copy of " + roleToCopy.RoleID;
         newRole.Description = roleToCopy.Description;
         newRole.CopyAccessLevelsFromRole(roleToCopy);

         EditRole(newRole, false);
      }

      /// <summary>
      /// Help opens on mouse down rather than on click.
      /// </summary>
      private void m_hyperLinkSetUpAccountant_MouseDown(object sender, MouseEventArgs e)
      {
         UserListView.ShowOurHelp(Handle.ToInt32(), 17535);
      }

      private void m_hyperLinkGetMoreLicenses_MouseDown(object sender, MouseEventArgs e)
      {
         UserListView.ShowOurHelp(Handle.ToInt32(), 17543);
      }

      private void m_grid_CheckBoxClicked(object sender, CheckBoxClickedEventArgs e)
      {
         // Works on a local copy of m_UsedLicenseCount and writes it back only at the end. A
         // refused check returns early, so it leaves the count and label untouched.
         uint NumberofLicensedUsers = m_UsedLicenseCount;

         if (e.CheckState == CheckState.Checked && NumberofLicensedUsers < m_MaxAllowedLicenses)
         {
            // Marks the row at the grid's current model row, the row that holds the clicked box.
            UserListViewData clickedData = (UserListViewData)((ArrayList)m_grid.DataSource)[m_grid.CurrentModelRow];
            clickedData.Dirty = true;
            // Example: with a maximum of 5 and 4 used, a check makes 5 and the label shows 0
            // remaining in bold; a further check is then refused.
            NumberofLicensedUsers++;
            m_DirtyUserList = true;
         }
         else if (e.CheckState == CheckState.Checked && NumberofLicensedUsers >= m_MaxAllowedLicenses)
         {
            // Setting CheckState back to Unchecked on the event args tells the grid to undo the
            // click, so the license limit holds in the UI.
            e.CheckState = CheckState.Unchecked;
            ZenvatoMessageBox.Show(this, 17744L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return;
         }
         else if (e.CheckState == CheckState.Unchecked)
         {
            UserListViewData clickedData = (UserListViewData)((ArrayList)m_grid.DataSource)[m_grid.CurrentModelRow];
            clickedData.Dirty = true;
            // Unchecking always succeeds and frees one license.
            NumberofLicensedUsers--;
            m_DirtyUserList = true;
         }

         Setlabel_NumberUsersRemaining(NumberofLicensedUsers);
         m_UsedLicenseCount = NumberofLicensedUsers;
      }

      private void UserListView_Closed(object sender, EventArgs e)
      {
         // Pairs with the constructor: exclusive access is released only when this dialog obtained
         // it.
         if (this.ExclusiveAccess && this.StartedExclusiveAccess)
         {
            SingleUserAccess.EndExclusiveAccess();
         }

         // Turns off the delayed saving set in the constructor and commits the batched changes
         // with one company save.
         PTKmsServices.SetDelaySaving(false, true);
         Sage.Zenvato.BusinessLogic.Company.Instance.Save();
      }

      /// <summary>
      /// Setting DialogResult on a modal form closes it, which raises FormClosing, where the saves
      /// run.
      /// </summary>
      private void m_btnClose_Click(object sender, EventArgs e)
      {
         this.DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// Both link kinds arrive here; the row's Hyperlink value chooses between add-to-company and
      /// unlock.
      /// </summary>
      private void m_grid_HyperlinkClicked(object sender, HyperlinkClickedEventArgs e)
      {
         UserListViewData selectedUserData = GetSelectedUserIDFromGrid();
         string lookupName = selectedUserData.Name;

         if (selectedUserData.Hyperlink == (int)HyperlinkType.CompanyHyperlink)
         {
            if (lookupName != null)
            {
               // Starts the new-user flow preset with the other company's user name and email, so
               // the same name is created in this company.
               NewUser(GetRealName(lookupName), selectedUserData.Email);
            }
         }
         else
         {
            // Clearing the hyperlink first stops a second unlock. The " **" marker and the unlock
            // link are both stripped before unlocking by the plain name.
            selectedUserData.Hyperlink = 0;

            if (selectedUserData.Name.EndsWith(szLockUser))
            {
               // Rights ends in szLockoutLink only while the name carries szLockUser, because
               // InitializeListOfUsers adds both together. The name check above is what makes this
               // Remove in range.
               selectedUserData.Rights = selectedUserData.Rights.Remove(selectedUserData.Rights.Length - szLockoutLink.Length, szLockoutLink.Length);

               selectedUserData.Name = selectedUserData.Name.Remove(selectedUserData.Name.Length - szLockUser.Length, szLockUser.Length);

               UnlockUser(selectedUserData.Name);
            }

            // Refresh to visibly signal that the user has been unlocked
            RefreshScreen(selectedUserData.Name);
         }
      }

      /// <summary>
      /// Help opens for the OLEDB link's topic.
      /// </summary>
      void m_oledbHelpLink_HotSpotClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
      {
         Sage.Zenvato.InterOp.Managed.PAWHelp.ShowOurHelp(this.Handle.ToInt32(), 17789);
      }

      /// <summary>
      /// Loads the user by plain name and saves the reset lockout fields.
      /// </summary>
      void UnlockUser(string userName)
      {
         User tempUser = new User();
         tempUser.SafeLoadByUserID(userName);
         // Unlocking clears the lockout flag, its time and the failed login count, so the next
         // login starts with a fresh attempt limit.
         tempUser.LoginLockout = false;
         tempUser.LoginLockoutTime = null;
         tempUser.FailedLoginCount = 0;
         tempUser.Save();
      }

      void Role_RoleSaved(object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventArgs e)
      {
         // Recalc all the privilege summaries if the role affects users.  We don't have an event for roles that are deleted, but there
         // shouldn't be any that aren't assigned to anyone, so we don't need to worry about it.
         Role role = e.Entity as Role;

         if (role != null && role.RoleAssignedToUser)
         {
            // Rights text is rebuilt for every listed user; rows whose names still carry a marker
            // fail to load and are left unchanged.
            foreach (UserListViewData data in this.dataSourceUserList_All)
            {
               User user = new User();
               if (user.SafeLoadByUserID(data.Name))
               {
                  data.Rights = UserListView.GetUserRights(user);
               }
            }
         }

         // Both grids refresh on every role save, whether or not the role is assigned.
         this.RefreshScreen(null);
         if (UserListView.FeatureRoles)
         {
            this.RefreshRoleScreen(false);
         }
      }

      /// <summary>
      /// Copies only the email from the saved user into the first company row with exactly the same
      /// name, then redraws.
      /// </summary>
      private void User_UserSaved(object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventArgs e)
      { 
         User savedUser = e.Entity as User;

         if (savedUser != null)
         {
            foreach (var data in this.dataSourceUserList)
            {
               UserListViewData user = data as UserListViewData;
               if (user.Name == savedUser.Name)
               {
                  user.Email = savedUser.Email;
                  this.RefreshScreen(null);
                  break;
               }
            }
         }
      }

      /// <summary>
      /// Password options need users. Company-wide settings are stored on the company object, which
      /// the close handler saves.
      /// </summary>
      private void m_btnPasswordOptions_Click(object sender, EventArgs e)
      {
         if (Sage.Zenvato.BusinessLogic.Company.HasUsers)
         {
            this.PasswordOptionsDialogCall();
         }
         else
         {
            ZenvatoMessageBox.Show(this, 29716L, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
         }
      }

      private void PasswordOptionsDialogCall()
      {
         PasswordOptionsView dlg = new PasswordOptionsView();

         if (dlg.ShowDialog(this) == DialogResult.OK)
         {
            Update();
            // These values go to the company object and are saved with the batch when the dialog
            // closes; the per-user expiry dates below are saved by userList.Save.
            Sage.Zenvato.BusinessLogic.Company.Instance.PasswordExpirationInterval = dlg.PasswordExpirationInterval;
            Sage.Zenvato.BusinessLogic.Company.Instance.ExpirationIntervalType = dlg.PasswordExpirationType;
            Sage.Zenvato.BusinessLogic.Company.Instance.LoginLockoutEnabled = dlg.LoginLockoutEnabled;
            Sage.Zenvato.BusinessLogic.Company.Instance.LoginAttempts = dlg.LoginAttempts;
            Sage.Zenvato.BusinessLogic.Company.Instance.LoginIsLockoutInHours = dlg.LockoutDurationInHours;
            Sage.Zenvato.BusinessLogic.Company.Instance.LoginLockoutDuraton = dlg.LockoutDuration;
            Sage.Zenvato.BusinessLogic.Company.Instance.LoginAdminResetOnly = dlg.AdminUnlock;
            // Set the PasswordExpirationDate property for all users (except the Company record):
            UserList userList = new UserList();

            userList.Filter = UserList.ComposeNonInteractiveUserFilterGroup();
            // Same non-interactive filter as the second pass in InitializeListOfUsers.
            userList.Load(userList.Filter);

            foreach (User user in userList)
            {
               // The company record is skipped. An interval of 0 clears expiry; otherwise expiry
               // is set that many days after the server's local time. For example, 90 days after
               // the 1st falls on day 91.
               if (!user.IsCompanyRecord)
               {
                  if (dlg.PasswordExpirationInterval != 0)
                  {
                     user.PasswordExpirationDate = user.ServerLocalDateTime.AddDays(dlg.PasswordExpirationInterval);
                  }
                  else
                  {
                     user.PasswordExpirationDate = null;
                  }
               }
            }
            userList.Save();
         }

         // Disposed whether or not OK was pressed.
         dlg.Dispose();
      }

      #region External User Code

      private void m_rbtnLoginInformation_CheckedChanged(object sender, EventArgs e)
      {
         // The radios are enabled only with exclusive access, so a user click here happens only
         // when edits are allowed; InitializeCrystalTab's own check of the radio also lands here.
         m_btnChange.Enabled = true;
      }

      private void m_rbtnNone_CheckedChanged(object sender, EventArgs e)
      {
         // Choosing None disables Change; the account is removed only when the dialog closes.
         m_btnChange.Enabled = false;
      }

      private void m_btnChange_Click(object sender, EventArgs e)
      {
         ResetPasswordForExternalCrystalUser();
      }

      #endregion

      private void label_usingCrystal_HotSpotClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
      {
         // Runs only for a left click on the install hotspot, and the message shows only when
         // CrystalReportsSupport.CheckU2LPeachDLL returns true.
         if(e.HotSpotId == "InstallDataFunctions" && e.Button == MouseButtons.Left)
            if(CrystalReportsSupport.CheckU2LPeachDLL())
               MessageBox.Show("Ledgerline data functions were installed.", "Ledgerline", MessageBoxButtons.OK, MessageBoxIcon.Information);
      
      }

      #region Role Code
      /// <summary>
      /// Suffix added to the Rights text of a locked-out row; the unlock handler removes it by its
      /// length.
      /// </summary>
      private static string szLockoutLink = " - " + "~Unlock this user~";

      #endregion

      private void SetStopOrResumeSharing(bool share)
      {
         // The dialog closes at once, so the close handler acts on the new sharing choice.
         this.resumeBtnClicked = share;
         // The toggle is set before Close, so the close handler sees the new choice.
         m_CloudCollaborationUserControl.EnableCollaboration = share;
         Close();
      }

      #endregion
   }
}
