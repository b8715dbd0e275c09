/*
 * Persists an XML record of which data sources have data sync and cloud backups scheduled, plus a
 * token expiry, to OverDriveData.txt in the data path. Constructing an instance loads the file or
 * defaults, and SaveContents overwrites the whole file.
 */
using Sage.Zenvato.Common;
using System;
using System.Xml.Serialization;

namespace Sage.OverDrive.Engine
{
	public class OverDriveDataFile
	{
		private static readonly string OVER_DRIVE_FILE_NAME = "OverDriveData.txt";
		private static readonly string FilePath = System.IO.Path.Combine(ZenvatoPaths.DataPath, OVER_DRIVE_FILE_NAME);
		public OverDriveDataFileContents FileContents { get; set; }

		public OverDriveDataFile()
		{
			LoadCurrentContents();
		}

		public static void DeleteExistingFile()
		{
			if (System.IO.File.Exists(FilePath))
			{
				System.IO.File.Delete(FilePath);
			}
		}

		/// <summary>
		/// A missing file gives null lists and a token expiry of DateTime.MaxValue. An existing
		/// file is read as XML despite the .txt name, and unreadable content makes the constructor
		/// throw.
		/// </summary>
		private void LoadCurrentContents()
		{
			if (System.IO.File.Exists(FilePath))
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(OverDriveDataFileContents));
				using (var reader = new System.IO.FileStream(FilePath, System.IO.FileMode.Open))
				{
					FileContents = (OverDriveDataFileContents)deserializer.Deserialize(reader);
				}
			}
			else
			{
				FileContents = new OverDriveDataFileContents();
				FileContents.DataSyncScheduled = null;
				FileContents.CloudBackupsScheduled = null;
				FileContents.TokenExpiration = DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Creates or truncates the file and writes all three members in one go.
		/// </summary>
		public void SaveContents()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(OverDriveDataFileContents));
			using (var writer = System.IO.File.Create(FilePath))
			{
				serializer.Serialize(writer, FileContents);
				writer.Close();
			}
		}
	}
	public class OverDriveDataFileContents
	{
		public DateTime TokenExpiration { get; set; }
		public string[] DataSyncScheduled { get; set; }
		public string[] CloudBackupsScheduled { get; set; }
	}
}
