/*
 * Defines the enums for the backup tool: which action to run, what to do when a backup file
 * already exists, the outcome of a backup item, and form validation errors. The status and
 * validation members carry their user-facing message in a DescriptionAttribute from
 * System.ComponentModel, which can be read by reflection at runtime. Some of those messages are
 * composite format strings whose placeholders must be filled before they are shown.
 */
using System;
using System.ComponentModel;

namespace ZenvatoBackup
{
    /// <summary>
    /// Enumerator for Backup Actions: Backup, Start With, Edit and Help.
    /// </summary>
    public enum BackupAction
    {
        /// <summary>
        /// Unknown is listed first, so it gets 0 and is the value of any BackupAction that was
        /// never assigned; Edit through Help follow as 1 to 4.
        /// </summary>
        Unknown,
        Edit,
        Backup,
        StartWith,
        /// <summary>
        /// NoAction shares 0 with Unknown, so the two cannot be told apart at runtime, a switch
        /// cannot have case labels for both, and ToString on 0 may return either name.
        /// </summary>
        Help,
        // The name Program.Main gives the case of no action to take.
        NoAction = Unknown
    }

   /// <summary>
    /// What to do if the backup will overwrite an existing backup.
    /// </summary>
    public enum BackupExistModeEnum
    {
        /// <summary>
        /// Rename the new backup and add a "dash + date stamp" to the end
        /// of the backup name.
        /// </summary>
        Rename,

        /// <summary>
        /// Overwrite the exsting backup with the new one.
        /// </summary>
        Overwrite,

        /// <summary>
        /// Fail the backup and do not change the existing backup.
        /// </summary>
        Stop 
    }

    /// <summary>
    /// The Backup Item Statuses.
    /// </summary>
    public enum BackupStatus
    {
        /// <summary>
        /// Only STATUS_OK has an explicit value; each later member counts up by one in declaration
        /// order, so inserting or moving a member renumbers every member after it.
        /// </summary>
        [Description("Backup completed.")]
        STATUS_OK=0,

        [Description("Backup stopped - could not determine database server.")]
        STATUS_ERR_DBSERVER_NOT_FOUND,

        [Description("Backup stopped - could not determine database name from path.")]
        STATUS_ERR_DATABASEPATH_NOT_ON_SERVER,

        [Description("Backup stopped - the backup file name already exists.")]
        STATUS_ERR_BACKUP_FILE_EXISTS,

        [Description("Cannot create backup file - not enough space on target backup device.")]
        STATUS_ERR_TARGET_INSUFFICIENT_SPACE,

        [Description("Backup stopped - the specified user does not have sufficient access rights to the target backup device.")]
        STATUS_ERR_TARGET_PERMISSION_DENIED,

        [Description("Backup stopped - the specified user does not have sufficient access rights to back up Sage 50 database files.")]
        STATUS_ERR_ZENVATO_NO_BACKUP_PERMISSION,

        [Description("Backup stopped - the specified user does not have sufficient access rights to logout users.")]
        STATUS_ERR_ZENVATO_NO_LOGOUT_PERMISSION,

        [Description("Backup stopped - invalid Sage 50 User Details.")]
        STATUS_ERR_INVALID_LOGIN,

        [Description("Backup stopped - there are one or more users currently logged into this Sage 50 company.")]
        STATUS_ERR_NO_EXCLUSIVE_ACCESS,

        /// <summary>
        /// The embedded \n puts a line break into the message wherever the text is shown.
        /// </summary>
        [Description("You cannot back up this company right now. Please make sure\nno one has this company open in Sage 50 and try again.")]
        STATUS_ERR_COMPANY_OPEN_THIS_COMPUTER,

        [Description("Unable to write backup status to details.ini file.")]
        STATUS_ERR_UPDATE_INI,

        [Description("An unknown error has occured.")]
        STATUS_ERR_GENERAL,

