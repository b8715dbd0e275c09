using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using Sage.Zenvato.CollectData.Common;

namespace Sage.Zenvato.CollectData
{
    #region BinaryDataConvUtil Class

    /// <summary>
    /// Utility class for reading and writing binary files used by the data collection.
    /// </summary>
    internal class BinaryDataConvUtil
    {
        #region Constants

        // Key length is 256 bits (32 bytes)
        private static byte[] m_AesKey = new byte[32]; // placeholder, exactly 256 bits
        private static byte[] m_AesIV = new byte[16]; // placeholder, exactly 128 bits
        private static string m_salt = "SALT_PLACEHOLDER"; // Don't reuse the same salt for another type of encryption

        #endregion

        #region AES methods

        /// <summary>
        /// Encrypts/Decrypts a text string using the AES cipher.
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="encrypt">true to encrypt and false to decrypt</param>
        /// <returns></returns>
        public static string StrCrypter_Aes(string inputStr, bool encrypt)
        {
            string results = string.Empty;

            if(encrypt)
            {
                results = Convert.ToBase64String(StrCrypter_AesArray(Convert.FromBase64String(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(inputStr))), encrypt));
            }
            else
            {
                byte[] originalArray = Convert.FromBase64String(Convert.ToBase64String(StrCrypter_AesArray(Convert.FromBase64String(inputStr), encrypt)));
                results = System.Text.Encoding.ASCII.GetString(originalArray);
            }
            return results;

        }

        /// <summary>
        /// Encrypts/Decrypts an array of bytes using the AES cipher.
        /// </summary>
        /// <param name="inputByte"></param>
        /// <param name="encrypt"></param>
        /// <returns></returns>
        public static byte[] StrCrypter_AesArray(byte[] inputByte, bool encrypt, Byte[] key, Byte[] iv)
        {
            MemoryStream objStreamMemory = new MemoryStream();
            Rijndael rijndael = Rijndael.Create();

            using (var cryptoStream = new CryptoStream(objStreamMemory,
                encrypt ? rijndael.CreateEncryptor(key, iv) : rijndael.CreateDecryptor(key, iv),
                CryptoStreamMode.Write))
            {
                cryptoStream.Write(inputByte, 0, inputByte.Length);
            } // Message is flushed and the cryptoStream is closed upon dispose.

            return objStreamMemory.ToArray();
        }

        public static byte[] StrCrypter_AesArray(byte[] inputByte, bool encrypt)
        {
            return StrCrypter_AesArray(inputByte, encrypt, m_AesKey, m_AesIV);
        }
        
        #endregion

        /// <summary>
        /// Generates a file containing binary data that was serialized and encrypted.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="filePathAndName"></param>
        public static void GenerateBin(object dataObject, string filePathAndName, string clientID)
        {
            try
            {
                using (FileStream writer = new FileStream(filePathAndName, FileMode.Create))
                {
                    MemoryStream mstream = new MemoryStream();
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    bf.Serialize(mstream, dataObject);

                    // Get binary stream and encrypt it
                    byte[] data = StrCrypter_AesArray(mstream.ToArray(), true, CreateClientID_AesKey(clientID), m_AesIV);
                    writer.Write(data, 0, data.Length);

                }
            }
            catch (Exception)
            {
                // Not catching any exceptions, just throwing it out so that the calling function will know how to handle it.
                throw;
            }
        }

        /// <summary>
        /// Retrieves data from the file, decrypts it, and deserializes the binary data.
        /// </summary>
        /// <param name="filePathAndName"></param>
        /// <returns></returns>
        public static object RetrieveData(string filePathAndName, string clientID)
        {
            object dataObject = null;

            try
            {
                using (FileStream writer = new FileStream(filePathAndName, FileMode.Open))
                {
                    BinaryReader file = new BinaryReader(writer);

                    // Get binary array, decrypt it, and put it into memory stream to deserialize
                    byte[] data = StrCrypter_AesArray(file.ReadBytes((int)writer.Length), false, CreateClientID_AesKey(clientID), m_AesIV);
                    file.Close();

                    MemoryStream mstream = new MemoryStream(data);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Binder = new CollectDataBinder();

                    // Deserialize the object
                    dataObject = bf.Deserialize(mstream);
                }
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                dataObject = null;
                throw;
            }

            return dataObject;
        }

