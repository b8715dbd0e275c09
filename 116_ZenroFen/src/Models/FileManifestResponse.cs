/*
 * Holds one file entry from the service's package response and converts it to an ApplicationFile.
 */
namespace ZenroFen.Models
{
	using TordalorAppDeployModels;
	using System;
	using System.Collections.Generic;

	public class FileManifestResponse
	{
		public string ID { get; set; }
		public string FileName { get; set; }
		public Digest SignedDigest { get; set; }
		public string DestinationPath { get; set; }
		public long Size { get; set; }
		public string Uri { get; set; }

		public ApplicationFile ToApplicationFile()
		{
			var af = new ApplicationFile();
			af.Id = this.ID;
			af.Digest = this.SignedDigest.Value;
			af.Name = this.FileName;
			af.Size = this.Size;
			af.DestinationPath = this.DestinationPath;
			return af;
		}

		/// <summary>
		/// Unlike ToApplicationFile, this conversion strips leading backslashes, so \bin\x.dll
		/// becomes bin\x.dll; a null DestinationPath or SignedDigest throws.
		/// </summary>
		public static implicit operator ApplicationFile(FileManifestResponse o)
		{
			var af = new ApplicationFile();
			af.Id = o.ID;
			af.Digest = o.SignedDigest.Value;
			af.Name = o.FileName;
			af.Size = o.Size;
			af.DestinationPath = o.DestinationPath.TrimStart('\\');
			return af;
		}

		public static List<ApplicationFile> ToApplicationFileList(IEnumerable<FileManifestResponse> o)
		{
			var files = new List<ApplicationFile>();

			foreach (var f in o)
			{
				// The add goes through the implicit operator, not ToApplicationFile, so every list
				// entry gets the trimmed destination.
				files.Add(f);
			}

			return files;
		}
	}
}
