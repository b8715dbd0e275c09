using System;
using System.Collections;
using System.IO;
using Sage.Zenvato.DataTypes;
using System.Collections.Generic;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Performs a backup of the Zenvato Database or the Utilities.
	/// </summary>
	public class Backup
	{
		#region Variables

		private BackupOperation m_backupOperation;

		protected ZipUtility m_zipUtility;

		private string m_zipFile;
		private string m_zipDestinationPath;

		private ArrayList m_fileSpec;
		#endregion

		#region Constructor

		public Backup()
			: this(BackupOperation.Backup)
		{
		}

		/// <summary>
		/// Initialize a backup of some kind (via zip)
		/// </summary>
		/// <param name="backupOperation">Type of backup to perform</param>
		public Backup(BackupOperation backupOperation)
		{
			m_backupOperation = backupOperation;
			
			// Create in instance of the ziputility
			m_zipUtility = new ZipUtility();
		}

		#endregion

		#region Types

		public enum ResultCode
		{
			/// <summary>
			/// Backup or restore was successful.
			/// </summary>
			Successful,
			ResultSuccess = Successful,

			/// <summary>
			/// Backup or restore failed because it detected an overwrite by the operation was not overridden.
			/// </summary>
			FailedOverwrite,
			
			/// <summary>
			/// Backup failed because it could not create a temp backup of the database.
			/// </summary>
			FailedCreateDB,

			/// <summary>
			/// Restore failed because it could not restore the database to the engine.
			/// </summary>
			FailedRestoreDB,

			/// <summary>
			/// Backup or restore failed because an error occured when reading a file.
			/// </summary>
			FailedReadFile,

			/// <summary>
			/// Backup failed because it failed to create the backup zip
			/// </summary>
			FailedCreateZip,

			/// <summary>
			/// Restore failed during the completion of the operation, which may include the clean up of any temp files.
			/// </summary>
			FailedComplete,

			/// <summary>
			/// Backup or restore failed because of a number of general failures.
			/// </summary>
			FailedGeneral
		}

		public delegate void FinishedHandler(object obj, ResultCode resultCode);

		public enum BackupOperation
		{
			Backup,
			Restore
		}

		public enum FileStatus
		{
			Older,          // The target file is older
			Newer,          // The target file is newer
			Equal           // The target file is the same
		}
		#endregion

		#region Properties

		public string BackupFileName
		{
			get { return m_zipFile; }
			set { m_zipFile = value; }
		}

		public string DestinationPath
		{
			get { return m_zipDestinationPath; }
			set { m_zipDestinationPath = value; }
		}

		/// <summary>
		/// The getter creates an empty list when none is set, but StartBackup and StartRestore pass
		/// the raw field, which can still be null.
		/// </summary>
		public ArrayList FileNames
		{
			get
			{
				if (m_fileSpec == null)
				{
					m_fileSpec = new ArrayList();
				}
				return m_fileSpec;
			}
			set
			{
				m_fileSpec = value;
			}
		}

		public bool RecurseDirectories
		{
			get { return m_zipUtility.RecurseDirectories; }
			set { m_zipUtility.RecurseDirectories = value; }
		}

		public bool RelativePaths
		{
			get { return m_zipUtility.RelativePath; }
			set { m_zipUtility.RelativePath = value; }
		}

		public string Comment
		{
			get
			{
				// Zip information must be loaded before comments can be extracted.
				if (m_backupOperation == BackupOperation.Restore)
				{
					// In restore mode the zip is reloaded on every read so that its comment is
					// available.
					m_zipUtility.LoadZip(this.BackupFileName);
				}
				
				return m_zipUtility.Comment;
			}
			set
			{
				m_zipUtility.Comment = value;
			}
		}
		#endregion

		#region Events

		public virtual event FinishedHandler OnFinished;

		#endregion

		#region Methods
		private bool StartBackup()
		{
			List<string> filesProcessed = new List<string>();
			return StartBackup(filesProcessed);
		}

		/// <summary>
		/// Start the appropriate process, based on the operation of the class instance.
		/// </summary>
		/// <returns>Returns true, if the backup succeeded</returns>
		public virtual bool StartBackup(List<string> filesProcessed)
		{
			ResultCode result = ResultCode.Successful;

			// must be in backup mode and not Restore mode
			if (m_backupOperation == BackupOperation.Backup)
			{
				// Initialize ziputilitiy with fragments
				m_zipUtility.BackupFileName = this.m_zipFile;
				// RecurseDirectories is not copied here, because it already lives on the zip
				// utility itself.
				m_zipUtility.FileNames = this.m_fileSpec;
				m_zipUtility.RelativePath = this.RelativePaths;

				// Initialize operation result to success
				ZipUtility.ResultCode operationResult = ZipUtility.ResultCode.Successful;

				try
				{
					operationResult = this.m_zipUtility.Compress();
				}
				catch
				{
					operationResult = ZipUtility.ResultCode.FailedGeneral;
				}

				// must map the ziputilitiy resultcode to backup resultcode
				switch(operationResult)
				{
				case ZipUtility.ResultCode.Successful:
					result = ResultCode.Successful;
					break;
				case ZipUtility.ResultCode.FailedReadFile:
					result = ResultCode.FailedReadFile;
					break;
				case ZipUtility.ResultCode.FailedCreateZip:
					result = ResultCode.FailedCreateZip;
					break;
				case ZipUtility.ResultCode.FailedComplete:
					result = ResultCode.FailedComplete;
					break;
				default:
					result = ResultCode.FailedGeneral;
					break;
				}

				if (this.OnFinished != null)
				{
					this.OnFinished(this, result);
				}
			}
			else
			{
				// The mode is fixed by the constructor, so one instance cannot both back up and
				// restore.
				throw new InvalidOperationException("This instance of Backup is not initialized to do a backup");
			}

			return (result == ResultCode.Successful);
		}

		/// <summary>
		/// Start the appropriate process, based on the operation of the class instance.
		/// </summary>
		public virtual void StartRestore()
		{
			// must be in restore mode and not Backup mode
			if (m_backupOperation == BackupOperation.Restore)
			{
				// Initialize ziputilitiy with fragments
				m_zipUtility.BackupFileName = this.m_zipFile;
				m_zipUtility.FileNames = this.m_fileSpec;
				m_zipUtility.RelativePath = this.RelativePaths;
				m_zipUtility.RecurseDirectories = this.RecurseDirectories;
				m_zipUtility.DestinationPath = this.DestinationPath;

				// Do the restore
				ZipUtility.ResultCode operationResult = this.m_zipUtility.DeCompress();

				if (this.OnFinished != null)
				{
					ResultCode result;

					// must map the ziputilitiy resultcode to backup resultcode
					switch(operationResult)
					{
					case ZipUtility.ResultCode.Successful:
						result = ResultCode.Successful;
						break;
					case ZipUtility.ResultCode.FailedOverwrite:
						result = ResultCode.FailedOverwrite;
						break;
					default:
						result = ResultCode.FailedGeneral;
						break;
					}

					this.OnFinished(this, result);
				}
			}
			else
			{
				throw new InvalidOperationException("This instance of Backup is not initialized to do a restore");
			}
		}
		#endregion

		internal const string DB_SQL_FILE = "backupdb.sql";

		/// <summary>
		/// Returns an array of files/folders obtained from a given search path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>A set of files within the given path.</returns>
		public ArrayList BuildFileList(string path)
		{
			// A missing directory, or one with no files, yields an empty list.
			string[] fileList = null;

			// Make sure the path we are building for exists.
			if (System.IO.Directory.Exists(path))
			{
				// If we are to recruse subdirectories 
				if (RecurseDirectories)
				{
					fileList = System.IO.Directory.GetFiles(path, "*.*", SearchOption.AllDirectories);
				}
				else
				{
					fileList = System.IO.Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
				}
			}

			// Return array list which we build
			ArrayList returnFileList = new ArrayList();

			if ((fileList != null) && (fileList.Length > 0))
			{
				// Build the array list
				returnFileList = new ArrayList(fileList);
			}

			return returnFileList;
		}

		/// <summary>
		/// Calculates the total size of a fileList.
		/// </summary>
		/// <param name="fileList"></param>
		/// <returns>The total size of the filelist, in bytes</returns>
		public long TotalFileSize(ArrayList fileList)
		{
			long totalSizeInBytes = 0;

			foreach (object obj in fileList)
			{
				// Each entry must be a string path to an existing file, or FileInfo.Length throws.
				FileInfo fileInfo = new FileInfo((string)obj);

				totalSizeInBytes += fileInfo.Length;
			}

			return totalSizeInBytes;
		}

		/// <summary>
		/// Adds a file to be excluded from the current zip file.
		/// </summary>
		/// <param name="file"></param>
		public void AddToExclusionList(string file)
		{
			this.m_zipUtility.AddToExclusionList(file);
		}

		/// <summary>
		/// Determine if a copy should be done, based on backup type, the file permission, and the overwrite method.
		/// </summary>
		/// <param name="sourceFile"></param>
		/// <param name="targetFile"></param>
		/// <param name="overwrite"></param>
		/// <returns></returns>
		public FileStatus DetermineCopy(string sourceFile, string targetFile, bool overwrite)
		{
			// Equal means copy when overwrite is set. Otherwise the result compares the target's
			// write time with the source's. A missing target also stays Equal.
			FileStatus doCopy = FileStatus.Equal;

			if (overwrite == true)
			{
				doCopy = FileStatus.Equal;
			}
			else
			{
				DateTime sourceTime = File.GetLastWriteTime(sourceFile);

				// Then check if the file exists 
				if (File.Exists(targetFile))
				{
					DateTime targetTime = File.GetLastWriteTime(targetFile);

					// Check the write time of the file, to discover if it was written to later
					if (targetTime.Ticks < sourceTime.Ticks)
					{
						doCopy = FileStatus.Older;	// The target file is older
					}
					else if (targetTime.Ticks > sourceTime.Ticks)
					{
						doCopy = FileStatus.Newer;	// The target file is newer
					}
				}
			}

			return doCopy;
		}
	} // class Backup
} // namespace Sage.Zenvato.Common
