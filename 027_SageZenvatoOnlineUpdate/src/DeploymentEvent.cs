/*
 * Names the success or failure outcome of downloading and installing a deployment.
 */
namespace Sage.Zenvato.OnlineUpdate
{
	[System.Xml.Serialization.XmlTypeAttribute( Namespace="http://tempuri.org/")]
	public enum DeploymentEvent
	{
		None,

		SuccessfulDownload,

		FailedDownload,

		SuccessfulInstall,

		FailedInstall,

	}
}
