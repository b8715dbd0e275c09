/*
 * Keeps OAuth refresh tokens in a per-user store and copies each one into a shared encrypted file
 * named after the current company folder. A process named "Sage.Zenvato.Network.DataCollector"
 * reads only from that shared copy. All other processes read from the user store and refresh the
 * shared copy on every read and store. Both stores are static, so every instance works on the pair
 * built by the most recent constructor.
 */
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage;
using Sage.Zenvato.DataTypes;
using System;
using System.Diagnostics;
using System.IO;

namespace Sage.Zenvato.BusinessLogic.CloudID
{
	public class SharedOAuthRefreshTokenStorage : IOAuthRefreshTokenStorageOverride
	{
		/// <summary>
		/// Reassigned by every constructor call, so creating a second instance switches all
		/// instances to the new locations.
		/// </summary>
		private static SharedEncryptedFileStorage SharedStorage;
		private static PersistentOAuthRefreshTokenStorage UserStorage;

        /// <summary>
        /// Relative path of the shared refresh token file for the current company,
        /// or null when no company path is known.
        /// </summary>
        private static string RDAKey
        {
            get
            {
                var companyPath = new RequestEventArgs<string>();
                OnRequestCurrentCompanyPath(null, companyPath);
                if (!string.IsNullOrEmpty(companyPath.Value))
                {
                    // Example: a company path of "C:\Data\Books1\" is trimmed to "C:\Data\Books1",
                    // reduced to "Books1", and gives the key "Books1\rda.dat".
                    return Path.Combine(Path.GetFileNameWithoutExtension(companyPath.Value.TrimEnd('\\')), "rda.dat");
                }
                else
                {
                    return null;
                }
            }
        }

        public static event EventHandler<RequestEventArgs<string>> RequestCurrentCompanyPath;

        public static bool IsSageNetworkProcess
        {
            get
            {
                return string.Equals("Sage.Zenvato.Network.DataCollector", Process.GetCurrentProcess().ProcessName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public SharedOAuthRefreshTokenStorage(string primaryTokenStorageLocation, string sharedTokenStorageLocation)
		{
			SharedStorage = new SharedEncryptedFileStorage(sharedTokenStorageLocation);
			UserStorage = new PersistentOAuthRefreshTokenStorage(primaryTokenStorageLocation);

            // Each instance adds its own handler, so constructing several instances triggers the
            // shared-storage initialisation once per instance.
            CompanyContext.Instance.SageDriveReady += OnSageDriveReady;
        }

        public Token Read(string clientID, string scope, string audience, string storagePartition = null)
        {
            if(IsSageNetworkProcess)
            {
                // ReadToken returns null when there is no company path (null key) or when the file
                // is missing or empty.
                return SharedStorage.ReadToken(RDAKey);
            }
            else
            {
                // When no partition is given, the user store's own location is used as the
                // partition.
                var tok = UserStorage.Read(clientID, scope, audience, storagePartition ?? UserStorage.StorageLocation);
                // StoreValue does nothing for a null token or null key, so a missing token or
                // unknown company leaves any existing shared file in place.
                SharedStorage.StoreValue(RDAKey, tok);
                return tok;
            }
        }

        public void Store(Token refreshToken, string clientID, string scope, string audience, string storagePartition = null)
		{
			if (refreshToken != null)
			{
				UserStorage.Store(refreshToken, clientID, scope, audience, storagePartition);
				// Unlike Read, this passes the partition through unchanged, even when it is null.
				SharedStorage.StoreValue(RDAKey, refreshToken);
			}
		}

		public void Clear(string clientID, string scope, string audience, string storagePartition = null)
		{
			UserStorage.Clear(clientID, scope, audience, storagePartition);
			// Each access to RDAKey raises the company path request again; the check avoids
			// combining a null key into a path.
			if (RDAKey != null)
			{
				SharedStorage.DeleteValue(RDAKey);
			}
		}

		public void ClearAll(string clientID)
		{
			UserStorage.ClearAll(clientID);
			if (RDAKey != null)
			{
				SharedStorage.DeleteValue(RDAKey);
			}
		}

        protected static string OnRequestCurrentCompanyPath(object sender, RequestEventArgs<string> args)
        {
            RequestCurrentCompanyPath?.Invoke(sender, args);
            // Values supplied by event handlers win, and CompanyContext is used only when they
            // leave the value blank.
            if(string.IsNullOrWhiteSpace(args.Value) && !string.IsNullOrWhiteSpace(CompanyContext.Instance.CompanyDataPath))
            {
                args.Value = CompanyContext.Instance.CompanyDataPath;
            }
            return args.Value;
        }

        /// <summary>
        /// Initializes the shared refresh token storage once the drive is ready.
        /// </summary>
        private void OnSageDriveReady(object sender, EventArgs e)
        {
            CloudIdAuthClient.Instance.AuthModel.InitSharedRefreshTokenStorage();
        }
    }
}
