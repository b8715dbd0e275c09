/*
 * Holds the service's available-update response and turns it into a DeploymentManifest judged
 * against the caller's installed version.
 */
namespace ZenroFen.Models
{
	using TordalorAppDeployModels;
	using System;

	public class DeploymentManifestResponse
	{
		public string ID { get; set; }
		public string Name { get; set; }
		public string MinimumVersion { get; set; }
		public string CurrentVersion { get; set; }
		public string Uri { get; set; }
		public Digest SignedPackageDigest { get; set; }
		public string EntryPoint { get; set; }
		public string ReleaseNotes { get; set; }

		/// <summary>
		/// All three strings go through System.Version, which throws on null or malformed text.
		/// Example: installed 1.2, current 1.3, minimum 1.3 gives UpdateAvailable and
		/// UpdateRequired both true; installed 1.3 gives both false.
		/// </summary>
		public DeploymentManifest ToDeploymentMainfest(string version)
		{
			var v = new Version(version);
			var mv = new Version(this.MinimumVersion);
			var cv = new Version(this.CurrentVersion);

			DeploymentManifest dm = new DeploymentManifest();
			dm.ApplicationMainfestDigest = this.SignedPackageDigest.Value;
			dm.MinimumVersion = this.MinimumVersion;
			// Literal backslash-n sequences become Windows line breaks; null notes stay null.
			dm.ReleaseNotes = this.ReleaseNotes?.Replace(@"\n", "\r\n");
			dm.SigningCertificate = "";
			dm.Version = this.CurrentVersion;
			dm.UpdateAvailable = !v.Equals(cv);
			dm.UpdateRequired = (v < mv);
			dm.EntryPoint = this.EntryPoint;
			return dm;
		}
	}
}
