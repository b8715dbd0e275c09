/*
 * Declares a family of exception types that all derive from BackupException, so a caller can catch
 * any backup failure through the base type or single out one stage by its subclass. None sets a
 * message or adds data, so the type alone identifies the failure.
 */
using System;

namespace ZenvatoBackup
{
    class BackupException : Exception 
    {
        public BackupException() 
        {

        }
    }
    /// <summary>
    /// Raised from the zip message handler when the zip utility reports an exception.
    /// </summary>
    class ZipUtilityIOException : BackupException 
    {
        public ZipUtilityIOException() 
        {

        }
    }

    class BackupExclusiveLockFailedException : BackupException 
    {
        public BackupExclusiveLockFailedException() 
        {
        }
    }
    class BackupFilesystemPermissionException : BackupException 
    {
        public BackupFilesystemPermissionException() 
        {
        }
    }

    class BackupUpdateIniFailedException : BackupException 
    {
        public BackupUpdateIniFailedException() 
        {

        }
    }

    class BackupSaveException : BackupException 
    {
        public BackupSaveException() 
        {

        }
    }

    class BackupLogException : BackupException 
    {
        public BackupLogException() 
        {

        }
    }

    class BackupZipException : BackupException 
    {
        public BackupZipException() 
        {

        }
    }
}
