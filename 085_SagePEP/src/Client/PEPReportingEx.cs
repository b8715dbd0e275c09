using System;
using System.Runtime.InteropServices;

namespace Sage.PEP.Client
{
	/// <summary>
	///     Simple COM interface definition for client apps
	/// </summary>
	[Guid("7BC529B5-7172-4c07-AEB4-0D8B77EAB761"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IPEPClient
	{
		bool IsPEPGloballyDisabled();
		bool IsPEPStopped();
		void GloballyDisablePEP();
		void SetDefaults(uint maxUploadSize, int systemDataTimeout, int uploadTimeout);
		bool TestConnectivity();
		void SetApplicationID(string appID);
		void SetURL(string url);
		void SetTag1(string tag);
		void SetTag2(string tag);
		void SetCustomEnvironmentFields(string[] keys, string[] values);
		void AddCustomEnvironmentField(string key, string valueString);
		void AddApplicationDataField(string key, string valueString);
		string PreviewUpload();
		UploadResponse Upload();
		void Reset();
	}

	/// <summary>
	/// The values start at 0x80040200, a failure HRESULT with the ITF facility and codes from 0x200
	/// upward. This is the range conventionally reserved for custom COM errors, and it keeps them
	/// distinct from system-defined codes.
	/// </summary>
	[Guid("E87FC546-D610-4370-B011-7712CAA8CFA7"), ComVisible(true)]
	public enum PEPCOMErrorCode
	{
		GENERAL = unchecked((int)0x80040200),
		INVALID_DATA = unchecked((int)0x80040201),
		DATA_LOCKED = unchecked((int)0x80040202),
		CONNECTION = unchecked((int)0x80040203),
		SERVER = unchecked((int)0x80040204)
	}

	[Guid("F02CCC57-8A2D-4b44-8050-0F853FEC7452"), ComVisible(true)]
	public enum UploadResponse
	{
		/// <summary>
		/// API Call returned without error
		/// </summary>
		UPLOAD_OK,
		/// <summary>
		/// There was a problem with the formatting of the data.  This may be caused by certain secial characters within key names or values.
		/// </summary>
		UPLOAD_INVALID_FORMAT,
		/// <summary>
		/// The ApplicationID did not match any supported PEP instance.  
		/// </summary>
		UPLOAD_INVALID_APP,
		/// <summary>
		/// Internal server error.  PEP failed to connect to it's central repository database.  
		/// </summary>
		UPLOAD_DATABASE_ERROR,
		/// <summary>
		/// Received when your Application has been disabled due to abusive behavior.  For example, sending data at a faster rate then a satellite provider can accept.  
		/// </summary>
		UPLOAD_STOP_APP,
		/// <summary>
		/// Recieved when the entire data collection process has been shutdown.
		/// </summary>
		UPLOAD_GLOBAL_SHUTDOWN,
		/// <summary>
		/// Names of the later client version that Sage.Zenvato.PEP reads: Success is the same reply as UPLOAD_OK.
		/// </summary>
		Success = UPLOAD_OK,
		TrademarkRequest = UPLOAD_GLOBAL_SHUTDOWN + 1,
		VersionObsolete,
		PartnerDelistedFromHeader,
		VersionNotSpecifiedInHeader,
		ProductNotSpecifiedInHeader
	}
}
