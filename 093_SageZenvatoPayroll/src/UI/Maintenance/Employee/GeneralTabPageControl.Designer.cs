using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.UI.Reports;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
    /// <summary>
    /// The General tab of the Employee Maintenance window.
    /// </summary>
    [DesignTimeVisible( false )]
    public class GeneralTabPageControl : ZenvatoUserControl
    {
        private EmployeeMaintenanceController m_Controller;

        // If an employee entity is deleted, reset the supervisor autofill.
        private bool m_entityDeleted = false;

        /// <summary>
        /// Initializes a new instance of the General Tab page.
        /// </summary>
        public GeneralTabPageControl() : base()
        {
            if ( IsDesignMode )
            {
                Initialize( null, false );
            }
        }

        private void m_buttonEmail_Click( object sender, System.EventArgs e )
        {
            string mailTo = Controller.GetSupervisorEmailAddress();

            Process.Start( "mailto:" + mailTo );
        }

        /// <summary>
        /// Called when an Employee is saved.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Employee_EmployeeSaved( object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventArgs e )
        {
            if ( e.WasAdded )
            {
                Sage.Zenvato.BusinessLogic.Employee employee = e.Entity as Sage.Zenvato.BusinessLogic.Employee;

                if ( employee != null )
                {
                    Controller.PushDataFromAllControls();

                    // Get the saved supervisor Guid.
                    Guid saveSupervisor = employee.SupervisorGuid;

                    // Reset the Supervisor autofill in order to avoid a collection changed-exception.
                    m_comboSupervisor.DisplayMember = "Name";
                    m_comboSupervisor.ValueMember = "EmployeeGuid";
                    m_comboSupervisor.DataSource = Controller.GetSupervisorNameDataSource();

                    if ( saveSupervisor == Guid.Empty )
                    {
                        m_comboSupervisor.SelectedIndex = -1;
                    }
                    else
                    {
                        m_comboSupervisor.SelectedValue = saveSupervisor;
                    }
                }
            }
        }

        /// <summary>
        /// Called when an Employee is deleted.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Employee_EmployeeDeleted( object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventArgs e )
        {
            m_entityDeleted = true;
        }

        /// <summary>
        /// Called when the controller knows something changed in edit mode.
        /// </summary>
        private void Controller_OnControllerUpdate()
        {
            // If we've deleted an employee, we have to reset the Supervisor autofill in order to avoid a collection changed-exception.
            if ( m_entityDeleted )
            {
                m_comboSupervisor.DisplayMember = "Name";
                m_comboSupervisor.ValueMember = "EmployeeGuid";
                m_comboSupervisor.DataSource = Controller.GetSupervisorNameDataSource();
                m_comboSupervisor.SelectedIndex = -1;

                m_entityDeleted = false;
            }
        }

        private void m_linkLabelPriteBexMarketing_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            if ( !PriteBexModel.PriteBex_Obsolete )
            {
                using ( Sage.Zenvato.PriteBex.UI.MarketingDialog mD = new Sage.Zenvato.PriteBex.UI.MarketingDialog() )
                {
                    if ( mD.ShowDialog() != DialogResult.Cancel )
                    {
                        // Send a message to the MainWindow so that it switches to the PriteBex
                        // module, which triggers the Command Center launch.
                        Sage.DALRONO.RALNONO.Framework.Common.Win32.PostMessage( ApplicationSession.MainWindow.Handle, Sage.DALRONO.RALNONO.Framework.Common.Win32.WM_COMMAND, 30480, 0 );
                    }
                }
            }
            else
            {
                ZenvatoMessageBox.Show( this, 20386L, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK );
            }
        }

        private void m_linkLabelCustomizeStatuses_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            Sage.Zenvato.InterOp.Managed.LaunchUnmanagedWindow.LaunchEmployeeDefaults( new string[] { string.Empty }, Sage.Zenvato.InterOp.Managed.FocusId.Status );
            int selectedValue = -1;

            if ( m_comboEmploymentStatus.SelectedValue != null )
            {
                selectedValue = ( int )m_comboEmploymentStatus.SelectedValue;
            }

            m_comboEmploymentStatus.DataSource = Controller.GetEmploymentStatusDataSource();
            m_comboEmploymentStatus.SelectedValue = selectedValue;
        }

        private void m_labelDelete_HotSpotClicked( object sender, HotSpotMouseEventArgs e )
        {
            if ( ZenvatoMessageBox.Show( this, 0L, ResourceManager.Instance.GetString( "Photo.Delete.Confirm" ), MessageBoxIcon.Question, MessageBoxExButtons.YesNo ) == DialogResult.Yes )
            {
                m_panelPhoto.RemoveCachedImage( Controller.CurrentEmployee.PhotoGuid );
                Controller.RemovePhotoAttachment();

                m_labelDelete.Hide();
            }
        }

        private void UploadLabelHotSpotClicked( object sender, HotSpotMouseEventArgs e )
        {
            UploadPhoto();
            ShowPhoto();
        }

        private bool UploadPhoto()
        {
            OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();

            openDialog.Filter = "Image Files (*.bmp;*.jpg;*.gif;*.png)|*.BMP;*.JPG;*.GIF;*.PNG";
            openDialog.InitialDirectory = Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CompanyDataPath;
            openDialog.RestoreDirectory = true;

            if ( openDialog.ShowDialog() == DialogResult.OK )
            {
                Controller.SavePhotoAttachment( openDialog.FileName );

                return true;
            }

            return false;
        }

        /// <summary>
        /// Initialize this control with the appropriate Employee and PayType.
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="bind"></param>
        public void Initialize( EmployeeMaintenanceController controller, bool bind )
        {
            InitializeComponent();

            m_buttonEmail.Image = Sage.Zenvato.Common.ResourceManager.Instance.GetImage( "EmailButtonNoText" );

            if ( !IsDesignMode )
            {
                HideControlsForFlavors();

                ShowOrHidePriteBex();

                Controller = controller;

                if ( bind )
                {
                    BindControls();

                    // For adding employees. AddNew does not rebind because of detail pages.
                    Sage.Zenvato.BusinessLogic.Employee.EmployeeSaved += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler( Employee_EmployeeSaved );

                    // If we've deleted an employee, we have to reset the Supervisor autofill in order to avoid a collection changed-exception.
                    Sage.Zenvato.BusinessLogic.Employee.EmployeeDeleted += new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler( Employee_EmployeeDeleted );
                    Controller.OnControllerUpdate += new ControllerUpdate( Controller_OnControllerUpdate );
                }

                ShowOrHideLastRaiseDate();

                // If Payroll is not available in the flavor --> Hide
                if ( !FlavorManager.FeatureEnabled( "Payroll" ) )
                {
                    m_buttonBegginingBalances.Hide();
                }

                if ( !FlavorManager.FeatureEnabled( "Bedrock" ) )
                {
                    // hide photo panel
                    m_panelPhoto.Hide();
                    m_labelDelete.Hide();
                }

                // Initialize the combo box with the valid source types.
                m_comboType.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.EmployeeType;
                m_panelPhoto.UploadLabel.HotSpotClicked += new HotSpotEventHandler( this.UploadLabelHotSpotClicked );

                m_linkLabelPriteBexMarketing.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString( "PriteBex.MaintainEmployees.LearnMore" );
            }
        }

        /// <summary>
        /// Method that shows or hides controls depending on whether PriteBex is available.
        /// </summary>
        private void ShowOrHidePriteBex()
        {
            m_chkSyncPriteBex.Enabled = PriteBexModel.PriteBex_ManageEmpAccessAllowed && PriteBexModel.IsPriteBexOnboarded() && CloudServiceModel.HasAccessToConnectedServices();
            m_linkLabelPriteBexMarketing.Enabled = PriteBexModel.PriteBex_ManageEmpAccessAllowed && PriteBexModel.AdministrativeTaskAllowed();

            // No access to PriteBex
            if ( !PriteBexModel.PriteBex_FeatureAccessible )
            {
                m_labelOnlineAccess.Visible = false;
                m_linkLabelPriteBexMarketing.Visible = false; // Link to marketing page / download page
                m_chkSyncPriteBex.Visible = false;            // Sync employee data to PriteBex
            }
            else
            {
                // Entitled and has been onboarded
                if ( PriteBexModel.IsEntitled() && PriteBexModel.IsPriteBexOnboarded() && !PriteBexModel.PriteBex_Obsolete )
                {
                    m_linkLabelPriteBexMarketing.Visible = false;
                    m_chkSyncPriteBex.Visible = true;
                }
                else // Not onboarded
                {
                    m_linkLabelPriteBexMarketing.Visible = true;
                    m_chkSyncPriteBex.Visible = false;
                }
            }
        }

        /// <summary>
        /// Show or hide the last raise date controls.
        /// </summary>
        private void ShowOrHideLastRaiseDate()
        {
            bool showFields = FlavorManager.FeatureEnabled( "Payroll" ) && ( !FlavorManager.FeatureEnabled( "Raise History" ) );

            m_labelLastRaise.Visible = showFields;

            m_datePickerLastRaise.Visible = showFields;

            if ( !showFields && !RearrangeScreenForPAW() )
            {
                this.SuspendLayout();

                // Align the status dropdown, termination date, and i9 fields up
                this.m_labelI9ReverifyDate.Top -= this.m_datePickerI9ReverifyDate.Top - this.m_comboI9VerifyStatus.Top;
                this.m_datePickerI9ReverifyDate.Top = this.m_comboI9VerifyStatus.Top;
                this.m_labelI9VerifyStatus.Top -= this.m_comboI9VerifyStatus.Top - this.m_datePickerRehired.Top;
                this.m_comboI9VerifyStatus.Top = this.m_datePickerRehired.Top;
                this.m_labelRehired.Top -= this.m_datePickerRehired.Top - this.m_datePickerTerminated.Top;
                this.m_datePickerRehired.Top = this.m_datePickerTerminated.Top;
                this.m_labelTerminated.Top -= this.m_datePickerTerminated.Top - this.m_datePickerLastRaise.Top;
                this.m_datePickerTerminated.Top = this.m_datePickerLastRaise.Top;

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Show the Photo on the Employee if one exists.
        /// </summary>
        public void ShowPhoto()
        {
            if ( Controller.CurrentEmployee.IsSaved )
            {
                if ( m_panelPhoto.IsImageCached( Controller.CurrentEmployee.PhotoGuid ) )
                {
                    m_panelPhoto.ShowCachedImage( Controller.CurrentEmployee.PhotoGuid );

                    m_labelDelete.Show();
                }
                else
                {
                    string photoPath = Controller.GetPhotoAttachmentPath();

                    if ( photoPath != string.Empty && System.IO.File.Exists( photoPath ) )
                    {
                        m_panelPhoto.CacheAndShowImage( Controller.CurrentEmployee.PhotoGuid, photoPath );

                        m_labelDelete.Show();
                    }
                    else
                    {
                        m_panelPhoto.ClearImage( true );

                        m_labelDelete.Hide();
                    }
                }
            }
            else
            {
                m_panelPhoto.ClearImage( false );

                m_labelDelete.Hide();
            }
        }

        /// <summary>
        /// Hide control for whatever flavor we are running.
        /// </summary>
        protected void HideControlsForFlavors()
        {
            if ( RearrangeScreenForPAW() )
            {
                //Suspend layout to prevent reflow
                this.SuspendLayout();

                // Hide Group Element
                m_groupWorkDetails.Visible = false;
                m_labelEthnicOrigin.Visible = false;
                m_comboEthnicOrigin.Visible = false;

                // Move controls out of the groups
                this.m_groupPersonalInformation.Controls.Remove( this.m_labelWorkEmail );
                this.m_groupPersonalInformation.Controls.Remove( this.m_workEmailControl );
                this.m_groupPersonalInformation.Controls.Remove( this.m_labelHomeEmail );
                this.m_groupPersonalInformation.Controls.Remove( this.m_homeEmailControl );
                this.m_groupPersonalInformation.Controls.Remove( this.m_labelWorkPhone );
                this.m_groupPersonalInformation.Controls.Remove( this.m_textBoxWorkPhone );
                this.m_groupPersonalInformation.Controls.Remove( this.m_labelType );
                this.m_groupPersonalInformation.Controls.Remove( this.m_comboType );
                this.m_groupWorkDetails.Controls.Remove( this.m_labelHired );
                this.m_groupWorkDetails.Controls.Remove( this.m_datePickerHired );
                this.m_groupPersonalInformation.Controls.Remove( this.m_labelLastRaise );
                this.m_groupPersonalInformation.Controls.Remove( this.m_datePickerLastRaise );
                this.m_groupWorkDetails.Controls.Remove( this.m_labelTerminated );
                this.m_groupWorkDetails.Controls.Remove( this.m_datePickerTerminated );
                this.m_groupWorkDetails.Controls.Remove( this.m_labelRehired );
                this.m_groupWorkDetails.Controls.Remove( this.m_datePickerRehired );
                this.m_groupWorkDetails.Controls.Remove( this.m_chkSyncPriteBex );
                this.m_groupWorkDetails.Controls.Remove( this.m_linkLabelPriteBexMarketing );
                this.m_groupWorkDetails.Controls.Remove( this.m_labelOnlineAccess );

                // Add them back in to the keep the tab order show up Account #, Name, Status...
                this.Controls.Add( this.m_labelWorkEmail );
                this.Controls.Add( this.m_workEmailControl );
                this.Controls.Add( this.m_labelHomeEmail );
                this.Controls.Add( this.m_homeEmailControl );
                this.Controls.Add( this.m_labelWorkPhone );
                this.Controls.Add( this.m_textBoxWorkPhone );
                this.Controls.Add( this.m_labelType );
                this.Controls.Add( this.m_comboType );
                this.Controls.Add( this.m_labelHired );
                this.Controls.Add( this.m_datePickerHired );
                this.Controls.Add( this.m_labelLastRaise );
                this.Controls.Add( this.m_datePickerLastRaise );
                this.Controls.Add( this.m_labelTerminated );
                this.Controls.Add( this.m_datePickerTerminated );
                this.Controls.Add( this.m_labelRehired );
                this.Controls.Add( this.m_datePickerRehired );
                this.Controls.Add( this.m_chkSyncPriteBex );
                this.Controls.Add( this.m_linkLabelPriteBexMarketing );
                this.Controls.Add( this.m_labelOnlineAccess );

                //Always Set to visible incase I showed/hid the controls first...which would set other back to invisible
                m_labelWorkEmail.Visible = true;
                m_workEmailControl.Visible = true;
                m_labelHomeEmail.Visible = true;
                m_homeEmailControl.Visible = true;
                m_labelWorkPhone.Visible = true;
                m_textBoxWorkPhone.Visible = true;
                m_labelType.Visible = true;
                m_comboType.Visible = true;
                m_labelHired.Visible = true;
                m_datePickerHired.Visible = true;
                m_labelLastRaise.Visible = true;
                m_datePickerLastRaise.Visible = true;
                m_labelTerminated.Visible = true;
                m_datePickerTerminated.Visible = true;
                m_labelRehired.Visible = true;
                m_datePickerRehired.Visible = true;
                m_chkSyncPriteBex.Visible = false;
                m_linkLabelPriteBexMarketing.Visible = true;
                m_labelOnlineAccess.Visible = true;

                int labelVSpacing = 4;
                int vSpacing = 8;
                int hSpacing = 40;

                m_textBoxWorkPhone.TabIndex = ( m_homeEmailControl.TabIndex + 1 );
                m_labelWorkEmail.Width += 30;

                // Work Email Text
                m_labelWorkEmail.Location = new Point( m_labelMobilePhone.Right - m_labelWorkEmail.Width + m_groupPersonalInformation.Margin.Left + m_groupPersonalInformation.Padding.Left + 3, m_labelMobilePhone.Bottom + hSpacing );

                // Work Email Control
                m_workEmailControl.Location = new Point( m_textBoxMobilePhone.Left + m_textBoxMobilePhone.Padding.Left + m_groupPersonalInformation.Margin.Left + m_groupPersonalInformation.Padding.Left + 3, m_labelWorkEmail.Top );

                // Home Email Text
                m_labelHomeEmail.Location = new Point( m_labelWorkEmail.Right - m_labelHomeEmail.Width, m_labelWorkEmail.Bottom + vSpacing );

                // Home Email Control
                m_homeEmailControl.Location = new Point( m_workEmailControl.Left, m_labelHomeEmail.Top );

                // Work Phone Text
                m_labelWorkPhone.Location = new Point( m_labelMobilePhone.Left + m_groupPersonalInformation.Margin.Left + m_groupPersonalInformation.Padding.Left + 3, m_labelHomeEmail.Bottom + vSpacing );

                // Work Phone Text Box
                m_textBoxWorkPhone.Location = new Point( m_homeEmailControl.Left, m_labelWorkPhone.Top );

                // Work Type Text
                m_labelType.Location = new Point( m_labelWorkPhone.Right - m_labelType.Width, m_labelWorkPhone.Bottom + vSpacing );

                // Work Type Combo
                m_comboType.Location = new Point( m_textBoxWorkPhone.Left, m_labelType.Top );

                // Hired Text
                m_labelHired.Location = new Point( m_labelType.Left, m_labelType.Bottom + labelVSpacing + 1 );

                // Hired Date Picker
                m_datePickerHired.Location = new Point( m_comboType.Left, m_labelHired.Top );

                // Last Raise Text
                m_labelLastRaise.Location = new Point( m_labelHired.Left, m_labelHired.Bottom + labelVSpacing );

                // Last Raise Date Picker
                m_datePickerLastRaise.Location = new Point( m_datePickerHired.Left, m_labelLastRaise.Top );

                // Termination Date Text
                m_labelTerminated.Location = new Point( m_labelLastRaise.Left, m_labelLastRaise.Bottom + labelVSpacing );

                // Termination Date Picker
                m_datePickerTerminated.Location = new Point( m_datePickerLastRaise.Left, m_labelTerminated.Top );

                // Rehired Date Text
                m_labelRehired.Location = new Point( m_labelTerminated.Left, m_labelTerminated.Bottom + labelVSpacing );

                // Rehired Date Picker
                m_datePickerRehired.Location = new Point( m_datePickerTerminated.Left, m_labelRehired.Top );

                m_labelOnlineAccess.Location = new Point( m_buttonBegginingBalances.Left, m_buttonBegginingBalances.Bottom + hSpacing );

                // Checkbox, PriteBex marketing link and label will overlay on top of each other for PAW.
                m_chkSyncPriteBex.Location = new Point( m_labelOnlineAccess.Left, m_labelOnlineAccess.Bottom + labelVSpacing );
                m_linkLabelPriteBexMarketing.Location = new Point( m_labelOnlineAccess.Left, m_labelOnlineAccess.Bottom + labelVSpacing );

                // Move almost-hidden text up since they are next to each other
                m_labelSocialSecurity.Top = m_labelEthnicOrigin.Top;
                m_textBoxSocialSecurityNumber.Top = m_comboEthnicOrigin.Top;

                //Un-suspend layout because my changes are complete
                this.ResumeLayout();
            }
        }

        private static bool RearrangeScreenForPAW()
        {
            FlavorManager.WelvivioProductTypeCode flavor = FlavorManager.GetFlavorType();
            return flavor == FlavorManager.WelvivioProductTypeCode.PeachForPayrollDirectDeposit ||
            flavor == FlavorManager.WelvivioProductTypeCode.PeachForWindows;
        }

        /// <summary>
        /// Bind this tab's controls to the CurrentEmployeeEntry object.
        /// </summary>
        public void BindControls()
        {
            if ( this.Controller == null )
                return;

            // Convert the business logic object's property path to a BaseRecordStateDataSource property path.
            Controller.AddControlMapping( m_addressControl.Address1, "Text", "Address1" );
            Controller.AddControlMapping( m_addressControl.Address2, "Text", "Address2" );
            Controller.AddControlMapping( m_addressControl.City, "Text", "City" );
            Controller.AddControlMapping( m_addressControl.State, "Text", "State" );
            Controller.AddControlMapping( m_addressControl.Zip, "Text", "ZIP" );
            Controller.AddControlMapping( m_addressControl.Country, "Text", "Country" );

            // Account number, name, and status
            Controller.AddControlMapping( m_textBoxSocialSecurityNumber, "Text", "SSNText" );
            Controller.AddControlMapping( m_comboType, "Text", "Type" );

            Controller.AddControlMapping( m_datePickerLastRaise, "NullableValue", "LastRaiseDate" );
            Controller.AddControlMapping( m_homeEmailControl, "EmailAddress", "EmailHome" );
            Controller.AddControlMapping( m_workEmailControl, "EmailAddress", "Email" );
            Controller.AddControlMapping( m_textBoxHomePhone, "Text", "PhoneNumber" );
            Controller.AddControlMapping( m_textBoxWorkPhone, "Text", "PhoneWork" );
            Controller.AddControlMapping( m_textBoxMobilePhone, "Text", "PhoneMobile" );
            Controller.AddControlMapping( m_datePickerBirthDate, "NullableValue", "BirthDate" );

            m_comboMaritalStatus.Items.AddRange( ( object[] )Controller.GetMaritalStatusDataSource() );
            Controller.AddControlMapping( m_comboMaritalStatus, "SelectedIndex", "MaritalStatusSelection" );

            m_comboGender.Items.AddRange( ( object[] )Controller.GetGenderDataSource() );
            Controller.AddControlMapping( m_comboGender, "SelectedIndex", "GenderSelection" );

            m_comboEthnicOrigin.Items.AddRange( ( object[] )Controller.GetEthnicOriginDataSource() );
            Controller.AddControlMapping( m_comboEthnicOrigin, "SelectedIndex", "EthnicOriginSelection" );

            // Employee Details
            Controller.AddControlMapping( m_textBoxJobTitle, "Text", "JobTitle" );
            Controller.AddControlMapping( m_textBoxJobCode, "Text", "JobCode" );
            Controller.AddControlMapping( m_datePickerHired, "NullableValue", "HireDate" );
            Controller.AddControlMapping( m_datePickerTerminated, "NullableValue", "TerminationDate" );
            Controller.AddControlMapping( m_datePickerRehired, "NullableValue", "RehireDate" );

            m_comboI9VerifyStatus.Items.AddRange( ( object[] )Controller.GetI9VerificationStatusDataSource() );
            Controller.AddControlMapping( m_comboI9VerifyStatus, "SelectedIndex", "I9VerificationStatusSelection" );

            Controller.AddControlMapping( m_datePickerI9ReverifyDate, "NullableValue", "I9ReverificationDate" );

            m_comboEmploymentStatus.DataSource = Controller.GetEmploymentStatusDataSource();
            ControlBinding b2 = Controller.AddControlMapping( m_comboEmploymentStatus, "SelectedValue", "EmploymentStatusSelection" );
            b2.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler( this.ConvertForStatusBoundObject );

            Controller.AddControlMapping( m_comboDepartment, "Text", "Department" );
            Controller.AddControlMapping( m_comboDivision, "Text", "Division" );
            Controller.AddControlMapping( m_comboLocation, "Text", "Location" );
            Controller.AddControlMapping( m_chkSyncPriteBex, "Checked", "SyncPriteBex" );

            // Supervisor needs to be handled separately because ultimately it is a NULLABLE Guid, but now the Autofill control doesn't support this
            // Atill need to put data into the controller though.
            m_comboSupervisor.DisplayMember = "Name";
            m_comboSupervisor.ValueMember = "EmployeeGuid";
            m_comboSupervisor.DataSource = Controller.GetSupervisorNameDataSource();
            m_comboSupervisor.SelectedIndex = -1;

            ControlBinding b = Controller.CreateNewBinding( m_comboSupervisor, "SelectedIndex", "SupervisorGuid" );

            // Register for CONTROL transformation event when the property is being retrieved from the dataSource
            b.ConvertForControlDelegate = new ConvertForControlHandler( this.ConvertForSupervisorControl );

            // Register for BOUND OBJECT transformation event when the property is being stored back to the dataSource
            b.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler( this.ConvertForSupervisorBoundObject );

            // Actually bind this control with the value and transformation info
            Controller.AssignBinding( b );
        }

        /// <summary>
        /// A transform to change the boundObject string to Trim.  The autofill adds one extra character,
        /// this is needed to keep the 2006 custom field data the same and to not error out trying to save.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="desiredType"></param>
        /// <returns></returns>
        public object ConvertForCustomFieldBoundObject( object value, Type desiredType )
        {
            // save control value (ui) to boundObject (datasource)
            if ( value != null )
                return ( ( string )value ).Trim();

            return value;
        }

        /// <summary>
        /// A transform for the supervisor control.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="desiredType"></param>
        /// <returns></returns>
        public object ConvertForSupervisorControl( object value, Type desiredType )
        {
            int index = -1;

            Guid supervisor = ( Guid )value;

            if ( supervisor != Guid.Empty )
            {
                m_comboSupervisor.SelectedValue = supervisor;
                index = m_comboSupervisor.SelectedIndex;
            }
            else
            {
                m_comboSupervisor.SelectedIndex = -1;
            }

            return index;
        }

        /// <summary>
        /// A transform for the supervisor control.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="desiredType"></param>
        /// <returns></returns>
        public object ConvertForSupervisorBoundObject( object value, Type desiredType )
        {
            Guid supervisorGuid = Guid.Empty;
            object controlValue = m_comboSupervisor.SelectedValue;

            if ( controlValue != null )
            {
                supervisorGuid = ( Guid )controlValue;
            }

            return supervisorGuid;
        }

        /// <summary>
        /// A transform for the status combo box.
        /// Because the data is listed as INT2, this function is required.
        /// </summary>
        public object ConvertForStatusBoundObject( object value, Type desiredType )
        {
            int index = -1;

            object controlValue = m_comboEmploymentStatus.SelectedValue;

            if ( controlValue != null )
            {
                index = ( int )controlValue;
            }

            return index;
        }
        #region Accessors/Mutators

        /// <summary>
        /// The controller associated with this control.
        /// This controller has valid active record and job pay objects.
        /// </summary>
        protected EmployeeMaintenanceController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>
        /// Sets the property with the ToolTipController for the Employees Maintenance.
        /// </summary>
        public ZenvatoToolTipController ToolTipController
        {
            set
            {
                this.m_sageToolTipController = value;
            }
        }

        /// <summary>
        /// Gets the email label in order to add the number of attachments to the text.
        /// </summary>
        public ZenvatoLabel EmailLabel
        {
            get
            {
                return this.m_labelHomeEmail;
            }
        }

        /// <summary>
        /// Gets the home phone field.
        /// </summary>
        public ZenvatoTextBox HomePhone
        {
            get
            {
                return this.m_textBoxHomePhone;
            }
        }

        /// <summary>
        /// Gets the home phone field label.
        /// </summary>
        public ZenvatoLabel HomePhoneLabel
        {
            get
            {
                return this.m_labelHomePhone;
            }
        }

        /// <summary>
        /// Gets the type field/combo box.
        /// </summary>
        public ZenvatoAutoFillComboBox ComboType
        {
            get
            {
                return this.m_comboType;
            }
        }

        /// <summary>
        /// Gets the entry type social security field label.
        /// </summary>
        public ZenvatoLabel TypeLabel
        {
            get
            {
                return this.m_labelType;
            }
        }

        /// <summary>
        /// Gets the entry type social security field.
        /// </summary>
        public ZenvatoTextBox SocialSecurityNumber
        {
            get
            {
                return this.m_textBoxSocialSecurityNumber;
            }
        }

        /// <summary>
        /// Gets the entry type social security field label.
        /// </summary>
        public ZenvatoLabel SocialSecurityLabel
        {
            get
            {
                return this.m_labelSocialSecurity;
            }
        }

        /// <summary>
        /// Gets the last raise label.
        /// </summary>
        public ZenvatoLabel LastRaiseLabel
        {
            get
            {
                return this.m_labelLastRaise;
            }
        }

        /// <summary>
        /// Gets the last raise date field.
        /// </summary>
        public ZenvatoDateTimePicker LastRaiseDatePicker
        {
            get
            {
                return this.m_datePickerLastRaise;
            }
        }

        /// <summary>
        /// Gets the address control.
        /// </summary>
        public ZenvatoAddressControl Address
        {
            get
            {
                return this.m_addressControl;
            }
        }

        /// <summary>
        /// Gets the Email control
        /// </summary>
        public ZenvatoEmailControl Email
        {
            get
            {
                return this.m_workEmailControl;
            }
        }

        /// <summary>
        /// Gets the beginning balances button.
        /// </summary>
        public ZenvatoButton BeginningBalances
        {
            get
            {
                return this.m_buttonBegginingBalances;
            }
        }

        /// <summary>
        /// Gets the Re-hire date picker control.
        /// </summary>
        public ZenvatoDateTimePicker ReHiredDate
        {
            get
            {
                return this.m_datePickerRehired;
            }
        }

        /// <summary>
        /// Gets the PriteBex sync checkbox.
        /// </summary>
        public ZenvatoCheckBox SyncPriteBex
        {
            get
            {
                return this.m_chkSyncPriteBex;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            Sage.Zenvato.BusinessLogic.Employee.EmployeeSaved -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler( Employee_EmployeeSaved );
            Sage.Zenvato.BusinessLogic.Employee.EmployeeDeleted -= new Sage.DALRONO.RALNONO.Framework.BusinessLogic.DeletedEventHandler( Employee_EmployeeDeleted );
            if ( this.Controller != null )
            {
                Controller.OnControllerUpdate -= new ControllerUpdate( Controller_OnControllerUpdate );
            }

            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo10 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo11 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo12 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo13 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo14 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo15 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo16 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo17 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo18 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo19 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo20 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo21 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo22 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo23 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo24 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo25 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo26 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo27 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo28 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo29 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo30 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo31 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo32 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_addressControl = new Sage.Zenvato.UI.Controls.ZenvatoAddressControl();
            this.m_labelLastRaise = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_datePickerLastRaise = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_homeEmailControl = new Sage.Zenvato.UI.Controls.ZenvatoEmailControl();
            this.m_buttonBegginingBalances = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_comboType = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_labelType = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_textBoxSocialSecurityNumber = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelSocialSecurity = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelHomeEmail = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_sageToolTipController = new Sage.Zenvato.UI.Controls.ZenvatoToolTipController();
            this.m_textBoxHomePhone = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelHomePhone = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_workEmailControl = new Sage.Zenvato.UI.Controls.ZenvatoEmailControl();
            this.m_labelWorkEmail = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_textBoxWorkPhone = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelWorkPhone = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_textBoxMobilePhone = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelMobilePhone = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_panelPhoto = new Sage.Zenvato.UI.Controls.ZenvatoPhotoPanel();
            this.m_labelDelete = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_groupWorkDetails = new System.Windows.Forms.GroupBox();
            this.m_linkLabelPriteBexMarketing = new System.Windows.Forms.LinkLabel();
            this.m_chkSyncPriteBex = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_labelOnlineAccess = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_comboMaritalStatus = new System.Windows.Forms.ComboBox();
            this.m_labelMaritalStatus = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_linkLabelCustomizeStatuses = new System.Windows.Forms.LinkLabel();
            this.m_comboEmploymentStatus = new System.Windows.Forms.ComboBox();
            this.m_datePickerI9ReverifyDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_comboI9VerifyStatus = new System.Windows.Forms.ComboBox();
            this.m_datePickerRehired = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_datePickerTerminated = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_datePickerHired = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_labelI9ReverifyDate = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelI9VerifyStatus = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelRehired = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelTerminated = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelHired = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelEmploymentStatus = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_comboDepartment = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_comboLocation = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_comboDivision = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
            this.m_buttonEmail = new System.Windows.Forms.Button();
            this.m_comboSupervisor = new System.Windows.Forms.ComboBox();
            this.m_textBoxJobCode = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_textBoxJobTitle = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_labelSupervisor = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelDepartment = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelLocation = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelDivision = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelJobCode = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelJobTitle = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_groupPersonalInformation = new System.Windows.Forms.GroupBox();
            this.m_comboEthnicOrigin = new System.Windows.Forms.ComboBox();
            this.m_comboGender = new System.Windows.Forms.ComboBox();
            this.m_datePickerBirthDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_labelEthnicOrigin = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelBirthDate = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelGender = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_groupWorkDetails.SuspendLayout();
            this.m_groupPersonalInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_addressControl
            // 
            this.m_addressControl.Address1LabelText = "Address:";
            this.m_addressControl.CityStateZipLabelText = "City, ST, &Zip:";
            this.m_addressControl.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_addressControl, null );
            this.m_addressControl.Location = new System.Drawing.Point( 6, 17 );
            this.m_addressControl.MaximumSize = new System.Drawing.Size( 350, 96 );
            this.m_addressControl.MinimumSize = new System.Drawing.Size( 223, 96 );
            this.m_addressControl.Name = "m_addressControl";
            this.m_addressControl.Size = new System.Drawing.Size( 335, 96 );
            this.m_addressControl.TabIndex = 0;
            // 
            // m_labelLastRaise
            // 
            this.m_labelLastRaise.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo5.Value = "Last Raise:";
            this.m_labelLastRaise.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.m_labelLastRaise.Location = new System.Drawing.Point( 340, 110 );
            this.m_labelLastRaise.Name = "m_labelLastRaise";
            this.m_labelLastRaise.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelLastRaise.StatusString = null;
            this.m_labelLastRaise.TabIndex = 128;
            this.m_labelLastRaise.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelLastRaise, null );
            // 
            // m_datePickerLastRaise
            // 
            this.m_datePickerLastRaise.BoldedDates = new System.DateTime[0];
            this.m_datePickerLastRaise.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerLastRaise.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerLastRaise.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerLastRaise.DropShadowEnabled = false;
            this.m_datePickerLastRaise.Location = new System.Drawing.Point( 445, 109 );
            this.m_datePickerLastRaise.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerLastRaise.Name = "m_datePickerLastRaise";
            this.m_datePickerLastRaise.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerLastRaise, null );
            this.m_datePickerLastRaise.OverridesAutomationID = null;
            this.m_datePickerLastRaise.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerLastRaise.TabIndex = 129;
            this.m_datePickerLastRaise.TabStop = false;
            // 
            // m_homeEmailControl
            // 
            this.m_homeEmailControl.Attachments = null;
            this.m_homeEmailControl.EmailAddress = "";
            this.m_homeEmailControl.IsSendAttachmentsIntegrated = true;
            this.m_sageToolTipController.SetToolTipKey( this.m_homeEmailControl, null );
            this.m_homeEmailControl.Location = new System.Drawing.Point( 106, 202 );
            this.m_homeEmailControl.Margin = new System.Windows.Forms.Padding( 4, 5, 4, 5 );
            this.m_homeEmailControl.MinimumSize = new System.Drawing.Size( 0, 21 );
            this.m_homeEmailControl.Name = "m_homeEmailControl";
            this.m_homeEmailControl.Size = new System.Drawing.Size( 198, 23 );
            this.m_homeEmailControl.TabIndex = 111;
            // 
            // m_buttonBegginingBalances
            // 
            this.m_sageToolTipController.SetToolTipKey( this.m_buttonBegginingBalances, null );
            this.m_buttonBegginingBalances.Location = new System.Drawing.Point( 663, 145 );
            this.m_buttonBegginingBalances.Name = "m_buttonBegginingBalances";
            this.m_buttonBegginingBalances.Size = new System.Drawing.Size( 163, 23 );
            this.m_buttonBegginingBalances.TabIndex = 75;
            this.m_buttonBegginingBalances.Text = "Employee &Beginning Balances";
            this.m_buttonBegginingBalances.UseVisualStyleBackColor = true;
            // 
            // m_comboType
            // 
            this.m_comboType.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.None;
            this.m_comboType.ControlValidationMode = 0;
            this.m_comboType.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_comboType.DropBoxSize = new System.Drawing.Size( 163, 172 );
            this.m_comboType.EditEnabled = false;
            this.m_comboType.IsHostModal = false;
            this.m_comboType.ListSelectionRequired = false;
            this.m_comboType.Location = new System.Drawing.Point( 445, 40 );
            this.m_comboType.MaxLength = 8;
            this.m_comboType.Name = "m_comboType";
            this.m_comboType.OverridesAutomationID = "m_comboType";
            this.m_comboType.OverridesAutomationName = null;
            this.m_comboType.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboType, null );
            this.m_comboType.Size = new System.Drawing.Size( 110, 20 );
            this.m_comboType.SortEnabled = false;
            this.m_comboType.TabIndex = 122;
            this.m_comboType.ValidateOnKeyPress = true;
            // 
            // m_labelType
            // 
            this.m_labelType.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo6.Value = "&Type:";
            this.m_labelType.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_labelType.Location = new System.Drawing.Point( 339, 43 );
            this.m_labelType.Name = "m_labelType";
            this.m_labelType.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelType.StatusString = null;
            this.m_labelType.TabIndex = 121;
            this.m_labelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelType, null );
            // 
            // m_textBoxSocialSecurityNumber
            // 
            this.m_textBoxSocialSecurityNumber.IsHostModal = false;
            this.m_textBoxSocialSecurityNumber.Location = new System.Drawing.Point( 445, 87 );
            this.m_textBoxSocialSecurityNumber.MaxLength = 11;
            this.m_textBoxSocialSecurityNumber.Name = "m_textBoxSocialSecurityNumber";
            this.m_textBoxSocialSecurityNumber.OverridesAutomationID = "m_textBoxSocialSecurityNumber";
            this.m_textBoxSocialSecurityNumber.OverridesAutomationName = null;
            this.m_textBoxSocialSecurityNumber.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxSocialSecurityNumber, null );
            this.m_textBoxSocialSecurityNumber.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxSocialSecurityNumber.TabIndex = 12;
            // 
            // m_labelSocialSecurity
            // 
            this.m_labelSocialSecurity.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo7.Value = "Social Se&curity No.:";
            this.m_labelSocialSecurity.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
            this.m_labelSocialSecurity.Location = new System.Drawing.Point( 338, 89 );
            this.m_labelSocialSecurity.Name = "m_labelSocialSecurity";
            this.m_labelSocialSecurity.Size = new System.Drawing.Size( 100, 16 );
            this.m_labelSocialSecurity.StatusString = null;
            this.m_labelSocialSecurity.TabIndex = 11;
            this.m_labelSocialSecurity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelSocialSecurity, null );
            // 
            // m_labelHomeEmail
            // 
            this.m_labelHomeEmail.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo8.Color = null;
            hotSpotInfo8.HelpId = null;
            hotSpotInfo8.HoverColor = null;
            hotSpotInfo8.ID = null;
            hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo8.Value = "Secondary Email:";
            this.m_labelHomeEmail.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8};
            this.m_labelHomeEmail.Location = new System.Drawing.Point( 7, 204 );
            this.m_labelHomeEmail.Name = "m_labelHomeEmail";
            this.m_labelHomeEmail.Size = new System.Drawing.Size( 93, 15 );
            this.m_labelHomeEmail.StatusString = null;
            this.m_labelHomeEmail.TabIndex = 110;
            this.m_labelHomeEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelHomeEmail, null );
            // 
            // m_sageToolTipController
            // 
            this.m_sageToolTipController.AutomaticDelay = 5000;
            this.m_sageToolTipController.AutoPopDelay = 5000;
            this.m_sageToolTipController.ContentProvider = null;
            this.m_sageToolTipController.InitialDelay = 500;
            this.m_sageToolTipController.Parent = null;
            this.m_sageToolTipController.ReshowDelay = 100;
            // 
            // m_textBoxHomePhone
            // 
            this.m_textBoxHomePhone.IsHostModal = false;
            this.m_textBoxHomePhone.Location = new System.Drawing.Point( 106, 113 );
            this.m_textBoxHomePhone.MaxLength = 19;
            this.m_textBoxHomePhone.Name = "m_textBoxHomePhone";
            this.m_textBoxHomePhone.OverridesAutomationID = "m_textBoxHomePhone";
            this.m_textBoxHomePhone.OverridesAutomationName = null;
            this.m_textBoxHomePhone.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxHomePhone, null );
            this.m_textBoxHomePhone.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxHomePhone.TabIndex = 2;
            // 
            // m_labelHomePhone
            // 
            this.m_labelHomePhone.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo9.Color = null;
            hotSpotInfo9.HelpId = null;
            hotSpotInfo9.HoverColor = null;
            hotSpotInfo9.ID = null;
            hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo9.Value = "Home &phone:";
            this.m_labelHomePhone.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo9};
            this.m_labelHomePhone.Location = new System.Drawing.Point( 30, 115 );
            this.m_labelHomePhone.Name = "m_labelHomePhone";
            this.m_labelHomePhone.Size = new System.Drawing.Size( 70, 13 );
            this.m_labelHomePhone.StatusString = null;
            this.m_labelHomePhone.TabIndex = 1;
            this.m_labelHomePhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelHomePhone, null );
            // 
            // m_workEmailControl
            // 
            this.m_workEmailControl.Attachments = null;
            this.m_workEmailControl.EmailAddress = "";
            this.m_workEmailControl.IsSendAttachmentsIntegrated = true;
            this.m_sageToolTipController.SetToolTipKey( this.m_workEmailControl, null );
            this.m_workEmailControl.Location = new System.Drawing.Point( 106, 179 );
            this.m_workEmailControl.Margin = new System.Windows.Forms.Padding( 4, 5, 4, 5 );
            this.m_workEmailControl.MinimumSize = new System.Drawing.Size( 0, 21 );
            this.m_workEmailControl.Name = "m_workEmailControl";
            this.m_workEmailControl.Size = new System.Drawing.Size( 198, 23 );
            this.m_workEmailControl.TabIndex = 109;
            // 
            // m_labelWorkEmail
            // 
            this.m_labelWorkEmail.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo10.Color = null;
            hotSpotInfo10.HelpId = "000049";
            hotSpotInfo10.HoverColor = null;
            hotSpotInfo10.ID = null;
            hotSpotInfo10.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HelpLink;
            hotSpotInfo10.Value = "Primary Email";
            hotSpotInfo11.Color = null;
            hotSpotInfo11.HelpId = null;
            hotSpotInfo11.HoverColor = null;
            hotSpotInfo11.ID = null;
            hotSpotInfo11.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo11.Value = ":";
            this.m_labelWorkEmail.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo10,
        hotSpotInfo11};
            this.m_labelWorkEmail.Location = new System.Drawing.Point( 29, 181 );
            this.m_labelWorkEmail.Name = "m_labelWorkEmail";
            this.m_labelWorkEmail.Size = new System.Drawing.Size( 70, 15 );
            this.m_labelWorkEmail.StatusString = null;
            this.m_labelWorkEmail.TabIndex = 108;
            this.m_labelWorkEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelWorkEmail, null );
            // 
            // m_textBoxWorkPhone
            // 
            this.m_textBoxWorkPhone.IsHostModal = false;
            this.m_textBoxWorkPhone.Location = new System.Drawing.Point( 106, 156 );
            this.m_textBoxWorkPhone.MaxLength = 19;
            this.m_textBoxWorkPhone.Name = "m_textBoxWorkPhone";
            this.m_textBoxWorkPhone.OverridesAutomationID = "m_textBoxWorkPhone";
            this.m_textBoxWorkPhone.OverridesAutomationName = null;
            this.m_textBoxWorkPhone.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxWorkPhone, null );
            this.m_textBoxWorkPhone.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxWorkPhone.TabIndex = 107;
            // 
            // m_labelWorkPhone
            // 
            this.m_labelWorkPhone.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo12.Color = null;
            hotSpotInfo12.HelpId = null;
            hotSpotInfo12.HoverColor = null;
            hotSpotInfo12.ID = null;
            hotSpotInfo12.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo12.Value = "W&ork phone:";
            this.m_labelWorkPhone.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo12};
            this.m_labelWorkPhone.Location = new System.Drawing.Point( 29, 158 );
            this.m_labelWorkPhone.Name = "m_labelWorkPhone";
            this.m_labelWorkPhone.Size = new System.Drawing.Size( 70, 15 );
            this.m_labelWorkPhone.StatusString = null;
            this.m_labelWorkPhone.TabIndex = 106;
            this.m_labelWorkPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelWorkPhone, null );
            // 
            // m_textBoxMobilePhone
            // 
            this.m_textBoxMobilePhone.IsHostModal = false;
            this.m_textBoxMobilePhone.Location = new System.Drawing.Point( 106, 137 );
            this.m_textBoxMobilePhone.MaxLength = 19;
            this.m_textBoxMobilePhone.Name = "m_textBoxMobilePhone";
            this.m_textBoxMobilePhone.OverridesAutomationID = "m_textBoxMobilePhone";
            this.m_textBoxMobilePhone.OverridesAutomationName = null;
            this.m_textBoxMobilePhone.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxMobilePhone, null );
            this.m_textBoxMobilePhone.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxMobilePhone.TabIndex = 4;
            // 
            // m_labelMobilePhone
            // 
            this.m_labelMobilePhone.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo13.Color = null;
            hotSpotInfo13.HelpId = null;
            hotSpotInfo13.HoverColor = null;
            hotSpotInfo13.ID = null;
            hotSpotInfo13.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo13.Value = "&Mobile phone:";
            this.m_labelMobilePhone.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo13};
            this.m_labelMobilePhone.Location = new System.Drawing.Point( 30, 139 );
            this.m_labelMobilePhone.Name = "m_labelMobilePhone";
            this.m_labelMobilePhone.Size = new System.Drawing.Size( 70, 13 );
            this.m_labelMobilePhone.StatusString = null;
            this.m_labelMobilePhone.TabIndex = 3;
            this.m_labelMobilePhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelMobilePhone, null );
            // 
            // m_panelPhoto
            // 
            this.m_panelPhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_sageToolTipController.SetToolTipKey( this.m_panelPhoto, null );
            this.m_panelPhoto.Location = new System.Drawing.Point( 692, 25 );
            this.m_panelPhoto.Name = "m_panelPhoto";
            this.m_panelPhoto.Size = new System.Drawing.Size( 108, 102 );
            this.m_panelPhoto.TabIndex = 71;
            // 
            // m_labelDelete
            // 
            this.m_labelDelete.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo14.Color = null;
            hotSpotInfo14.HelpId = null;
            hotSpotInfo14.HoverColor = null;
            hotSpotInfo14.ID = null;
            hotSpotInfo14.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HotSpot;
            hotSpotInfo14.Value = "Remove Photo";
            this.m_labelDelete.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo14};
            this.m_labelDelete.Location = new System.Drawing.Point( 692, 128 );
            this.m_labelDelete.Name = "m_labelDelete";
            this.m_labelDelete.Size = new System.Drawing.Size( 108, 13 );
            this.m_labelDelete.StatusString = null;
            this.m_labelDelete.TabIndex = 73;
            this.m_labelDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelDelete, null );
            this.m_labelDelete.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler( this.m_labelDelete_HotSpotClicked );
            // 
            // m_groupWorkDetails
            // 
            this.m_groupWorkDetails.Controls.Add( this.m_linkLabelPriteBexMarketing );
            this.m_groupWorkDetails.Controls.Add( this.m_chkSyncPriteBex );
            this.m_groupWorkDetails.Controls.Add( this.m_labelOnlineAccess );
            this.m_groupWorkDetails.Controls.Add( this.m_comboMaritalStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_labelMaritalStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_linkLabelCustomizeStatuses );
            this.m_groupWorkDetails.Controls.Add( this.m_comboEmploymentStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_labelLastRaise );
            this.m_groupWorkDetails.Controls.Add( this.m_datePickerI9ReverifyDate );
            this.m_groupWorkDetails.Controls.Add( this.m_datePickerLastRaise );
            this.m_groupWorkDetails.Controls.Add( this.m_workEmailControl );
            this.m_groupWorkDetails.Controls.Add( this.m_textBoxWorkPhone );
            this.m_groupWorkDetails.Controls.Add( this.m_labelWorkPhone );
            this.m_groupWorkDetails.Controls.Add( this.m_comboI9VerifyStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_datePickerRehired );
            this.m_groupWorkDetails.Controls.Add( this.m_datePickerTerminated );
            this.m_groupWorkDetails.Controls.Add( this.m_datePickerHired );
            this.m_groupWorkDetails.Controls.Add( this.m_homeEmailControl );
            this.m_groupWorkDetails.Controls.Add( this.m_labelI9ReverifyDate );
            this.m_groupWorkDetails.Controls.Add( this.m_labelI9VerifyStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_labelRehired );
            this.m_groupWorkDetails.Controls.Add( this.m_labelTerminated );
            this.m_groupWorkDetails.Controls.Add( this.m_labelHomeEmail );
            this.m_groupWorkDetails.Controls.Add( this.m_labelHired );
            this.m_groupWorkDetails.Controls.Add( this.m_labelEmploymentStatus );
            this.m_groupWorkDetails.Controls.Add( this.m_comboDepartment );
            this.m_groupWorkDetails.Controls.Add( this.m_comboType );
            this.m_groupWorkDetails.Controls.Add( this.m_labelType );
            this.m_groupWorkDetails.Controls.Add( this.m_comboLocation );
            this.m_groupWorkDetails.Controls.Add( this.m_comboDivision );
            this.m_groupWorkDetails.Controls.Add( this.m_buttonEmail );
            this.m_groupWorkDetails.Controls.Add( this.m_comboSupervisor );
            this.m_groupWorkDetails.Controls.Add( this.m_textBoxJobCode );
            this.m_groupWorkDetails.Controls.Add( this.m_textBoxJobTitle );
            this.m_groupWorkDetails.Controls.Add( this.m_labelSupervisor );
            this.m_groupWorkDetails.Controls.Add( this.m_labelDepartment );
            this.m_groupWorkDetails.Controls.Add( this.m_labelLocation );
            this.m_groupWorkDetails.Controls.Add( this.m_labelDivision );
            this.m_groupWorkDetails.Controls.Add( this.m_labelJobCode );
            this.m_groupWorkDetails.Controls.Add( this.m_labelJobTitle );
            this.m_groupWorkDetails.Controls.Add( this.m_labelWorkEmail );
            this.m_sageToolTipController.SetToolTipKey( this.m_groupWorkDetails, null );
            this.m_groupWorkDetails.Location = new System.Drawing.Point( 7, 181 );
            this.m_groupWorkDetails.Margin = new System.Windows.Forms.Padding( 2 );
            this.m_groupWorkDetails.Name = "m_groupWorkDetails";
            this.m_groupWorkDetails.Padding = new System.Windows.Forms.Padding( 2 );
            this.m_groupWorkDetails.Size = new System.Drawing.Size( 836, 231 );
            this.m_groupWorkDetails.TabIndex = 74;
            this.m_groupWorkDetails.TabStop = false;
            this.m_groupWorkDetails.Text = "Work Details";
            // 
            // m_linkLabelPriteBexMarketing
            // 
            this.m_linkLabelPriteBexMarketing.ActiveLinkColor = System.Drawing.Color.Orange;
            this.m_linkLabelPriteBexMarketing.AutoSize = true;
            this.m_sageToolTipController.SetToolTipKey( this.m_linkLabelPriteBexMarketing, null );
            this.m_linkLabelPriteBexMarketing.Location = new System.Drawing.Point( 644, 48 );
            this.m_linkLabelPriteBexMarketing.Name = "m_linkLabelPriteBexMarketing";
            this.m_linkLabelPriteBexMarketing.Size = new System.Drawing.Size( 315, 13 );
            this.m_linkLabelPriteBexMarketing.TabIndex = 140;
            this.m_linkLabelPriteBexMarketing.TabStop = true;
            this.m_linkLabelPriteBexMarketing.Text = "Learn more about online access for PriteBex (payslips and forms)";
            this.m_linkLabelPriteBexMarketing.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelPriteBexMarketing_LinkClicked );
            // 
            // m_chkSyncPriteBex
            // 
            hotSpotInfo15.Color = null;
            hotSpotInfo15.HelpId = "PriteBex_MaintainEmployees_Payslips";
            hotSpotInfo15.HoverColor = null;
            hotSpotInfo15.ID = "";
            hotSpotInfo15.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HelpLink;
            hotSpotInfo15.Value = "PriteBex (payslips and forms)";
            this.m_chkSyncPriteBex.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo15};
            this.m_chkSyncPriteBex.Location = new System.Drawing.Point( 647, 43 );
            this.m_chkSyncPriteBex.Name = "m_chkSyncPriteBex";
            this.m_sageToolTipController.SetToolTipKey( this.m_chkSyncPriteBex, null );
            this.m_chkSyncPriteBex.Size = new System.Drawing.Size( 172, 24 );
            this.m_chkSyncPriteBex.StatusString = null;
            this.m_chkSyncPriteBex.TabIndex = 139;
            // 
            // m_labelOnlineAccess
            // 
            this.m_labelOnlineAccess.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo16.Color = null;
            hotSpotInfo16.HelpId = null;
            hotSpotInfo16.HoverColor = null;
            hotSpotInfo16.ID = null;
            hotSpotInfo16.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo16.Value = "Online Access:";
            this.m_labelOnlineAccess.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo16};
            this.m_labelOnlineAccess.Location = new System.Drawing.Point( 644, 20 );
            this.m_labelOnlineAccess.Name = "m_labelOnlineAccess";
            this.m_labelOnlineAccess.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelOnlineAccess.StatusString = null;
            this.m_labelOnlineAccess.TabIndex = 138;
            this.m_labelOnlineAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelOnlineAccess, null );
            // 
            // m_comboMaritalStatus
            // 
            this.m_comboMaritalStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboMaritalStatus, null );
            this.m_comboMaritalStatus.Location = new System.Drawing.Point( 445, 17 );
            this.m_comboMaritalStatus.MaxLength = 8;
            this.m_comboMaritalStatus.Name = "m_comboMaritalStatus";
            this.m_comboMaritalStatus.Size = new System.Drawing.Size( 110, 21 );
            this.m_comboMaritalStatus.TabIndex = 120;
            // 
            // m_labelMaritalStatus
            // 
            this.m_labelMaritalStatus.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo17.Color = null;
            hotSpotInfo17.HelpId = null;
            hotSpotInfo17.HoverColor = null;
            hotSpotInfo17.ID = null;
            hotSpotInfo17.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo17.Value = "Marital status:";
            this.m_labelMaritalStatus.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo17};
            this.m_labelMaritalStatus.Location = new System.Drawing.Point( 339, 20 );
            this.m_labelMaritalStatus.Name = "m_labelMaritalStatus";
            this.m_labelMaritalStatus.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelMaritalStatus.StatusString = null;
            this.m_labelMaritalStatus.TabIndex = 119;
            this.m_labelMaritalStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelMaritalStatus, null );
            // 
            // m_linkLabelCustomizeStatuses
            // 
            this.m_linkLabelCustomizeStatuses.ActiveLinkColor = System.Drawing.Color.Orange;
            this.m_linkLabelCustomizeStatuses.AutoSize = true;
            this.m_sageToolTipController.SetToolTipKey( this.m_linkLabelCustomizeStatuses, null );
            this.m_linkLabelCustomizeStatuses.Location = new System.Drawing.Point( 560, 67 );
            this.m_linkLabelCustomizeStatuses.Name = "m_linkLabelCustomizeStatuses";
            this.m_linkLabelCustomizeStatuses.Size = new System.Drawing.Size( 55, 13 );
            this.m_linkLabelCustomizeStatuses.TabIndex = 125;
            this.m_linkLabelCustomizeStatuses.TabStop = true;
            this.m_linkLabelCustomizeStatuses.Text = "Customize";
            this.m_linkLabelCustomizeStatuses.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelCustomizeStatuses_LinkClicked );
            // 
            // m_comboEmploymentStatus
            // 
            this.m_comboEmploymentStatus.DisplayMember = "Status";
            this.m_comboEmploymentStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboEmploymentStatus.DropDownWidth = 200;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboEmploymentStatus, null );
            this.m_comboEmploymentStatus.Location = new System.Drawing.Point( 445, 63 );
            this.m_comboEmploymentStatus.MaxLength = 8;
            this.m_comboEmploymentStatus.Name = "m_comboEmploymentStatus";
            this.m_comboEmploymentStatus.Size = new System.Drawing.Size( 110, 21 );
            this.m_comboEmploymentStatus.TabIndex = 124;
            this.m_comboEmploymentStatus.ValueMember = "Index";
            // 
            // m_datePickerI9ReverifyDate
            // 
            this.m_datePickerI9ReverifyDate.BoldedDates = new System.DateTime[0];
            this.m_datePickerI9ReverifyDate.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerI9ReverifyDate.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerI9ReverifyDate.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerI9ReverifyDate.DropShadowEnabled = false;
            this.m_datePickerI9ReverifyDate.Location = new System.Drawing.Point( 445, 202 );
            this.m_datePickerI9ReverifyDate.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerI9ReverifyDate.Name = "m_datePickerI9ReverifyDate";
            this.m_datePickerI9ReverifyDate.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerI9ReverifyDate, null );
            this.m_datePickerI9ReverifyDate.OverridesAutomationID = null;
            this.m_datePickerI9ReverifyDate.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerI9ReverifyDate.TabIndex = 137;
            this.m_datePickerI9ReverifyDate.TabStop = false;
            // 
            // m_comboI9VerifyStatus
            // 
            this.m_comboI9VerifyStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboI9VerifyStatus, null );
            this.m_comboI9VerifyStatus.Location = new System.Drawing.Point( 445, 179 );
            this.m_comboI9VerifyStatus.MaxLength = 8;
            this.m_comboI9VerifyStatus.Name = "m_comboI9VerifyStatus";
            this.m_comboI9VerifyStatus.Size = new System.Drawing.Size( 110, 21 );
            this.m_comboI9VerifyStatus.TabIndex = 135;
            // 
            // m_datePickerRehired
            // 
            this.m_datePickerRehired.BoldedDates = new System.DateTime[0];
            this.m_datePickerRehired.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerRehired.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerRehired.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerRehired.DropShadowEnabled = false;
            this.m_datePickerRehired.Location = new System.Drawing.Point( 445, 156 );
            this.m_datePickerRehired.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerRehired.Name = "m_datePickerRehired";
            this.m_datePickerRehired.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerRehired, null );
            this.m_datePickerRehired.OverridesAutomationID = null;
            this.m_datePickerRehired.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerRehired.TabIndex = 133;
            this.m_datePickerRehired.TabStop = false;
            // 
            // m_datePickerTerminated
            // 
            this.m_datePickerTerminated.BoldedDates = new System.DateTime[0];
            this.m_datePickerTerminated.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerTerminated.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerTerminated.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerTerminated.DropShadowEnabled = false;
            this.m_datePickerTerminated.Location = new System.Drawing.Point( 445, 132 );
            this.m_datePickerTerminated.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerTerminated.Name = "m_datePickerTerminated";
            this.m_datePickerTerminated.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerTerminated, null );
            this.m_datePickerTerminated.OverridesAutomationID = null;
            this.m_datePickerTerminated.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerTerminated.TabIndex = 131;
            this.m_datePickerTerminated.TabStop = false;
            // 
            // m_datePickerHired
            // 
            this.m_datePickerHired.BoldedDates = new System.DateTime[0];
            this.m_datePickerHired.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerHired.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerHired.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerHired.DropShadowEnabled = false;
            this.m_datePickerHired.Location = new System.Drawing.Point( 445, 86 );
            this.m_datePickerHired.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerHired.Name = "m_datePickerHired";
            this.m_datePickerHired.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerHired, null );
            this.m_datePickerHired.OverridesAutomationID = null;
            this.m_datePickerHired.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerHired.TabIndex = 127;
            this.m_datePickerHired.TabStop = false;
            // 
            // m_labelI9ReverifyDate
            // 
            this.m_labelI9ReverifyDate.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo18.Color = null;
            hotSpotInfo18.HelpId = null;
            hotSpotInfo18.HoverColor = null;
            hotSpotInfo18.ID = null;
            hotSpotInfo18.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo18.Value = "I-9 reverification date:";
            this.m_labelI9ReverifyDate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo18};
            this.m_labelI9ReverifyDate.Location = new System.Drawing.Point( 311, 203 );
            this.m_labelI9ReverifyDate.Name = "m_labelI9ReverifyDate";
            this.m_labelI9ReverifyDate.Size = new System.Drawing.Size( 126, 19 );
            this.m_labelI9ReverifyDate.StatusString = null;
            this.m_labelI9ReverifyDate.TabIndex = 136;
            this.m_labelI9ReverifyDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelI9ReverifyDate, null );
            // 
            // m_labelI9VerifyStatus
            // 
            this.m_labelI9VerifyStatus.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo19.Color = null;
            hotSpotInfo19.HelpId = null;
            hotSpotInfo19.HoverColor = null;
            hotSpotInfo19.ID = null;
            hotSpotInfo19.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo19.Value = "I-9 verification status:";
            this.m_labelI9VerifyStatus.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo19};
            this.m_labelI9VerifyStatus.Location = new System.Drawing.Point( 326, 181 );
            this.m_labelI9VerifyStatus.Name = "m_labelI9VerifyStatus";
            this.m_labelI9VerifyStatus.Size = new System.Drawing.Size( 111, 19 );
            this.m_labelI9VerifyStatus.StatusString = null;
            this.m_labelI9VerifyStatus.TabIndex = 134;
            this.m_labelI9VerifyStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelI9VerifyStatus, null );
            // 
            // m_labelRehired
            // 
            this.m_labelRehired.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo20.Color = null;
            hotSpotInfo20.HelpId = null;
            hotSpotInfo20.HoverColor = null;
            hotSpotInfo20.ID = null;
            hotSpotInfo20.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo20.Value = "Rehired:";
            this.m_labelRehired.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo20};
            this.m_labelRehired.Location = new System.Drawing.Point( 337, 157 );
            this.m_labelRehired.Name = "m_labelRehired";
            this.m_labelRehired.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelRehired.StatusString = null;
            this.m_labelRehired.TabIndex = 132;
            this.m_labelRehired.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelRehired, null );
            // 
            // m_labelTerminated
            // 
            this.m_labelTerminated.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo21.Color = null;
            hotSpotInfo21.HelpId = null;
            hotSpotInfo21.HoverColor = null;
            hotSpotInfo21.ID = null;
            hotSpotInfo21.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo21.Value = "Terminated:";
            this.m_labelTerminated.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo21};
            this.m_labelTerminated.Location = new System.Drawing.Point( 337, 133 );
            this.m_labelTerminated.Name = "m_labelTerminated";
            this.m_labelTerminated.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelTerminated.StatusString = null;
            this.m_labelTerminated.TabIndex = 130;
            this.m_labelTerminated.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelTerminated, null );
            // 
            // m_labelHired
            // 
            this.m_labelHired.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo22.Color = null;
            hotSpotInfo22.HelpId = null;
            hotSpotInfo22.HoverColor = null;
            hotSpotInfo22.ID = null;
            hotSpotInfo22.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo22.Value = "Hired:";
            this.m_labelHired.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo22};
            this.m_labelHired.Location = new System.Drawing.Point( 339, 88 );
            this.m_labelHired.Name = "m_labelHired";
            this.m_labelHired.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelHired.StatusString = null;
            this.m_labelHired.TabIndex = 126;
            this.m_labelHired.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelHired, null );
            // 
            // m_labelEmploymentStatus
            // 
            this.m_labelEmploymentStatus.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo23.Color = null;
            hotSpotInfo23.HelpId = null;
            hotSpotInfo23.HoverColor = null;
            hotSpotInfo23.ID = null;
            hotSpotInfo23.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo23.Value = "Employment status:";
            this.m_labelEmploymentStatus.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo23};
            this.m_labelEmploymentStatus.Location = new System.Drawing.Point( 339, 66 );
            this.m_labelEmploymentStatus.Name = "m_labelEmploymentStatus";
            this.m_labelEmploymentStatus.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelEmploymentStatus.StatusString = null;
            this.m_labelEmploymentStatus.TabIndex = 123;
            this.m_labelEmploymentStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelEmploymentStatus, null );
            // 
            // m_comboDepartment
            // 
            this.m_comboDepartment.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.None;
            this.m_comboDepartment.ControlValidationMode = 0;
            this.m_comboDepartment.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_comboDepartment.DropBoxSize = new System.Drawing.Size( 163, 172 );
            this.m_comboDepartment.EditEnabled = false;
            this.m_comboDepartment.IsHostModal = false;
            this.m_comboDepartment.ListSelectionRequired = false;
            this.m_comboDepartment.Location = new System.Drawing.Point( 106, 109 );
            this.m_comboDepartment.MaxLength = 50;
            this.m_comboDepartment.Name = "m_comboDepartment";
            this.m_comboDepartment.OverridesAutomationID = "m_comboDepartment";
            this.m_comboDepartment.OverridesAutomationName = null;
            this.m_comboDepartment.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboDepartment, null );
            this.m_comboDepartment.Size = new System.Drawing.Size( 110, 20 );
            this.m_comboDepartment.SortEnabled = false;
            this.m_comboDepartment.TabIndex = 102;
            this.m_comboDepartment.ValidateOnKeyPress = true;
            // 
            // m_comboLocation
            // 
            this.m_comboLocation.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.None;
            this.m_comboLocation.ControlValidationMode = 0;
            this.m_comboLocation.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_comboLocation.DropBoxSize = new System.Drawing.Size( 163, 172 );
            this.m_comboLocation.EditEnabled = false;
            this.m_comboLocation.IsHostModal = false;
            this.m_comboLocation.ListSelectionRequired = false;
            this.m_comboLocation.Location = new System.Drawing.Point( 106, 86 );
            this.m_comboLocation.MaxLength = 50;
            this.m_comboLocation.Name = "m_comboLocation";
            this.m_comboLocation.OverridesAutomationID = "m_comboLocation";
            this.m_comboLocation.OverridesAutomationName = null;
            this.m_comboLocation.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboLocation, null );
            this.m_comboLocation.Size = new System.Drawing.Size( 110, 20 );
            this.m_comboLocation.SortEnabled = false;
            this.m_comboLocation.TabIndex = 100;
            this.m_comboLocation.ValidateOnKeyPress = true;
            // 
            // m_comboDivision
            // 
            this.m_comboDivision.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.None;
            this.m_comboDivision.ControlValidationMode = 0;
            this.m_comboDivision.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.m_comboDivision.DropBoxSize = new System.Drawing.Size( 163, 172 );
            this.m_comboDivision.EditEnabled = false;
            this.m_comboDivision.IsHostModal = false;
            this.m_comboDivision.ListSelectionRequired = false;
            this.m_comboDivision.Location = new System.Drawing.Point( 106, 63 );
            this.m_comboDivision.MaxLength = 50;
            this.m_comboDivision.Name = "m_comboDivision";
            this.m_comboDivision.OverridesAutomationID = "m_comboDivision";
            this.m_comboDivision.OverridesAutomationName = null;
            this.m_comboDivision.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboDivision, null );
            this.m_comboDivision.Size = new System.Drawing.Size( 110, 20 );
            this.m_comboDivision.SortEnabled = false;
            this.m_comboDivision.TabIndex = 98;
            this.m_comboDivision.ValidateOnKeyPress = true;
            // 
            // m_buttonEmail
            // 
            this.m_buttonEmail.BackColor = System.Drawing.Color.Transparent;
            this.m_sageToolTipController.SetToolTipKey( this.m_buttonEmail, null );
            this.m_buttonEmail.Location = new System.Drawing.Point( 283, 131 );
            this.m_buttonEmail.Margin = new System.Windows.Forms.Padding( 0 );
            this.m_buttonEmail.Name = "m_buttonEmail";
            this.m_buttonEmail.Size = new System.Drawing.Size( 21, 23 );
            this.m_buttonEmail.TabIndex = 105;
            this.m_buttonEmail.TabStop = false;
            this.m_buttonEmail.UseVisualStyleBackColor = false;
            this.m_buttonEmail.Click += new System.EventHandler( this.m_buttonEmail_Click );
            // 
            // m_comboSupervisor
            // 
            this.m_comboSupervisor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSupervisor.FormattingEnabled = true;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboSupervisor, null );
            this.m_comboSupervisor.Location = new System.Drawing.Point( 106, 132 );
            this.m_comboSupervisor.Name = "m_comboSupervisor";
            this.m_comboSupervisor.Size = new System.Drawing.Size( 174, 21 );
            this.m_comboSupervisor.TabIndex = 104;
            // 
            // m_textBoxJobCode
            // 
            this.m_textBoxJobCode.IsHostModal = false;
            this.m_textBoxJobCode.Location = new System.Drawing.Point( 106, 40 );
            this.m_textBoxJobCode.MaxLength = 20;
            this.m_textBoxJobCode.Name = "m_textBoxJobCode";
            this.m_textBoxJobCode.OverridesAutomationID = "m_textBoxJobCode";
            this.m_textBoxJobCode.OverridesAutomationName = null;
            this.m_textBoxJobCode.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxJobCode, null );
            this.m_textBoxJobCode.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxJobCode.TabIndex = 96;
            // 
            // m_textBoxJobTitle
            // 
            this.m_textBoxJobTitle.IsHostModal = false;
            this.m_textBoxJobTitle.Location = new System.Drawing.Point( 106, 17 );
            this.m_textBoxJobTitle.MaxLength = 40;
            this.m_textBoxJobTitle.Name = "m_textBoxJobTitle";
            this.m_textBoxJobTitle.OverridesAutomationID = "m_textBoxJobTitle";
            this.m_textBoxJobTitle.OverridesAutomationName = null;
            this.m_textBoxJobTitle.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sageToolTipController.SetToolTipKey( this.m_textBoxJobTitle, null );
            this.m_textBoxJobTitle.Size = new System.Drawing.Size( 110, 20 );
            this.m_textBoxJobTitle.TabIndex = 94;
            // 
            // m_labelSupervisor
            // 
            this.m_labelSupervisor.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo24.Color = null;
            hotSpotInfo24.HelpId = null;
            hotSpotInfo24.HoverColor = null;
            hotSpotInfo24.ID = null;
            hotSpotInfo24.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo24.Value = "Supervisor:";
            this.m_labelSupervisor.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo24};
            this.m_labelSupervisor.Location = new System.Drawing.Point( 0, 134 );
            this.m_labelSupervisor.Name = "m_labelSupervisor";
            this.m_labelSupervisor.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelSupervisor.StatusString = null;
            this.m_labelSupervisor.TabIndex = 103;
            this.m_labelSupervisor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelSupervisor, null );
            // 
            // m_labelDepartment
            // 
            this.m_labelDepartment.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo25.Color = null;
            hotSpotInfo25.HelpId = null;
            hotSpotInfo25.HoverColor = null;
            hotSpotInfo25.ID = null;
            hotSpotInfo25.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo25.Value = "Department:";
            this.m_labelDepartment.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo25};
            this.m_labelDepartment.Location = new System.Drawing.Point( 0, 111 );
            this.m_labelDepartment.Name = "m_labelDepartment";
            this.m_labelDepartment.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelDepartment.StatusString = null;
            this.m_labelDepartment.TabIndex = 101;
            this.m_labelDepartment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelDepartment, null );
            // 
            // m_labelLocation
            // 
            this.m_labelLocation.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo26.Color = null;
            hotSpotInfo26.HelpId = null;
            hotSpotInfo26.HoverColor = null;
            hotSpotInfo26.ID = null;
            hotSpotInfo26.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo26.Value = "Location:";
            this.m_labelLocation.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo26};
            this.m_labelLocation.Location = new System.Drawing.Point( 1, 88 );
            this.m_labelLocation.Name = "m_labelLocation";
            this.m_labelLocation.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelLocation.StatusString = null;
            this.m_labelLocation.TabIndex = 99;
            this.m_labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelLocation, null );
            // 
            // m_labelDivision
            // 
            this.m_labelDivision.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo27.Color = null;
            hotSpotInfo27.HelpId = null;
            hotSpotInfo27.HoverColor = null;
            hotSpotInfo27.ID = null;
            hotSpotInfo27.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo27.Value = "Division:";
            this.m_labelDivision.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo27};
            this.m_labelDivision.Location = new System.Drawing.Point( 1, 65 );
            this.m_labelDivision.Name = "m_labelDivision";
            this.m_labelDivision.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelDivision.StatusString = null;
            this.m_labelDivision.TabIndex = 97;
            this.m_labelDivision.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelDivision, null );
            // 
            // m_labelJobCode
            // 
            this.m_labelJobCode.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo28.Color = null;
            hotSpotInfo28.HelpId = null;
            hotSpotInfo28.HoverColor = null;
            hotSpotInfo28.ID = null;
            hotSpotInfo28.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo28.Value = "Job code:";
            this.m_labelJobCode.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo28};
            this.m_labelJobCode.Location = new System.Drawing.Point( 1, 42 );
            this.m_labelJobCode.Name = "m_labelJobCode";
            this.m_labelJobCode.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelJobCode.StatusString = null;
            this.m_labelJobCode.TabIndex = 95;
            this.m_labelJobCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelJobCode, null );
            // 
            // m_labelJobTitle
            // 
            this.m_labelJobTitle.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo29.Color = null;
            hotSpotInfo29.HelpId = null;
            hotSpotInfo29.HoverColor = null;
            hotSpotInfo29.ID = null;
            hotSpotInfo29.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo29.Value = "Job &title:";
            this.m_labelJobTitle.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo29};
            this.m_labelJobTitle.Location = new System.Drawing.Point( 1, 19 );
            this.m_labelJobTitle.Name = "m_labelJobTitle";
            this.m_labelJobTitle.Size = new System.Drawing.Size( 100, 18 );
            this.m_labelJobTitle.StatusString = null;
            this.m_labelJobTitle.TabIndex = 93;
            this.m_labelJobTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelJobTitle, null );
            // 
            // m_groupPersonalInformation
            // 
            this.m_groupPersonalInformation.Controls.Add( this.m_labelSocialSecurity );
            this.m_groupPersonalInformation.Controls.Add( this.m_comboEthnicOrigin );
            this.m_groupPersonalInformation.Controls.Add( this.m_comboGender );
            this.m_groupPersonalInformation.Controls.Add( this.m_datePickerBirthDate );
            this.m_groupPersonalInformation.Controls.Add( this.m_labelMobilePhone );
            this.m_groupPersonalInformation.Controls.Add( this.m_addressControl );
            this.m_groupPersonalInformation.Controls.Add( this.m_labelHomePhone );
            this.m_groupPersonalInformation.Controls.Add( this.m_labelEthnicOrigin );
            this.m_groupPersonalInformation.Controls.Add( this.m_labelBirthDate );
            this.m_groupPersonalInformation.Controls.Add( this.m_textBoxMobilePhone );
            this.m_groupPersonalInformation.Controls.Add( this.m_labelGender );
            this.m_groupPersonalInformation.Controls.Add( this.m_textBoxHomePhone );
            this.m_groupPersonalInformation.Controls.Add( this.m_textBoxSocialSecurityNumber );
            this.m_sageToolTipController.SetToolTipKey( this.m_groupPersonalInformation, null );
            this.m_groupPersonalInformation.Location = new System.Drawing.Point( 8, 8 );
            this.m_groupPersonalInformation.Margin = new System.Windows.Forms.Padding( 2 );
            this.m_groupPersonalInformation.Name = "m_groupPersonalInformation";
            this.m_groupPersonalInformation.Padding = new System.Windows.Forms.Padding( 2 );
            this.m_groupPersonalInformation.Size = new System.Drawing.Size( 637, 169 );
            this.m_groupPersonalInformation.TabIndex = 0;
            this.m_groupPersonalInformation.TabStop = false;
            this.m_groupPersonalInformation.Text = "Personal Information";
            // 
            // m_comboEthnicOrigin
            // 
            this.m_comboEthnicOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboEthnicOrigin, null );
            this.m_comboEthnicOrigin.Location = new System.Drawing.Point( 445, 63 );
            this.m_comboEthnicOrigin.MaxLength = 8;
            this.m_comboEthnicOrigin.Name = "m_comboEthnicOrigin";
            this.m_comboEthnicOrigin.Size = new System.Drawing.Size( 172, 21 );
            this.m_comboEthnicOrigin.TabIndex = 10;
            // 
            // m_comboGender
            // 
            this.m_comboGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sageToolTipController.SetToolTipKey( this.m_comboGender, null );
            this.m_comboGender.Location = new System.Drawing.Point( 445, 39 );
            this.m_comboGender.MaxLength = 8;
            this.m_comboGender.Name = "m_comboGender";
            this.m_comboGender.Size = new System.Drawing.Size( 110, 21 );
            this.m_comboGender.TabIndex = 8;
            // 
            // m_datePickerBirthDate
            // 
            this.m_datePickerBirthDate.BoldedDates = new System.DateTime[0];
            this.m_datePickerBirthDate.CalendarFont = new System.Drawing.Font( "Tahoma", 8.25F );
            this.m_datePickerBirthDate.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnFocusLost | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnSetValueRequest;
            this.m_datePickerBirthDate.DisplayDateFormat = DateTimePickerFormat.Short;
            this.m_datePickerBirthDate.DropShadowEnabled = false;
            this.m_datePickerBirthDate.Location = new System.Drawing.Point( 445, 17 );
            this.m_datePickerBirthDate.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datePickerBirthDate.Name = "m_datePickerBirthDate";
            this.m_sageToolTipController.SetToolTipKey( this.m_datePickerBirthDate, null );
            this.m_datePickerBirthDate.NullableValue = new System.Nullable<System.DateTime>( new System.DateTime( 2006, 10, 11, 0, 0, 0, 0 ) );
            this.m_datePickerBirthDate.OverridesAutomationID = null;
            this.m_datePickerBirthDate.Size = new System.Drawing.Size( 110, 19 );
            this.m_datePickerBirthDate.TabIndex = 6;
            this.m_datePickerBirthDate.TabStop = false;
            // 
            // m_labelEthnicOrigin
            // 
            this.m_labelEthnicOrigin.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo30.Color = null;
            hotSpotInfo30.HelpId = null;
            hotSpotInfo30.HoverColor = null;
            hotSpotInfo30.ID = null;
            hotSpotInfo30.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo30.Value = "Ethnic origin:";
            this.m_labelEthnicOrigin.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo30};
            this.m_labelEthnicOrigin.Location = new System.Drawing.Point( 338, 65 );
            this.m_labelEthnicOrigin.Name = "m_labelEthnicOrigin";
            this.m_labelEthnicOrigin.Size = new System.Drawing.Size( 100, 16 );
            this.m_labelEthnicOrigin.StatusString = null;
            this.m_labelEthnicOrigin.TabIndex = 9;
            this.m_labelEthnicOrigin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelEthnicOrigin, null );
            // 
            // m_labelBirthDate
            // 
            this.m_labelBirthDate.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo31.Color = null;
            hotSpotInfo31.HelpId = null;
            hotSpotInfo31.HoverColor = null;
            hotSpotInfo31.ID = null;
            hotSpotInfo31.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo31.Value = "Birth date:";
            this.m_labelBirthDate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo31};
            this.m_labelBirthDate.Location = new System.Drawing.Point( 338, 19 );
            this.m_labelBirthDate.Name = "m_labelBirthDate";
            this.m_labelBirthDate.Size = new System.Drawing.Size( 100, 16 );
            this.m_labelBirthDate.StatusString = null;
            this.m_labelBirthDate.TabIndex = 5;
            this.m_labelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelBirthDate, null );
            // 
            // m_labelGender
            // 
            this.m_labelGender.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo32.Color = null;
            hotSpotInfo32.HelpId = null;
            hotSpotInfo32.HoverColor = null;
            hotSpotInfo32.ID = null;
            hotSpotInfo32.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
            hotSpotInfo32.Value = "Gender:";
            this.m_labelGender.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo32};
            this.m_labelGender.Location = new System.Drawing.Point( 338, 41 );
            this.m_labelGender.Name = "m_labelGender";
            this.m_labelGender.Size = new System.Drawing.Size( 100, 16 );
            this.m_labelGender.StatusString = null;
            this.m_labelGender.TabIndex = 7;
            this.m_labelGender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_sageToolTipController.SetToolTipKey( this.m_labelGender, null );
            // 
            // GeneralTabPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.m_groupWorkDetails );
            this.Controls.Add( this.m_labelDelete );
            this.Controls.Add( this.m_panelPhoto );
            this.Controls.Add( this.m_buttonBegginingBalances );
            this.Controls.Add( this.m_groupPersonalInformation );
            this.m_sageToolTipController.SetToolTipKey( this, null );
            this.Name = "GeneralTabPageControl";
            this.Size = new System.Drawing.Size( 850, 419 );
            this.m_groupWorkDetails.ResumeLayout( false );
            this.m_groupWorkDetails.PerformLayout();
            this.m_groupPersonalInformation.ResumeLayout( false );
            this.m_groupPersonalInformation.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelHomeEmail;
        private Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox m_comboType;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelType;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxSocialSecurityNumber;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelSocialSecurity;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelLastRaise;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerLastRaise;
        private Sage.Zenvato.UI.Controls.ZenvatoAddressControl m_addressControl;
        private Sage.Zenvato.UI.Controls.ZenvatoEmailControl m_homeEmailControl;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonBegginingBalances;
        private Sage.Zenvato.UI.Controls.ZenvatoToolTipController m_sageToolTipController;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxHomePhone;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelHomePhone;
        private Sage.Zenvato.UI.Controls.ZenvatoEmailControl m_workEmailControl;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelWorkEmail;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxWorkPhone;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelWorkPhone;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxMobilePhone;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelMobilePhone;
        private Sage.Zenvato.UI.Controls.ZenvatoPhotoPanel m_panelPhoto;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelDelete;
        private System.Windows.Forms.GroupBox m_groupWorkDetails;
        private Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox m_comboDepartment;
        private Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox m_comboLocation;
        private Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox m_comboDivision;
        private System.Windows.Forms.Button m_buttonEmail;
        private System.Windows.Forms.ComboBox m_comboSupervisor;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxJobCode;
        private Sage.Zenvato.UI.Controls.ZenvatoTextBox m_textBoxJobTitle;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelSupervisor;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelDepartment;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelLocation;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelDivision;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelJobCode;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelJobTitle;
        private System.Windows.Forms.LinkLabel m_linkLabelCustomizeStatuses;
        private System.Windows.Forms.ComboBox m_comboEmploymentStatus;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerI9ReverifyDate;
        private System.Windows.Forms.ComboBox m_comboI9VerifyStatus;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerRehired;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerTerminated;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerHired;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelI9ReverifyDate;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelI9VerifyStatus;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelRehired;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelTerminated;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelHired;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelEmploymentStatus;
        private System.Windows.Forms.ComboBox m_comboMaritalStatus;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelMaritalStatus;
        private System.Windows.Forms.GroupBox m_groupPersonalInformation;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datePickerBirthDate;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelBirthDate;
        private System.Windows.Forms.ComboBox m_comboEthnicOrigin;
        private System.Windows.Forms.ComboBox m_comboGender;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelEthnicOrigin;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelGender;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelOnlineAccess;
        private Sage.Zenvato.UI.Controls.ZenvatoCheckBox m_chkSyncPriteBex;
        private System.Windows.Forms.LinkLabel m_linkLabelPriteBexMarketing;

        private static int s_NumberCustomFields = 5;
    }
}
