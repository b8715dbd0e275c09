/*
 * Talks to the deployment web service. Each method builds its own HttpClient on the configured
 * base address, asks for JSON, writes the full request URL to the install log and blocks until the
 * response arrives. On success the update manifest and the package list are deserialized and
 * converted, while files come back as raw bytes; any other status is logged and yields null. The
 * installed version matters only to the update check.
 */
namespace ZenroFen
{
	using TordalorAppDeployInterfaces;
	using TordalorAppDeployModels;
	using global::ZenroFen.Models; // global::, since inside namespace ZenroFen the name ZenroFen is the class
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net.Http;
	using System.Net.Http.Headers;
	using System.Runtime.Serialization.Json;
	using System.Web;

	public class ZenroFen : IAppDeployService
	{
		// The service's base address is the setting AppDeployServiceUrl of the program's config file.
		private static readonly string BASE_URL = System.Configuration.ConfigurationManager.AppSettings["AppDeployServiceUrl"] ?? @"https://www.appdeploy.example/webservices/applicationdeployment/";
		private IInstallLogService _installLogService;

		public ZenroFen(IInstallLogService installLogService)
		{
			_installLogService = installLogService;
		}

		/// <summary>
		/// Gets the deployment manifest.
		/// </summary>
		public DeploymentManifest GetDeploymentManifest(string applicationId, string version)
		{
			HttpClient client = new HttpClient();
			client.BaseAddress = new Uri(BASE_URL);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			var relativeUrl = string.Format("Applications/{0}/AvailableUpdate", applicationId);
			_installLogService.WriteEntry(string.Format("{0}{1}", BASE_URL, relativeUrl), true);
			// .Result blocks the calling thread; network failures surface as an
			// AggregateException.
			var response = client.GetAsync(relativeUrl).Result;
			if (response.IsSuccessStatusCode)
			{
				var rstream = response.Content.ReadAsStreamAsync().Result;
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DeploymentManifestResponse));
				var manifestResponse = serializer.ReadObject(rstream) as DeploymentManifestResponse;
				// The conversion throws if the installed or returned versions cannot be parsed.
				return manifestResponse.ToDeploymentMainfest(version);
			}
			else
			{
				_installLogService.WriteEntry(string.Format("Http Status Code {0}", response.StatusCode), true);
				return null;
			}
		}

		/// <summary>
		/// Gets the application manifest.
		/// </summary>
		public ApplicationManifest GetApplicationManifest(string applicationId)
		{
			HttpClient client = new HttpClient();
			client.BaseAddress = new Uri(BASE_URL);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			var relativeUrl = string.Format("Applications/{0}/Package", applicationId);
			_installLogService.WriteEntry(string.Format("{0}{1}", BASE_URL, relativeUrl), true);
			var response = client.GetAsync(relativeUrl).Result;
			if (response.IsSuccessStatusCode)
			{
				var s = response.Content.ReadAsStreamAsync().Result;
				// The body is read as a JSON array of file entries.
				DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(IEnumerable<FileManifestResponse>));
				var files = ser.ReadObject(s) as IEnumerable<FileManifestResponse>;
				var applicationManifest = new ApplicationManifest();
				// Each entry passes through the implicit conversion, so destinations lose their
				// leading backslashes.
				applicationManifest.Files = FileManifestResponse.ToApplicationFileList(files);
				return applicationManifest;
			}
			else
			{
				_installLogService.WriteEntry(string.Format("Http Status Code {0}", response.StatusCode), true);
				return null;
			}
		}

		/// <summary>
		/// Gets the file.
		/// </summary>
		/// <param name="fileId">The file id.</param>
		public byte[] GetFile(string applicationId, string fileId)
		{
			HttpClient client = new HttpClient();
			client.BaseAddress = new Uri(BASE_URL);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			// Encoding keeps the id a single path segment, e.g. a space becomes + and a slash %2f.
			var fid = HttpUtility.UrlEncode(fileId);
			var relativeUrl = string.Format("Applications/{0}/File/{1}/", applicationId, fid);
			_installLogService.WriteEntry(string.Format("{0}{1}", BASE_URL, relativeUrl), true);
			var response = client.GetAsync(relativeUrl).Result;
			if (response.IsSuccessStatusCode)
			{
				// Returns the body as received; this method checks no signature.
				return response.Content.ReadAsByteArrayAsync().Result;
			}
			else
			{
				_installLogService.WriteEntry(string.Format("Http Status Code {0}", response.StatusCode), true);
				return null;
			}
		}
	}
}
