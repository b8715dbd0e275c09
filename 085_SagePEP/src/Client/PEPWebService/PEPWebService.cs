using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Sage.PEP.Client.PEPWebService
{
	[GeneratedCode("System.Web.Services", "2.0.50727.3053")]
	public delegate void TestConnectionCompletedEventHandler(object sender, TestConnectionCompletedEventArgs e);

	[GeneratedCode("System.Web.Services", "2.0.50727.3053")]
	public delegate void UploadDataCompletedEventHandler(object sender, UploadDataCompletedEventArgs e);

	[Serializable]
	[GeneratedCode("System.Xml", "2.0.50727.3082")]
	[XmlType(Namespace = "http://na.pep.services.example/")]
	public enum UploadResponse
	{
		UPLOAD_OK,
		UPLOAD_INVALID_FORMAT,
		UPLOAD_INVALID_APP,
		UPLOAD_DATABASE_ERROR,
		UPLOAD_STOP_APP,
		UPLOAD_GLOBAL_SHUTDOWN
	}
}
