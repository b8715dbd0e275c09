// The application-deployment models (namespace TordalorAppDeployModels), missing from the first commit
// and written from their uses in 015_BelroNo, 110_VallaBex, 116_ZenroFen and 087_UpdateModule.
namespace TordalorAppDeployModels
{
	using System;
	using System.Collections.Generic;

	/// <summary>An installed application's deployment record.</summary>
	public class ApplicationConfiguration
	{
		public string ApplicationId { get; set; }
		public string CurrentVersion { get; set; }
		public string EntryPoint { get; set; }
		public string RootDirectory { get; set; }
		public string SigningCertificate { get; set; }
		public bool IsInstalledForAllUsers { get; set; }
	}

	/// <summary>Where the deployment tool and its applications are installed.</summary>
	public class AppDeployConfiguration
	{
		public string ApplicationsDirectory { get; set; }
		public string InstallationDirectory { get; set; }
	}

	/// <summary>What the deployment service offers for an application.</summary>
	public class DeploymentManifest
	{
		public string ApplicationMainfestDigest { get; set; }
		public string MinimumVersion { get; set; }
		public string ReleaseNotes { get; set; }
		public string SigningCertificate { get; set; }
		public string Version { get; set; }
		public bool UpdateAvailable { get; set; }
		public bool UpdateRequired { get; set; }
		public string EntryPoint { get; set; }
	}

	/// <summary>The files of an application package.</summary>
	public class ApplicationManifest
	{
		public List<ApplicationFile> Files { get; set; }
	}

	public class ApplicationFile
	{
		public string Id { get; set; }
		public string Digest { get; set; }
		public string Name { get; set; }
		public long Size { get; set; }
		public string DestinationPath { get; set; }
	}

	/// <summary>State carried from one step of an update cycle to the next.</summary>
	public class DeploymentContext
	{
		public AppDeployConfiguration AppDeployConfiguration { get; set; }
		public ApplicationConfiguration ApplicationConfiguration { get; set; }
		public DeploymentManifest DeploymentManifest { get; set; }
		public ApplicationManifest ApplicationManifest { get; set; }
		public object State { get; set; }
		public string DownloadDirectory { get; set; }
	}

	public class DeploymentProgress : EventArgs
	{
		public string Name { get; set; }
		public int Percentage { get; set; }
	}

	/// <summary>The outcome of a step: its result, or the message of the error that stopped it.</summary>
	public class TaskResult<T>
	{
		public T Result { get; set; }
		public string Error { get; set; }
	}
}