        /// <summary>
        /// Lets a data file name only the collected data types and lists of them; any other type
        /// fails the read as a SerializationException.
        /// </summary>
        private sealed class CollectDataBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                System.Reflection.Assembly dataAssembly = typeof(CollectData.WebService.Data.CollectData.IWebServiceData).Assembly;
                if (type == null || !(type.Assembly == dataAssembly || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments()[0].Assembly == dataAssembly)))
                {
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type in data file: " + typeName);
                }
                return type;
            }
        }

        /// <summary>
        /// Encrypts the given data using AES.
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Encrypt_Data(string clientID, byte[] data)
        {
            return StrCrypter_AesArray(data, true, CreateClientID_AesKey(clientID), m_AesIV);
        }

        /// <summary>
        /// Encrypts the AES key and AES IV.  These encrypted values will be sent to the web service.  This
        /// allows the server side to keep the original key and IV in a secure location.
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="publicKeyString"></param>
        /// <param name="encrypted_AesKey"></param>
        /// <param name="encrypted_AesIV"></param>
        public static void Encrypt_AesIV(string clientID, string publicKeyString, out byte[] encrypted_AesKey, out byte[] encrypted_AesIV)
        {
            try
            {
                RSACryptoServiceProvider csp = new RSACryptoServiceProvider();

                csp.FromXmlString(publicKeyString);

                byte[] modifiedAesKey = CreateClientID_AesKey(clientID);

                encrypted_AesKey = csp.Encrypt(modifiedAesKey, true);
                encrypted_AesIV = csp.Encrypt(m_AesIV, true);
            }
            catch (CryptographicException)
            {
                encrypted_AesKey = null;
                encrypted_AesIV = null;
            }
        }

        private static byte[] CreateClientID_AesKey(string clientID)
        {
            if (clientID == null || clientID.Length <= 0)
            {
                return m_AesKey;
            }
            char[] modifiedSaltArray = (m_salt + clientID).ToCharArray();

            byte[] modifiedSalt = new byte[modifiedSaltArray.Length];

            for(int index = 0; index < modifiedSaltArray.Length; index++)
            {
                modifiedSalt[index] = (byte)modifiedSaltArray[index];
            }

            try
            {
                return SHA256.Create().ComputeHash(modifiedSalt);
            }
            catch(Exception)
            {
                return m_AesKey; // Should Never Get Here
            }
        }
    }

    #endregion

    #region CollectDataInteropUtil Class

    /// <summary>
    /// Class responsible for attaching to event handlers inside the business logic layer
    /// When we are running against the business layer, we must attach to these events so 
    /// that the noncached singletons will be purged when a company is closed
    /// </summary>
    public static class CollectDataInteropUtil
    {
        /// <summary>
        /// Method responsible for attaching to event handler(s) that the data collection system
        /// needs to be notified about.
        /// This method should ONLY be called from a launch point in the data collection system
        /// that is executing from the business logic layer (such as CollectDataManager/CollectPayrollDataManager)
        /// </summary>
        public static void AttachToAppEvents()
        {
            Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CompanyClosed += new Sage.Zenvato.BusinessLogic.CompanyClosedEventHandler(Instance_CompanyClosed);
        }

        /// <summary>
        /// Purge all non cached singletons in the data collect system
        /// </summary>
        private static void PurgeSingletonsOnCompanyClosed()
        {
            CollectPayrollTransactionDataManager.PurgeSingletonOnCompanyClosed();
            TransactionSummaryInstDataManager.PurgeSingletonOnCompanyClosed();
            CollectSanMeterDataManager.PurgeSingletonOnCompanyClosed();
            CollectUserErrorDataManager.PurgeSingletonOnCompanyClosed();
            CollectDataFeatureSwitchManager.PurgeSingletonOnCompanyClosed();
            CollectDataKeyService.PurgeSingletonOnCompanyClosed();
        }

        /// <summary>
        /// Event Handler for when a company closes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Instance_CompanyClosed(object sender, EventArgs e)
        {
            PurgeSingletonsOnCompanyClosed();
        }
    }

    #endregion

    #region CollectDataKeyService Class

    public class CollectDataKeyService
    {
        #region Fields

        /// <summary>
        /// field to retain the unique static instance of this class.
        /// </summary>
        private static CollectDataKeyService m_keyService = null;


         private string m_key = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// construct a new CollectDataKeyService
        /// </summary>
        private CollectDataKeyService()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// property to Get the Static instance of the CollectDataKeyService class.
        /// </summary>
        /// <value> Static instance of the CollectDataKeyService class.</value>
        public static CollectDataKeyService KeyServiceInstance
        {
            get
            {
                if (m_keyService == null)
                {
                    m_keyService = new CollectDataKeyService();
                }

                return m_keyService;
            }
        }

        public string CollectDataKey
        {
            get { return m_key; }
            set { m_key = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method should be called when the company has been closed, used to release the singletons
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            m_keyService = null;
        }

        #region KeyAvailable
        /// <summary>
        ///  Validates if a key is available for the service.
        /// </summary>
        /// <returns> true if a key is available.</returns>
        public bool KeyAvailable()
        {
            return (!string.IsNullOrEmpty(CollectDataKey));
        }

        #endregion

        #endregion
    }

    #endregion

    #region WebServiceDataManager Class

    public abstract class WebServiceDataManager
    {
        #region Constants
        /// <summary>
        /// Constant that contains the default number of parameters for a client method.
        /// </summary>
        public const int numberOfParameters = 2;

        /// <summary>
        /// Default index of the transactions/payroll transactions parameter.
        /// </summary>
        public const int DefaultTransactionsParameterIndex = 0;
        #endregion

        #region Fields

        /// <summary>
        /// Worker thread
        /// </summary>
        protected IUploadProcess m_uploadManager;

        /// <summary>
        /// List of data for upload
        /// </summary>
        private List<ICollectDataModelList> m_dataModelForUpload;

        #endregion

        #region Properties


        /// <summary>
        /// Data Model For Upload
        /// </summary>
        protected virtual ICollectDataModelList DataModelForUpload
        {
            get
            {
                return GetDataModelForUploadByIndex(DefaultTransactionsParameterIndex);
            }
            set
            {
                SetDataModelForUploadbyIndex(DefaultTransactionsParameterIndex, value);
            }
        }


        /// <summary>
        /// UploadManager
        /// </summary>
        protected IUploadProcess UploadManager
        {
            get
            {
                if (m_uploadManager == null)
                {
                    m_uploadManager = CreateUploadManager();
                }
                return m_uploadManager;
            }
        }

        /// <summary>
        /// Indicates how many different parameters the WCF call should expect.  For now the default is 2.
        /// </summary>
        public virtual int NumberOfUploadData
        {
            get
            {
                return numberOfParameters;
            }
        }

        /// <summary>
        /// The max size chunk of data to upload at a time.
        /// Manager implementors must be able to acquire this during PrepDataForUpload().
        /// Until the data model object is incorporated, this size is tranformed into the
        /// the max number of data objects in a data chunk.
        /// </summary>
        public virtual int MaximumDataChunkSize
        {
            get
            {
                return 50;
            }
        }

        #endregion

        #region Constructors

        static WebServiceDataManager()
        {
            CollectDataInteropUtil.AttachToAppEvents();
        }

        #endregion

        #region Abstracts

        protected abstract IUploadProcess CreateUploadManager();
        protected abstract void ReadDataForUpload();
        protected abstract void UploadDataToServer();
        public abstract void HandleUploadResult(object result);

        #endregion

        #region Methods

        /// <summary>
        /// Initializer for the m_dataModelForUpload field.  In this case the field will be filled in
        /// with an array of low entrys.
        /// </summary>
        private void InitializeDataModelForUpload()
        {
            m_dataModelForUpload = new List<ICollectDataModelList>();

            for (int data = 0; data < NumberOfUploadData; data++)
            {
                m_dataModelForUpload.Add(null);
            }
        }

        /// <summary>
        /// Indicates that data is ready to be uploaded
        /// </summary>
        /// <returns></returns>
        protected bool IsDataReadyToUpload()
        {
            if (DataModelForUpload == null)
            {
                return false;
            }
            if (!DataModelForUpload.HasData)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method that controls running the upload thread
        /// </summary>
        protected void StartUploadThread()
        {
            UploadManager.Start();
        }

        /// <summary>
        /// Method to determine if the upload thread is already running
        /// </summary>
        /// <returns></returns>
        protected bool IsUploadThreadBusy()
        {
            return UploadManager.IsThreadBusy();
        }

        /// <summary>
        /// Retrieves the data to be uploaded by index.  If the list has not been initialized, create the list.  
        /// If the index is out of bounds, return null.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected ICollectDataModelList GetDataModelForUploadByIndex(int index)
        {
            if (index < 0)
            {
                return null;
            }

            if (m_dataModelForUpload == null)
            {
                InitializeDataModelForUpload();
            }
            if (index >= m_dataModelForUpload.Count)
            {
                return null;
            }

            return m_dataModelForUpload[index];
        }

        /// <summary>
        /// Sets the data to be uploaded by index.  If the list has not been initialized, create the list.  
        /// If the index is out of bounds, do not set the data.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected void SetDataModelForUploadbyIndex(int index, ICollectDataModelList data)
        {
            if (m_dataModelForUpload == null)
            {
                InitializeDataModelForUpload();
            }

            if (index >= m_dataModelForUpload.Count)
            {
                return;
            }

            m_dataModelForUpload[index] = data;
        }

        #region GetDataForUpload

        /// <summary>
        /// Executes GetData on the data model for upload.
        /// </summary>
        /// <returns>DataModel.GetData</returns>
        public CollectData.WebService.Data.CollectData.IWebServiceData GetDataForUpload()
        {
            if (DataModelForUpload == null)
            {
                return null;
            }

            return DataModelForUpload.GetData();
        }

        /// <summary>
        /// Performs GetData on the data model for the designated index.  If nothing is found return null.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>GetData result or null</returns>
        public CollectData.WebService.Data.CollectData.IWebServiceData GetDataForUploadByIndex(int index)
        {
            ICollectDataModelList datamodel = GetDataModelForUploadByIndex(index);

            if (datamodel == null)
            {
                return null;
            }
            return datamodel.GetData();
        }

        #endregion

        public virtual int HandleUploadException(Exception ex)
        {
            // Transaction failed
            return -1;
        }

        /// <summary>
        /// This Method will prepare the data for upload.  The intent is that the method will 
        /// return the set of data that needs to be sent over the wire.  If a manager should not
        /// be sending data at the time the method is called, then null should be returned.
        /// </summary>
        /// <returns>The set of data to be sent to the server</returns>
        public virtual void PrepDataForUpload()
        {
        }
        #endregion
    }

    #endregion

    #region CollectDataFeatureSwitchManager Class
    public class CollectDataFeatureSwitchManager : WebServiceDataManager
    {
        #region Constants
        private static readonly TimeSpan S_STATUSUPDATEDELAY = new TimeSpan(1, 0, 0, 0); // 1 day
        #endregion

        #region Fields
        private static CollectDataFeatureSwitchManager m_collectDataFeatureSwitchManager = null;
        private bool m_IsCollectDataEnabled;
        #endregion

        #region Constructors
        protected CollectDataFeatureSwitchManager()
        {
            IsCollectDataEnabled = CollectionSettingManager.CollectData_IsOn();
            RefreshStatus();
        }
        #endregion

        #region Properties
        /// <summary>
        /// property to Get the Static instance of the CollectDataFeatureSwitchManager class.
        /// </summary>
        /// <value> Static instance of the CollectDataFeatureSwitchManager.</value>
        /// 
        public static CollectDataFeatureSwitchManager CollectDataFeatureSwitchManagerInstance
        {
            get
            {
                if (m_collectDataFeatureSwitchManager == null)
                {
                    m_collectDataFeatureSwitchManager = new CollectDataFeatureSwitchManager();
                }

                return m_collectDataFeatureSwitchManager;
            }
        }

        /// <summary>
        /// Flag used to indicate that the data collection service is on
        /// </summary>
        public bool IsCollectDataEnabled
        {
            get
            {
                RefreshStatus();
                return m_IsCollectDataEnabled;
            }
            set
            {
                m_IsCollectDataEnabled = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This method should be called when the company has been closed, used to release the singletons
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            m_collectDataFeatureSwitchManager = null;
        }

        public override void HandleUploadResult(object result)
        {
            // Check Result
            if (!(result is int))
            {
                return;
            }

            if (InternetSupport.IsConnectedToInternet())
            {
                int gotResult = (int)result;
                switch (gotResult)
                {
                    case 1: // Enabled
                        IsCollectDataEnabled = true;
                        break;

                    case 0: // Disabled normally
                        IsCollectDataEnabled = false;
                        break;
                }
            }
            CollectionSettingManager.CollectData_SetStatus(IsCollectDataEnabled);
        }

        public void GetCollectDataFeatureSwitchStatus()
        {
            if (InternetSupport.IsConnectedToInternet())
            {
                UploadDataToServer();
            }
        }

        protected override void ReadDataForUpload()
        {
        }

        /// <summary>
        /// Method responsible for starting the upload thread
        /// </summary>
        protected override void UploadDataToServer()
        {
            if (IsUploadThreadBusy())
            {
                return;
            }

            ReadDataForUpload();
            StartUploadThread();

            return;
        }
        #endregion

        #region CreateUploadManager
        /// <summary>
        /// Perform creation of a new IUploadProcess
        /// </summary>
        /// <returns></returns>
        protected override IUploadProcess CreateUploadManager()
        {
            return new UploadCollectDataFeatureSwitchThread(this);
        }
        #endregion

        #region RefreshStatus
        /// <summary>
        /// Method to refresh the status
        /// </summary>
        private void RefreshStatus()
        {
            TimeSpan diff = DateTime.Now - CollectionSettingManager.LastStatusQuery;
            if (diff.Duration() > S_STATUSUPDATEDELAY)
            {
                GetCollectDataFeatureSwitchStatus();
                CollectionSettingManager.LastStatusQuery = DateTime.Now;
            }
        }
        #endregion
    }
    #endregion

    #region CollectDataManager Base Class
    public abstract class CollectDataManager : WebServiceDataManager
    {
        #region Fields
        /// <summary>
        /// Data collection model
        /// </summary>
        private ICollectDataModelList m_dataModel;

        /// <summary>
        /// Session count
        /// </summary>
        private int m_sessionCount;

        /// <summary>
        /// Sync object
        /// </summary>
        protected object m_lockObj;

        private bool m_binaryFileDeleted;

        #endregion

        #region Properties

        #region File/folder properties

        /// <summary>
        /// The name of the SS# encrypted file name
        /// </summary>
        protected abstract string OldDataFileName { get; }

        /// <summary>
        /// The name of the SS# unencrypted file name
        /// </summary>
        protected abstract string DataFileName { get; }

        /// <summary>
        /// DataFilePathAndName.
        /// </summary>
        protected string DataFilePathAndName
        {
            get { return BinaryFileFolder + @"\" + DataFileName; }
        }
        #endregion

        #region File methods

        protected abstract ICollectDataModelList CreateDataModel();

        protected abstract ICollectDataModelList CreateDataModel(object data);

        #endregion

        #region Sync object
        /// <summary>
        /// Create sync object
        /// </summary>
        protected object Lock
        {
            get
            {
                if (m_lockObj == null)
                {
                    m_lockObj = new object();
                }
                return m_lockObj;
            }
        }
        #endregion

        #region Data model property

        /// <summary>
        /// Property will create data model is the data model is null.
        /// and return data model.
        /// </summary>
        protected ICollectDataModelList DataModel
        {
            get
            {
                if (m_dataModel == null)
                {
                    m_dataModel = CreateDataModel();
                }
                return m_dataModel;
            }
        }
        #endregion

        #region Access to data collection filename and folder

        protected abstract ErrorDataModel.FeatureType GetErrorFeatureType();

        /// <summary>
        /// Gets root folder for binary download file from system
        /// </summary>
        protected string BinaryFileRootFolder
        {
            get
            {
                string documentDir = string.Empty;
                FileManager.GetOnlySharedDocsFolder(ref documentDir);
                documentDir += @"\Northwind Works\Northwind Ledger\" + @"US\";
                return documentDir;
            }
        }

        protected string BinaryFileFolder
        {
            get
            {
                return BinaryFileRootFolder + InstanceData.ProductYear;
            }
        }

        protected bool BinaryFileWasCreated
        {
            get
            {
                using (Sage.Zenvato.Common.MachineUserPreferences machineUserPreferences = new Sage.Zenvato.Common.MachineUserPreferences())
                {
                    machineUserPreferences.SetCurrentKey(Sage.Zenvato.Common.RegistryRootEnum.LocalMachine,
                        Sage.Zenvato.Common.PreferenceGroup.CollectData,
                        Sage.Zenvato.Common.RegistryOpenMode.Read);

                    return ((machineUserPreferences.GetValue(Sage.Zenvato.Common.Preference.CollectData_FileCreated_int,
                        CollectDataRegistryKeyDefaultValue) & BinaryFileCreatedFlag) == BinaryFileCreatedFlag);
                }
            }
        }

        protected int BinaryFileCreatedFlag
        {
            get
            {
                return 1 << ((int)(GetErrorFeatureType()));
            }
        }

        protected bool BinaryFileWasDeleted
        {
            get
            {
                return m_binaryFileDeleted;
            }

            set
            {
                m_binaryFileDeleted = value;
            }
        }

        #endregion

        protected virtual bool CanCollectErrorData
        {
            get
            {
                return true;
            }
        }

        internal CollectData.Common.Sage50InstanceData InstanceData
        {
            get;
            set;
        }

        private int CollectDataRegistryKeyDefaultValue
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Responsible for starting a collection session
        /// </summary>
        public void StartCollectDataSession()
        {
            StartCollectDataSessionInternal(new CollectData.Common.Sage50InstanceData());
        }

        /// <summary>
        /// Responsible for starting a collection session
        /// </summary>
        /// <param name="instanceData">Sage50InstanceData</param>
        public void StartCollectDataSession(CollectData.Common.Sage50InstanceData instanceData)
        {
            StartCollectDataSessionInternal(instanceData);
        }

        /// <summary>
        /// Responsible for starting a collection session
        /// </summary>
        /// <param name="serialNumber">Serial Number</param>
        /// <param name="isProductActivated">Is Product Activated</param>
        /// <param name="marketingProductNumber">MK Product Id</param>
        /// <param name="productType">Product Type</param>
        /// <param name="seatCount">Seat Count</param>
        /// <param name="minorRelease">Minor Release</param>
        /// <param name="isEducational">Is Educational</param>
        /// <param name="isBetaUser">Is Beta User</param>
        /// <param name="isTrial">Is Trial</param>
        public void StartCollectDataSession(string serialNumber,
            String customerID,
            bool isProductActivated,
            string marketingProductNumber,
            int productType,
            int seatCount,
            int minorRelease,
            bool isEducational,
            bool isBetaUser,
            int salesChannel,
            bool isTrial,
            Guid companyGuid,
            bool isSampleCompany,
            string companyName,
            string companyFEIN,
            string companyStreet1,
            string companyStreet2,
            string companyCity,
            string companyProvState,
            string companyCountry,
            string companyPostalZip,
            string sageIDToken
            )
        {
            StartCollectDataSessionInternal
                (new CollectData.Common.Sage50InstanceData(serialNumber,
                    customerID,
                    isProductActivated,
                    marketingProductNumber,
                    productType,
                    seatCount,
                    minorRelease,
                    isEducational,
                    isBetaUser,
                    salesChannel,
                    isTrial,
                    companyGuid,
                    isSampleCompany,
                    companyName,
                    companyFEIN,
                    companyStreet1,
                    companyStreet2,
                    companyCity,
                    companyProvState,
                    companyCountry,
                    companyPostalZip,
                    sageIDToken
                    )
                );
        }

        public void EndCollectDataSession()
        {
            // Only clean up data model if collection was started
            if (InstanceData == null)
            {
                return;
            }

            // Sanity protection
            if (m_sessionCount > 0)
            {
                // Decrease count
                m_sessionCount--;
            }

            // Try to upload data after sessions count is zero
            if (m_sessionCount <= 0)
            {
                UploadDataToServer();
            }

            if (CanCollectErrorData)
            {
                CollectUserErrorDataManager.CollectUserErrorDataManagerInstance.EndCollectDataSession();
            }
        }

        // Only return true or false if the data value collected are valid, or it's just this need not to collect
        // if data is invalid, just return FALSE
        public bool WriteDataToLocalComputer()
        {
            // assume nothing's wrong, write data
            bool isValidResult = true;

            lock (Lock)
            {
                if (CanCollectData())
                {
                    // Add data to message list
                    isValidResult = AddDataToBinaryFile();
                }
            }

            return isValidResult;
        }

        public override void HandleUploadResult(object result)
        {
            // Check Result
            if (!(result is int))
            {
                return;
            }

            int gotResult = (int)result;
            switch (gotResult)
            {
                case -2:
                case -1:
                    // If result is not okay, handle the failed upload
                    HandleFailedUpload();
                    break;

                case 0:
                case 1:
                    // The server took the data, remove the sent data
                    HandleSuccessUpload();
                    break;
            }
        }

        public override int HandleUploadException(Exception ex)
        {
            CollectErrorData(InstanceData, ErrorDataModel.ErrorType.Upload, ex.Message);

            return base.HandleUploadException(ex);
        }

        internal bool IsCollecting
        {
            get
            {
                return (InstanceData != null && m_sessionCount > 0);
            }
        }

        #endregion

        protected void StartCollectDataSessionInternal(CollectData.Common.Sage50InstanceData instancedata)
        {
            InstanceData = instancedata;
            if (m_dataModel == null)
            {
                m_dataModel = CreateDataModel();
            }
            m_sessionCount++;

            if (CanCollectErrorData)
            {
                CollectUserErrorDataManager.CollectUserErrorDataManagerInstance.StartCollectDataSession(InstanceData);
            }
        }

        protected virtual void HandleSuccessUpload()
        {
        }

        protected virtual void HandleFailedUpload()
        {
        }

        /// <summary>
        /// Add and store new data to local file to backup, and sort download list for upload
        /// </summary>
        /// <returns></returns>
        protected override void UploadDataToServer()
        {
            if (!CanCollectData() || IsUploadThreadBusy())
            {
                return;
            }

            WriteDataToLocalComputer();
            ReadDataForUpload();
            if (!IsDataReadyToUpload())
            {
                return;
            }

            if (!ValidateCollectDataModel())
            {
                return;
            }

            StartUploadThread();
        }

        /// <summary>
        /// Virtual method to incorporate new data collection models
        /// </summary>
        protected virtual bool AddDataToBinaryFile()
        {
            if (!CanCollectData())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Virtual method to incorporate new data collection models
        /// </summary>
        protected virtual bool ValidateCollectDataModel()
        {
            if (DataModelForUpload == null)
            {
                return false;
            }

            return DataModelForUpload.ValidateModelData();
        }

        /// <summary>
        /// Generates the file if needed
        /// </summary>
        /// <returns></returns>
        protected bool CreateDataFile(CollectData.WebService.Data.CollectData.IWebServiceData data)
        {
            if (!CanCollectData())
            {
                return false;
            }

            return GenerateBinaryFile(data);
        }

        /// <summary>
        /// Check binary file exists or not
        /// </summary>
        /// <returns>a value indicating whether the file was created</returns>
        protected bool CheckBinaryFileCreated()
        {
            return FileManager.IsFileExists(DataFilePathAndName);
        }

        /// <summary>
        /// Indicates whether we can collect data
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanCollectData()
        {
            if (!CollectDataFeatureSwitchManager.CollectDataFeatureSwitchManagerInstance.IsCollectDataEnabled)
            {
                return false;
            }

            if (InstanceData == null)
            {
                return false;
            }

            if (UnitTestDetector.IsInUnitTest)
            {
                return false;
            }

            if (!InstanceData.IsKeycodeEntered)
            {
                return false;
            }

            if (InstanceData.IsBetaUser)
            {
                return false;
            }

            if (InstanceData.IsEducationFlavor || InstanceData.IsTrialEdition)
            {
                return false;
            }

            if (InstanceData.IsInternalUser)
            {
                if (!CollectDataWebService.RequestRedirected && CollectDataWebService.TokenRequestRedirected)
                {
                    return false;
                }
            }

            if (string.IsNullOrEmpty(InstanceData.AtlasCustomerId))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Generate binary data file
        /// </summary>
        /// <returns></returns>
        protected bool GenerateBinaryFile(CollectData.WebService.Data.CollectData.IWebServiceData data)
        {
            try
            {
                // Only write binary file if keycode has been authenticated
                if (string.IsNullOrEmpty(InstanceData.AtlasCustomerId))
                {
                    return false;
                }

                // Make sure data collection folder exists
                if (!System.IO.Directory.Exists(BinaryFileFolder))
                {
                    System.IO.Directory.CreateDirectory(BinaryFileFolder);
                }

                // Make sure data collection folder is hidden
                System.IO.DirectoryInfo collectionFolder = new System.IO.DirectoryInfo(BinaryFileRootFolder);
                if (!collectionFolder.Attributes.HasFlag(System.IO.FileAttributes.Hidden))   // .NET 4 onwards
                {
                    collectionFolder.Attributes |= System.IO.FileAttributes.Hidden;
                }

                // check to see if file exists
                CheckBinaryFileCreated();

                // Set file to normal before writing
                FileManager.SetNormalFileAttribute(DataFilePathAndName);

                // Generate encrypted binary
                BinaryDataConvUtil.GenerateBin(data, DataFilePathAndName, InstanceData.AtlasCustomerId);

                // Encrypted file, set it to hidden
                FileManager.SetHiddenFileAttribute(DataFilePathAndName);

                // Mark that the binary file was created
                MarkBinaryFileCreated();

                return true;
            }
            catch (Exception ex)
            {
                // Collecet error data
                CollectErrorData(InstanceData, ErrorDataModel.ErrorType.WriteFile, ex.Message);
            }
            return false;
        }

        protected object GetDataFromLocalComputer()
        {
            ErrorDataModel.ErrorType? error;
            return GetDataFromLocalComputer(out error);
        }

        /// <summary>
        /// Retrive data from local hard drive.
        /// Returns local data array object
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        protected object GetDataFromLocalComputer(out Nullable<ErrorDataModel.ErrorType> error)
        {
            lock (Lock)
            {
                error = null;
                // Create a data array list
                object localData = null;
                if (CheckBinaryFileCreated())
                {
                    try
                    {
                        if (string.IsNullOrEmpty(InstanceData.AtlasCustomerId))
                        {
                            return null;
                        }

                        // Set the file attribute to normal for reading
                        FileManager.SetNormalFileAttribute(DataFilePathAndName);

                        // Try to decrypt the data
                        localData = BinaryDataConvUtil.RetrieveData(DataFilePathAndName, InstanceData.AtlasCustomerId);

                        // Set it back to hidden, incase there is no upload sessions
                        FileManager.SetHiddenFileAttribute(DataFilePathAndName);
                    }
                    catch (Exception ex)
                    {
                        CollectErrorData(InstanceData, ErrorDataModel.ErrorType.ReadFile, ex.Message);
                        error = ErrorDataModel.ErrorType.ReadFile;
                    }
                }
                else if (BinaryFileWasCreated)
                {
                    CollectErrorData(InstanceData, ErrorDataModel.ErrorType.BinaryFileRemoved, string.Empty);
                    BinaryFileWasDeleted = true;
                    error = ErrorDataModel.ErrorType.BinaryFileRemoved;
                }

                return localData;
            }
        }

        protected void CollectErrorData(CollectData.Common.Sage50InstanceData inst, ErrorDataModel.ErrorType errorType, string message)
        {
            if (CanCollectErrorData)
            {
                LogHelper.LogError(string.Format("CollectDataError Class:{0} / ErrorType:{1} / Message:{2}", GetType().Name, errorType.ToString(), message));
                CollectUserErrorDataManager.CollectUserErrorDataManagerInstance.AddUserErrorData(inst, errorType, message);
            }
        }

        /// <summary>
        /// Specifies that the binary file has been created.
        /// </summary>
        protected virtual void MarkBinaryFileCreated()
        {
            using (Sage.Zenvato.Common.MachineUserPreferences machineUserPreferences = new Sage.Zenvato.Common.MachineUserPreferences())
            {
                machineUserPreferences.SetCurrentKey(Sage.Zenvato.Common.RegistryRootEnum.LocalMachine,
                    Sage.Zenvato.Common.PreferenceGroup.CollectData,
                    Sage.Zenvato.Common.RegistryOpenMode.Write);

                int value = machineUserPreferences.GetValue(Sage.Zenvato.Common.Preference.CollectData_FileCreated_int,
                            CollectDataRegistryKeyDefaultValue);
                value |= BinaryFileCreatedFlag;
                machineUserPreferences.SetValue(Sage.Zenvato.Common.Preference.CollectData_FileCreated_int,
                    value);
            }
        }
    }
    #endregion

    #region CollectPayrollDataManager
    public abstract class CollectPayrollDataManager : CollectDataManager
    {
        #region Constants
        /// <summary>
        /// Index of the PPU payroll transactions parameter.
        /// </summary>
        public const int PPUPayrollTransactionsParameterIndex = 1;
        #endregion

        #region Overrides of WebServiceDataManager

        protected override void HandleSuccessUpload()
        {
            // Create a new empty list for binary file
            PayrollDataModelList newpayrollDataModelList = CreateDataModel(GetDataFromLocalComputer() as CollectData.WebService.Data.PayrollDataList) as PayrollDataModelList;

            PayrollDataModelList dataModel = DataModel as PayrollDataModelList;

            // Make sure the original data model list is not empty
            PayrollDataModelList dataModelForUpload = DataModelForUpload as PayrollDataModelList;
            if (dataModelForUpload == null)
            {
                return;
            }

            // Find last sent data
            CollectData.WebService.Data.PayrollDataList localDataArray = GetDataForUpload() as CollectData.WebService.Data.PayrollDataList;
            if (localDataArray == null)
            {
                return;
            }

            // Remove the sent data from client's collected list
            dataModel.RemoveDataModelList(dataModelForUpload);

            // Remove the sent data from client's collected list
            newpayrollDataModelList.RemoveDataModelList(dataModelForUpload);

            // Generate new list to client's local binary file
            CreateDataFile(newpayrollDataModelList.GetData());

            // Finally, clear the data of upload list
            dataModelForUpload.ClearData();
        }

        protected override bool CanCollectData()
        {
            if (!base.CanCollectData())
            {
                return false;
            }

            if (InstanceData.IsSampleCompany)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Newly grabbed payroll transaction data should also be added to local binary file
        /// </summary>
        protected override bool AddDataToBinaryFile()
        {
            if (!base.AddDataToBinaryFile())
            {
                return false;
            }

            // Read local data array from computer
            Nullable<ErrorDataModel.ErrorType> error = null;

            // Get the currently-collected data (which has not yet been uploaded or saved)
            PayrollDataModelList currentlyCollectedData = DataModel as PayrollDataModelList;
            if (!currentlyCollectedData.HasData)
            {
                // No currently-collected data; return succcessful
                return true;
            }

            // Get the data from the binary file
            CollectData.WebService.Data.PayrollDataList localData = GetDataFromLocalComputer(out error) as CollectData.WebService.Data.PayrollDataList;

            // If the data from the binary file could not be gotten, create an empty list
            if (localData == null)
            {
                localData = new CollectData.WebService.Data.PayrollDataList();
            }

            if (error != null)
            {
                // There was an error in reading from the binary file - need to set flag to rebuild
                CollectPayrollTransactionDataManager.CollectPayrollTransactionDataManagerInstance.RebuildRequired = true;
            }
            else
            {
                // Verify the database is valid to support rebuild
                // Set flag to indicate the rebuild is/isn't needed
                CollectPayrollTransactionDataManager.CollectPayrollTransactionDataManagerInstance.CheckRebuild();
            }

            // Create a new data list that will contain the
            // current and the newly collected data, sorted
            // by process date
            PayrollDataModelList newRecordList = CreateDataModel(localData) as PayrollDataModelList;
            newRecordList.AddDataModelList(currentlyCollectedData);
            newRecordList.SortListByProcessDate();

            // Add the new data to binary file
            return CreateDataFile(newRecordList.GetData());
        }

        /// <summary>
        /// Virtual method that adds the current collected data to the manager for
        /// outgoing processing to the server.
        /// </summary>
        protected void AddDataToManager(PayrollDataModel dataModel)
        {
            if (dataModel == null)
            {
                return;
            }
            ((PayrollDataModelList)DataModel).AddDataModel(dataModel);
        }

        /// <summary>
        /// Prepare and sort data for upload
        /// </summary>
        protected override void ReadDataForUpload()
        {
            // Read available local data array from computer
            CollectData.WebService.Data.PayrollDataList localData = GetDataFromLocalComputer() as CollectData.WebService.Data.PayrollDataList;

            // Get currently collected records
            PayrollDataModelList payrollDataList = DataModel as PayrollDataModelList;

            // Sanity check, if both are empty list, then simply return
            if (localData == null && !payrollDataList.HasData)
            {
                return;
            }

            // Combine local data and available data
            PayrollDataModelList payrollDataModelList = CreateDataModel(localData) as PayrollDataModelList;
            payrollDataModelList.AddDataModelList(payrollDataList);

            // Add data to be uploaded
            DataModelForUpload = payrollDataModelList;
        }

        #endregion
    }
    #endregion
}