        /// <summary>
        /// The INFO members sit between error members in numeric order (this one is 13, following
        /// STATUS_ERR_GENERAL at 12), so a numeric range cannot separate errors from information;
        /// use the name prefix instead.
        /// </summary>
        [Description("Backup successful - existing backup file was overwritten.")]
        STATUS_INFO_FILE_EXISTS_OVERWRITE,

        [Description("Backup file already exists. Appending numeric suffix to create unique backup file name.")]
        STATUS_INFO_FILE_EXISTS_RENAME,

        [Description("You have unsaved data - do you want to save changes?")]
        STATUS_INFO_UNSAVED_CHANGES_STANDARD,

        [Description("All changes must be saved before a backup is performed. Do you want to save the changes and run the backup?")]
        STATUS_INFO_UNSAVED_CHANGES_RUN_BACKUP,

        [Description("All changes must be saved before scheduling a backup. Do you want to save the changes and schedule a backup?")]
        STATUS_INFO_UNSAVED_CHANGES_SCHEDULE_BACKUP,

        /// <summary>
        /// The {0} placeholder means this text needs one argument when formatted; shown
        /// unformatted, the braces appear literally.
        /// </summary>
        [Description("Unable to log backup {0} to Sage 50 Audit Trail")]
        STATUS_ERR_AUDIT_TRAIL,

        /// <summary>
        /// Takes two format arguments, placed next to each other with no separator between {0} and
        /// {1}.
        /// </summary>
        [Description("Exception occurred during backup: {0}{1}")]
        STATUS_ERR_EXCEPTION,

        [Description("No configuration file available.")]
        STATUS_ERR_BAD_CONFIG_FILE,

        [Description("This configuration file cannot be saved because you do not have write-permission to this file.")]
        STATUS_ERR_SAVE_CONFIG_PERMISSION,

        [Description("This configuration file cannot be saved.")]
        STATUS_ERR_SAVE_CONFIG_GENERAL,

        [Description("Unable to write to backup log file.")]
        STATUS_ERR_SAVE_LOG_FILE,

        /// <summary>
        /// The last member, with the value 24.
        /// </summary>
        [Description("An unknown error occurred compressing the database files.")]
        STATUS_ERR_ZIP_UNKNOWN
    }

    /// <summary>
    /// Validation Enumerator
    /// </summary>
    public enum BackupValidationError
    {
        /// <summary>
        /// None has no Description, so reading a message for it finds no attribute, unlike every
        /// other member of this enum.
        /// </summary>
        None = 0,

        /// <summary>
        /// Values are set explicitly from 1 to 9, so reordering these members does not change their
        /// numbers.
        /// </summary>
        [Description("Please enter a Sage 50 User Name.")]
        EmptyUserName = 1,

        [Description("Please enter password details.")]
        PasswordEmpty = 2,

        [Description("Password and Confirm Password do not match - please try again.")]
        PasswordMisMatch = 3,

        [Description("Please use the Browse button to select the Sage 50 company file to back up.")]
        EmptyCompanyPath = 4,

        [Description("Please use the Browse button to select where to save the backup file.")]
        EmptyBackupPath = 5,

        [Description("The user you specified could not be verified.")]
        InvalidZenvatoAccess = 6,

        /// <summary>
        /// The \n\n pair leaves a blank line before the hint about pressing F1.
        /// </summary>
        [Description("This backup configuration cannot be saved because the user entered in User Details\ndoes not have access to back up this Sage 50 company.\n\nPress F1 for more information")]
        InvalidBackupRights = 7,

        [Description("This backup configuration cannot be saved because the user entered in User Details\ndoes not have access to log out users from this Sage 50 company.\n\nPress F1 for more information.")]
        InvalidLogoutRights = 8,

        [Description("One or more of the user details is not valid. The user must be valid and have full access rights to backup in Sage 50.")]
        InvalidZenvatoRightsOrAccess = 9
    }
}
