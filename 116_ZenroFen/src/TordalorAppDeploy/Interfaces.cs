// The application-deployment contracts (namespace TordalorAppDeployInterfaces), missing from the first
// commit and written from their uses in 015_BelroNo, 110_VallaBex, 116_ZenroFen and 087_UpdateModule.
// They live here because 087 already uses this part and 015/110 can use it without a cycle.
namespace TordalorAppDeployInterfaces
{
	using System;
	using System.Threading.Tasks;
	using TordalorAppDeployModels;

	public interface IAppConfigurationRepository
	{
		ApplicationConfiguration GetConfiguration(string applicationId);
		void UpdateConfiguration(ApplicationConfiguration applicationConfiguration);
	}

	public interface IAppDeployConfigurationRepository
	{
		AppDeployConfiguration GetConfiguration();
	}

	public interface IAppDeployService
	{
		DeploymentManifest GetDeploymentManifest(string applicationId, string version);
		ApplicationManifest GetApplicationManifest(string applicationId);
		byte[] GetFile(string applicationId, string fileId);
	}

	public interface IAppDeployBus
	{
		DeploymentContext Context { get; }
		Task<TaskResult<bool>> DownloadUpdateAsync(EventHandler<DeploymentProgress> callback);
		Task<TaskResult<bool>> InstallUpdateAsync(EventHandler<DeploymentProgress> callback);
		Task<TaskResult<bool>> RollbackUpdateAsync(EventHandler<DeploymentProgress> callback);
	}

	public interface IInstallLogService
	{
		void WriteEntry(string message, bool append);
		void DisplayLog();
	}

	public interface ILogService
	{
		void WriteEntry(string message);
	}

	public interface ICertificateManager
	{
		void Open(string fileName);
		bool IsValidDigest(byte[] data, string digest);
	}

	public interface ICommandLineService
	{
		string ApplicationId { get; }
		string CertificatePath { get; }
	}
}
