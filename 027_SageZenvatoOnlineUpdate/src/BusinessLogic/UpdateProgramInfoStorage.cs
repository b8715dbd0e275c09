using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using Sage.Zenvato.OnlineUpdate.Web;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Ssdp.Security.Client;


namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{

    public class UpdateProgramInfoStorage
    {
        #region Member fields

        const string XML_ROOT_STRING = @"<PAW_AutoUpdate xmlns:paw='urn:schemas-zenvato-com/paw8.02-datatypes' xmlns:xsi='http://www.w3.org/2000/10/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2000/10/XMLSchema-datatypes'> 
                            <Updates> </Updates>
                            </PAW_AutoUpdate>";
        private const int LAST_TWO_DIGITS_OF_YEAR_BEGIN_INDEX = 2;
        private static UpdateProgramInfoStorage m_Instance;

        //Constants for of UpdatesInfo.xml
        private const string XMLPAWAutoUpdateString = "PAW_AutoUpdate";
        private const string XMLUpdatesNodeString = "Updates";
        private const string XMLUpdateString = "Update";
        private const string XMLIDString = "ID";
        private const string XMLUpdateTypeString = "UpdateType";
        private const string XMLInstallerTypeString = "InstallerType";
        private const string XMLVersionString = "Version";
        private const string XMLImportanceString = "Importance";
        private const string XMLShortDescriptionString = "ShortDescription";
        private const string XMLLongDescriptionString = "LongDescription";
        private const string XMLDescriptionURLString = "DescriptionURL";
        private const string XMLDependencyString = "Dependency";
        private const string XMLURLString = "URL";
        private const string XMLFileSizeString = "FileSize";
        private const string XMLTaxUpdateString = "IsTaxUpdate";
        private const string XMLOnlineUpdateIDString = "OnlineUpdateID";
        private const string XMLRequiresPlanString = "RequiresPlan";
        private const string XMLDatabaseConversionString = "RequiresDatabaseConversion";
        private const string XMLRequiresAdminRightsString = "RequiresAdminRights";
        private const string XMLServerPatchString = "ServerPatch";

        private string m_OupawXMLFileName = string.Empty;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the UpdateProgramInfoStorage singleton.  Only one instance is allowed.
        /// </summary>
        public static UpdateProgramInfoStorage Instance
        {
            // Created lazily on first access, and the same instance is reused afterwards.
            get
            {
                if (m_Instance == null)
                    m_Instance = new UpdateProgramInfoStorage();

                return m_Instance;
            }
        }

        #endregion
       
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        private UpdateProgramInfoStorage()
        {}

        #endregion

        #region Public Methods

        /// <summary>
        /// Call this method to ensure the file is valid, and has the proper format
        /// </summary>
        /// <returns></returns>
        public bool ValidateUpdateProgramCollection()
        {
            // Checks the catalog file against the schema and the required-field rules, the same
            // checks run before reading.
            return (IsValidUpdatesFile(OupawXMLFileName));
        }

        /// <summary>
        /// Goes through the update collection, and returns filtered list of updates
        /// </summary>
        /// <param name="originalCollection"></param>
        /// <param name="filterType"></param>
        /// <returns>Returns a filtered list of update collection</returns>
        public UpdateProgramInfoCollection FilterSilentUpdatesCollection(
            UpdateProgramInfoCollection originalCollection,
            UpdateProgramInfoCollection.FilterExternalInstallerType filterType)
        {
            var filteredUpdateCollection = new UpdateProgramInfoCollection();

            foreach (UpdateProgramInfo update in originalCollection)
            {
                // Only updates the user is eligible for and that use an external installer are
                // considered.
                if (update.EligibleForUpdate
                    && update.InstallationType == UpdateProgramInfo.InstallerType.ExternalInstaller)
                {
                    bool updateIsValid = false;
                    // For any other filter type updateIsValid stays false, so nothing is added.
                    if (filterType == UpdateProgramInfoCollection.FilterExternalInstallerType.FilterForSilentDownload)
                    {
                        updateIsValid = update.IsValidOnlineUpdateForDownload();
                    }
                    else
                        if (filterType == UpdateProgramInfoCollection.FilterExternalInstallerType.FilterForSilentInstall)
                        {
                            updateIsValid = update.IsValidOnlineUpdateForInstall();
                        }

                    if (updateIsValid)
                        filteredUpdateCollection.Add(update);

                }
            }

            return filteredUpdateCollection;
        }

        /// <summary>
        /// This method would return the value of the element in the xml, most elements are required and we should not have to use this
        /// but for example SufixInstallationString is a true optional element.
        /// </summary>
        /// <param name="element">node to look into for the given child element</param>
        /// <param name="elementName">elementName to find</param>
        /// <returns></returns>
        private string GetOptionalElement(XElement element, string elementName)
        {
            string retVal = string.Empty;
            // A null element or an empty name returns an empty string instead of throwing.
            if (null == element || string.IsNullOrEmpty(elementName))
            {
                return retVal;
            }

            XElement retElement = element.Element(elementName);
            if (null != retElement)
            {
                string value = retElement.Value;
                // An empty element and an absent element both give an empty string, so callers
                // cannot tell them apart.
                if (null != value && string.Empty != value)
                {
                    retVal = value;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Moves from file oupaw01.xml into held in data collection of UpdatesInfo. This one should be fast, since we already know
        /// this file is okay to get the updates. Assuming this class is not reused more than once, we shouldn't worry about clearing
        /// collection.
        /// </summary>
        /// <param name="updatesCollection">An UpdateProgramInfoCollection will be fill with all needed data inside xml updates file.</param>
        public void ReadUpdatesCollection(UpdateProgramInfoCollection updatesCollection)
        {
            //Clear Collection, assuming updatesCollection will be pass by reference
            updatesCollection.Clear();
            //Check for file validations first
            if (IsValidUpdatesFile(OupawXMLFileName) == true)
            {
                //At this point assume we have a valid updates file
                XDocument doc = XDocument.Load(OupawXMLFileName);
                foreach (XElement element in doc.Descendants(XMLUpdateString))
                {
                    var programInfo = new UpdateProgramInfo();

                    //Read the xml file base on constant variables I previously created.
                    programInfo.ProgramName = element.Attribute(XMLIDString).Value;
                    UpdateProgramInfo.UpdateType updatetype = UpdateProgramInfo.UpdateType.MainProgram;
                    // If a value does not parse, the property keeps its default. Validation has
                    // already rejected such values.
                    if (UpdateProgramInfo.ParseXMLUpdateType(element.Attribute(XMLUpdateTypeString).Value, ref updatetype))
                    {
                        programInfo.OnlineUpdateType = updatetype;
                    }
                    UpdateProgramInfo.InstallerType installertype = UpdateProgramInfo.InstallerType.ExternalInstaller;
                    if (UpdateProgramInfo.ParseXMLInstallerType(element.Attribute(XMLInstallerTypeString).Value, ref installertype))
                    {
                        programInfo.InstallationType = installertype;
                    }

                    programInfo.ServerVersion = element.Descendants(XMLVersionString).First().Value;

                    string programName = programInfo.ProgramName;

                    // Installed tax products carry the year in their name, so the lookup uses the
                    // name rebuilt by GetTaxProgramName.
                    if (programInfo.OnlineUpdateType == UpdateProgramInfo.UpdateType.Tax)
                    {
                        programName = GetTaxProgramName(programInfo.ProgramName);
                    }
                    
                    InstalledProductInfo product = OnlineUpdateCore.Instance.InstalledProductsCollection.GetProductWithName(programName);

                    // When no matching product is installed, ClientVersion is left unset.
                    if (null != product)
                    {
                        programInfo.ClientVersion = product.ProductVersion;
                    }
                    
                    programInfo.Importance = int.Parse(element.Descendants(XMLImportanceString).First().Value);
                    programInfo.ShortDescription = element.Descendants(XMLShortDescriptionString).First().Value;
                    programInfo.LongDescription = element.Descendants(XMLLongDescriptionString).First().Value;
                    programInfo.DescriptionURL = element.Descendants(XMLDescriptionURLString).First().Value;           
        
                    programInfo.URL = element.Descendants(XMLURLString).First().Value;
                    programInfo.FileSize = element.Descendants(XMLFileSizeString).First().Value;

                    programInfo.OnlineUpdateID = element.Descendants(XMLOnlineUpdateIDString).First().Value;

                    // RequiresPlan is only xs:string in the schema. Convert.ToBoolean accepts only
                    // "True" or "False" in any case, and any other value throws out of this
                    // method.
                    programInfo.RequiresPlan = Convert.ToBoolean(element.Attribute(XMLRequiresPlanString).Value);

                    // Determine whether user can install current software
                    // based on subscriptions
                    programInfo.EligibleForUpdate = GetEligibleForUpdate(programInfo.RequiresPlan, programInfo.OnlineUpdateType);

                    //here, process optional elements...
                    programInfo.Dependency = GetOptionalElement(element, XMLDependencyString);

                    string retValue = GetOptionalElement(element, XMLDatabaseConversionString);
                    // Optional flags that are absent or empty keep their defaults.
                    if (!string.IsNullOrEmpty(retValue))
                    {
                        programInfo.RequiresDBConversion = XmlConvert.ToBoolean(retValue);
                    }

                    retValue = GetOptionalElement(element, XMLRequiresAdminRightsString);
                    if (!string.IsNullOrEmpty(retValue))
                    {
                        programInfo.RequiresAdminRights = XmlConvert.ToBoolean(retValue);
                    }

                    retValue = GetOptionalElement(element, XMLServerPatchString);
                    if (!string.IsNullOrEmpty(retValue))
                    {
                        programInfo.IsServerPatch = XmlConvert.ToBoolean(retValue);
                    }

                    //Adds new Program Info to Collection
                    updatesCollection.Add(programInfo);

                }//End foreach
            }//end if validUpdateFile


        }

        /// <summary>
        /// Given a customer and serial number it will get the updates from web service
        /// and merge them with the OUPAW data file, also if the data file is valid
        /// then it will call ReadUpdatesCollection to update the values in the UpdatesProgramInfoCollection
        /// </summary>
        /// <param name="customerID">CustomerID to use to validate the web requests</param>
        /// <param name="serialNumber">Serial number that corresponds to the customer id</param>
        /// <returns>True if the call to the webservice was successful and two updates types (one standard and one tax) were found.</returns>
        public bool SyncOupawXMLWithTaxAndSRUpdates(
            string customerID, 
            string serialNumber,
            bool registeredForTax,
            string taxVersion, 
            bool isInteractive, 
            UpdateProgramInfoCollection updateProgramsCollection)
        {
            bool syncSucceeded = false;
                        
            // The tax sync runs only after the main program sync succeeds. The result returned is
            // the last sync that ran.
            syncSucceeded = SyncOupawXMLWithWebService(customerID, serialNumber, OnlineUpdateSettings.MainProgramAutoUpdateVersion, isInteractive, UpdateProgramInfo.UpdateType.MainProgram, updateProgramsCollection);
            if (syncSucceeded)
            {
                if (registeredForTax)
                {
                    syncSucceeded = SyncOupawXMLWithWebService(customerID, serialNumber, taxVersion, isInteractive, UpdateProgramInfo.UpdateType.Tax, updateProgramsCollection);
                }
                else
                {
                    //if the user is not registered for tax then continue
                    //and log an empty tax update update.
                    LoggingOnlineUpdate.LogOutput(Sage.Zenvato.OnlineUpdate.Properties.Resources.NotRegisteredForTaxes);
                }
            }

            return syncSucceeded;
        }

        /// <summary>
        ///Gets the updates from the webservice and merges them into the oupawXML file,
        ///If the file is valid, then it will update any outdated in memory values in the update programs collection.
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="serialNumber"></param>
        /// <param name="isInteractive">Is true if the upate was initiated from the user clicking</param>
        /// <param name="updateProgramsCollection">The collection to sync to the web service</param>
        /// <returns>Returns true if the sync operation succeeded and the updates file is valid.</returns>
        public bool SyncOupawXMLWithWebService(
            string customerID,
            string serialNumber, 
            string clientVersion,
            bool isInteractive,
            UpdateProgramInfo.UpdateType updateType,
            UpdateProgramInfoCollection updateProgramsCollection)
        {
            bool syncSucceeded = true;

            // Beware of side effects... we can not allow the xml to exist with out security rights,
            // so if it exists we will first check if it has appropriate security rights, if so then,
            // we will try to sync
            if (FileHasSecurityRights(OupawXMLFileName))
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogFileHasSecurityRights,this.OupawXMLFileName));

                // The service client is disposed when this block ends, including after the early
                // return.
                using (var autoUpdate = new SageAutoUpdate(customerID, serialNumber))
                {
                    ISoftwareUpdate[] softwareUpdates = null;

                    // Notes: 1) It will return false if the service url is not correct, or there are any errors during
                    // check, we should try to report it to the user...
                    // 2) Passing null as updateID will return all updates found in the web service. Currently SR1 xml
                    // validation allow only one update so getting all updates will retrieve the product.
                    bool checkSucceeded = autoUpdate.CheckForUpdates(clientVersion, isInteractive, updateType, out softwareUpdates);
                    // A failed check returns at once, leaving the catalog and the collection
                    // unchanged.
                    if (!checkSucceeded)
                    {
                        // Note: Due this result is not propagated to the user well. The workflow behind this must be change
                        // to accomplish the need of resilient try processes instead of limited ones only to have mechanisms
                        // that better handle directory permission issues (whenever PABP is called by it self can not have
                        // the admin rights that Zenvato PAW offers on its wrapper). 
                        return false;
                    }
                    else
                    {
                        //nothing to update.
                        if (0 == softwareUpdates.Length)
                        {
                            LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogAutoUpdateNotGetSoftwareUpdate,updateType));
                        }
                        else
                        {
                            //Process each update
                            foreach (var update in softwareUpdates)
                            {
                                string strUpdateFromWebservice = update.Description;

                                XmlNode partialNode = null;
                                // An update that fails validation or conversion is skipped without
                                // failing the sync.
                                if (ValidateXMLDescriptionFromWebService(strUpdateFromWebservice, out partialNode))
                                {
                                    // Here we will need the customerID as well to allow the download to be invoke
                                    // in the proper way
                                    XmlNode updatedNode = null;
                                    bool bSuccess = ConvertPartialNodeToOupawXMLNode(partialNode, autoUpdate, update, out updatedNode, updateType);
                                    if (bSuccess)
                                    {
                                        UpdateNodeToOupawXML(updatedNode);
                                    }
                                }
                            }

                            //if there are updates then read the file into the updatesProgramCollectio.
                            if (softwareUpdates.Length > 0)
                            {
                                ReadUpdatesCollection(updateProgramsCollection);
                            }

                        }
                    }
                }//using
            }
            else//sage does not have rights over the file, we can not proceed with the sync
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogFileHasNotSecurityRights,this.OupawXMLFileName));

                syncSucceeded = false;
            }//end if file has rights

            return syncSucceeded;
        }


        /// <summary>
        /// Goes through the update collection, and returns filtered list of tax updates
        /// </summary>
        /// <param name="originalCollection"></param>
        /// <returns>Returns a filtered list of update collection</returns>
        public UpdateProgramInfoCollection FilterTaxUpdatesReadyToBeInstalled(
            UpdateProgramInfoCollection originalCollection, string taxRegistrationYear)
        {
            UpdateProgramInfoCollection filteredTaxCollection = new UpdateProgramInfoCollection();

            foreach (UpdateProgramInfo update in originalCollection)
            {
                // Tax eligibility is left to IsValidTaxUpdateForInstall for the given year, and no
                // type or installer filter is applied here.
                if (update.IsValidTaxUpdateForInstall(taxRegistrationYear))
                {
                    filteredTaxCollection.Add(update);
                }
            }

            return filteredTaxCollection;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Get/Set XML file name. Assume Compatibility with Bucket2 where the file was extracted from resource to restore
        /// </summary>
        private string OupawXMLFileName
        {
            get
            {
                // The path is built once from the application path and version ID, then cached for
                // later calls.
                if (m_OupawXMLFileName == string.Empty)
                {
                    m_OupawXMLFileName = OnlineUpdateSettings.AppPath + @"\"
                        + string.Format("OUPAW{0}.xml", FlavorManager.GetVersionID().ToString());

                    if (m_OupawXMLFileName == string.Empty)
                        throw new InvalidOperationException("UpdateProgramInfoStorage.XMLFileName is empty!!");
                }

                return m_OupawXMLFileName;
            }
        }

        /// <summary>
        /// This method is to check if some file have the appropriate security access
        /// before being process, mainly oupaw and ouins xml file that will be created
        /// by the process in order to continue.
        /// </summary>
        /// <param name="oupawFile">File to verify if is write protected</param>
        /// <returns>True if has access</returns>
        private bool FileHasSecurityRights(string oupawFile)
        {
            bool hasSecurityRights = false;
            try
            {
                //I think we have to check the folder first otherwise this can not tell if errors
                //are really related to security or access to folders not created
                if (!Directory.Exists(Path.GetDirectoryName(oupawFile)))
                {
                        LoggingOnlineUpdate.LogOutput(Sage.Zenvato.OnlineUpdate.Properties.Resources.Invalid_UpdatesPath);
                        return hasSecurityRights;
                }

                // Remember whether the file existed before the probe, so that only a file this
                // method creates is deleted afterwards.
                bool bFileAlreadyExist = File.Exists(oupawFile);
                bool bFileWasCreated = false;
                // Opening with OpenOrCreate and ReadWrite proves write access. It does not
                // truncate an existing file, so an existing catalog is left unchanged.
                using (FileStream fs = new FileStream(oupawFile,
                                   FileMode.OpenOrCreate, FileAccess.ReadWrite,
                                   FileShare.ReadWrite, 1024))
                {
                    if (null != fs)
                    {
                        fs.Flush();
                        fs.Close();
                        bFileWasCreated = true;
                    }
                }//End using

                // Because we are before the process of generate or validating oupaw xml file
                // the order of these tests is important, delete the files is
                // conditional to it exist before this code was ran and the file was
                // created by the actual code here. When it was already there we should not
                // delete the file after valid file diagnostics
                if (!bFileAlreadyExist)
                {
                    if (bFileWasCreated)
                    {
                        File.Delete(oupawFile);
                    }
                }

                // This is reached only when no listed exception was thrown. Any other exception
                // type propagates to the caller.
                hasSecurityRights = true; //If the above code succeeded, we assume we have privilages
            }
            catch (ArgumentNullException ane)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentNullException, "FileHasSecurityRights", ane.Message));
            }
            catch (ArgumentException ae)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentException, "FileHasSecurityRights", ae.Message));                 
            }            
            catch (DirectoryNotFoundException dnfe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogDirectoryNotFoundException, "FileHasSecurityRights", dnfe.Message));  
            }
            catch (NotSupportedException nse)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogNotSupportedException, "FileHasSecurityRights", nse.Message));                  
            }
            catch (PathTooLongException pte)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogPathTooLongException, "FileHasSecurityRights", pte.Message)); 
            }
            catch (FileNotFoundException fnfe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogFileNotFoundException, "FileHasSecurityRights", fnfe.Message)); 
            }
            catch (System.Security.SecurityException se)
            { 
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogSecurityException, "FileHasSecurityRights", se.Message)); 
            }
            catch (UnauthorizedAccessException uae)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogUnauthorizedAccessException, "FileHasSecurityRights", uae.Message)); 
            }

            return hasSecurityRights;
        }

        /// <summary>
        /// Validates the updates file against its schema and checks the required fields. If the file does not exist
        /// or is not valid then this method returns false.  If true, then we know we can continue with reading the properties from the file
        /// </summary>
        /// <param name="updateFile">The xml updates file to validate</param>
        /// <returns></returns>
        private bool IsValidUpdatesFile(string updateFile)
        {
            bool isValidUpdatesFile = false;

            // A missing file is reported as invalid without logging.
            if (File.Exists(updateFile))
            {
                //Populate schema into string
                string xmlSchema = @"<?xml version='1.0' encoding='utf-8'?>
                        <xs:schema xmlns:paw='urn:schemas-zenvato-com/paw8.02-datatypes' xmlns:xsi='http://www.w3.org/2000/10/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2000/10/XMLSchema-datatypes' attributeFormDefault='unqualified' elementFormDefault='qualified' xmlns:xs='http://www.w3.org/2001/XMLSchema'>
                          <xs:element name='PAW_AutoUpdate'>
                            <xs:complexType>
                              <xs:sequence>
                                <xs:element name='Updates'>
                                  <xs:complexType>
                                    <xs:sequence>
                                      <xs:element maxOccurs='unbounded' name='Update'>
                                        <xs:complexType>
                                          <xs:all>
                                            <xs:element name='Version' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element name='Importance' type='xs:int' />
                                            <xs:element name='ShortDescription' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element name='LongDescription' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element name='DescriptionURL'>
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element minOccurs='0' name='Dependency' />
                                            <xs:element name='URL' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element name='OnlineUpdateID' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>     
                                            </xs:element>
                                            <xs:element minOccurs='0' name='ServerPatch' type='xs:boolean' />
                                            <xs:element minOccurs='0' name='RequiresAdminRights' type='xs:boolean' />
                                            <xs:element minOccurs='0' name='RequiresDatabaseConversion' type='xs:boolean' />
                                            <xs:element name='FileSize' >
                                                <xs:simpleType>
                                                  <xs:restriction base='xs:string'>
                                                     <xs:maxLength value='4096'/>
                                                  </xs:restriction>
                                                </xs:simpleType>
                                            </xs:element>
                                          </xs:all>
                                          <xs:attribute name='ID' type='xs:string' use='required' />
                                          <xs:attribute name='UpdateType' type='xs:string' use='required' />
                                          <xs:attribute name='InstallerType' type='xs:string' use='required' />
                                          <xs:attribute name='RequiresPlan' type='xs:string' use='required' />
                                        </xs:complexType>
                                      </xs:element>
                                    </xs:sequence>
                                  </xs:complexType>
                                </xs:element>
                              </xs:sequence>
                            </xs:complexType>
                          </xs:element>
                        </xs:schema>";

                try
                {
                    var schemas = new XmlSchemaSet();

                    // The schema has no target namespace, and the stored root declares only
                    // prefixed namespaces, so its elements are in no namespace and match this
                    // schema.
                    schemas.Add(string.Empty, XmlReader.Create(new StringReader(xmlSchema)));

                    var errorMessages = new List<string>();

                    XDocument doc = XDocument.Load(updateFile);
                    //Validate the xml document.
                    doc.Validate(schemas, (obj, e) => errorMessages.Add(e.Message));

                    //errorMessages is a list that contains validation errors.  If the validation is okay, then this should have a 0 count
                    if (errorMessages.Count == 0)
                    {
                        isValidUpdatesFile = true;
                        StringDictionary onlineUpdateIDHasTaxPlan = new StringDictionary();
                        foreach (XElement element in doc.Descendants(XMLUpdateString))
                        {

                            // The URL must be non-empty and must end in a file name. For example,
                            // ".../files/setup.exe" gives "setup.exe", while a URL ending in "/"
                            // gives an empty name and the file is rejected.
                            if (string.Empty == element.Descendants(XMLURLString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLURLString));

                                // The first failing update ends the loop, and the whole file is
                                // treated as invalid.
                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == Path.GetFileName(element.Descendants(XMLURLString).First().Value))
                            {
                                LoggingOnlineUpdate.LogOutput(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogURLFileIsEmpty);
                                isValidUpdatesFile = false;
                                break;
                            }

                            // The attributes are strings in the schema, so their values are
                            // checked here against the parsers that ReadUpdatesCollection uses
                            // later.
                            UpdateProgramInfo.UpdateType updatetype = UpdateProgramInfo.UpdateType.MainProgram;
                            if (!UpdateProgramInfo.ParseXMLUpdateType(element.Attribute(XMLUpdateTypeString).Value, ref updatetype))
                            {
                                isValidUpdatesFile = false;
                                break;
                            }

                            UpdateProgramInfo.InstallerType installertype = UpdateProgramInfo.InstallerType.ExternalInstaller;
                            if (!UpdateProgramInfo.ParseXMLInstallerType(element.Attribute(XMLInstallerTypeString).Value, ref installertype))
                            {
                                isValidUpdatesFile = false;
                                break;
                            }


                            // The schema only limits lengths, so an empty required element still
                            // passes it and is rejected here instead.
                            if (string.Empty == element.Descendants(XMLVersionString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLVersionString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLImportanceString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLImportanceString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLShortDescriptionString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLShortDescriptionString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLLongDescriptionString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLLongDescriptionString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLDescriptionURLString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLDescriptionURLString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLFileSizeString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLFileSizeString));

                                isValidUpdatesFile = false;
                                break;
                            }
                            else if (string.Empty == element.Descendants(XMLOnlineUpdateIDString).First().Value)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLOnlineUpdateIDString));

                                isValidUpdatesFile = false;
                                break;
                            }

                            // Verify if previous key exist, since we can have both programs with the key once with plan 
                            // once without it...            
                            string requiresPlanValue = element.Attribute(XMLRequiresPlanString).Value;
                            string currentId = element.Attribute(XMLIDString).Value.Trim().ToUpper();
                            if (string.Empty == currentId)
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLIDString));

                                isValidUpdatesFile = false;
                                break;
                            }

                            // never put '.' between id and plan, or things will get complicated to hit the key...
                            string currentKey = currentId + requiresPlanValue;
                            // ContainsValue compares case-sensitively, but StringDictionary keys
                            // are case-insensitive. "ABCTrue" and "ABCtrue" pass this check, then
                            // Add throws ArgumentException, and the general catch below marks the
                            // file invalid.
                            if (onlineUpdateIDHasTaxPlan.ContainsValue(currentKey))
                            {
                                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLFileFailed, Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLUpdateIDKeyDuplicated));

                                isValidUpdatesFile = false;
                                break;

                            }
                            else
                            {
                                onlineUpdateIDHasTaxPlan.Add(currentKey, currentKey);
                            }
                        }//end foreach
                    }//end if
                    else
                    {
                        foreach (string ErrorMessage in errorMessages)
                        {
                            LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLFileFailed, ErrorMessage));
                        }
                        isValidUpdatesFile = false;
                    }//End else   
                }
                catch (Exception ex)
                {
                    isValidUpdatesFile = false;
                    LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLFileFailed,ex.Message));
                }
            }//End if (File.Exists(updateFile))


            return isValidUpdatesFile;
        }
        
        /// <summary>
        /// Moves the targetNode from a temporary memory XML Collection to UpdatesInfo.XML file
        /// It assumes we are dealing first with memory, since we already have a partial node corresponding to one update. 
        /// All good, go ahead and save and be done. Otherwise discard this update.
        /// </summary>
        /// <param name="nodeToUpdate">The updated version of the position on the xml document</param>
        private bool UpdateNodeToOupawXML(XmlNode nodeToUpdate)
        {
            //Setting default return value
            bool retSuccess = false;
            try
            {
                if (null == nodeToUpdate)
                {
                    return retSuccess;
                }

                if (File.Exists(OupawXMLFileName))
                {
                    // An invalid catalog is discarded whole before the merge, so every entry it
                    // held is lost and only the nodes merged from now on remain.
                    if (IsValidUpdatesFile(OupawXMLFileName) == false)
                    {
                        //File.Create is likely to raise an exception if the xml file is writeable
                        //and will be highly recomended note that this will truncate what is already
                        //on there some updates may be deleted, however this is only when then it means
                        //that the file is already corrupt, and the best approach will be to discard it.
                        File.Delete(OupawXMLFileName);
                        // After the delete the file no longer exists, so CreateEmptyXml's
                        // existence guard lets it write the empty wrapper.
                        CreateEmptyXml();
                    }
                }
                else //Create empty xml updates file
                {
                    CreateEmptyXml();
                }

                //At this point the Oupaw file exist, Now we just need to flush updated nodes.
                XmlDocument tmpDoc = new XmlDocument();
                tmpDoc.Load(OupawXMLFileName);

                string strUpdateId = nodeToUpdate.Attributes[XMLIDString].Value;
                
                string strRequiresPlan = nodeToUpdate.Attributes[XMLRequiresPlanString].Value;

                XmlNode node = null;
                foreach (XmlNode candidate in tmpDoc.SelectNodes("/PAW_AutoUpdate/Updates/Update"))
                {
                    XmlAttribute idAttribute = candidate.Attributes[XMLIDString];
                    XmlAttribute planAttribute = candidate.Attributes[XMLRequiresPlanString];
                    // Matching here uses the raw ID and RequiresPlan text, without the trim and
                    // upper-casing used by the duplicate check in IsValidUpdatesFile. An ID that
                    // differs only in case or spacing is appended rather than replaced, and the
                    // next validation then rejects the file as a duplicate.
                    if (idAttribute != null && idAttribute.Value == strUpdateId
                        && planAttribute != null && planAttribute.Value == strRequiresPlan)
                    {
                        node = candidate;
                        break;
                    }
                }
               
                XmlNodeList updateNodeList = tmpDoc.GetElementsByTagName(XMLUpdatesNodeString);
                if (updateNodeList.Count > 0)
                {
                    XmlNode updatesNode = updateNodeList[0];
                    
                    // The node belongs to another XmlDocument. Re-reading its markup creates a
                    // node owned by tmpDoc, which ReplaceChild and AppendChild require.
                    XmlTextReader tmpReader = new XmlTextReader(new StringReader(nodeToUpdate.OuterXml));
                    XmlNode newNode = tmpDoc.ReadNode(tmpReader);
                    if (null != newNode)
                    {
                        //Not null means that the position have value, then just update the information and done.
                        if (node != null)
                        {
                            // Replacing keeps one entry per ID and RequiresPlan pair, so repeated
                            // syncs refresh entries instead of duplicating them.
                            updatesNode.ReplaceChild(newNode, node);
                        }
                        else //We have to do an append
                        {
                            updateNodeList[0].AppendChild(newNode);
                        }

                        retSuccess = true;
                        // The file is saved only when a node was placed. On any exception the file
                        // on disk is left as it was after the empty-file step.
                        tmpDoc.Save(OupawXMLFileName);

                    }//End if

                }//End if
            }
            catch (ArgumentNullException ane)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentNullException, "UpdateNodeToOupawXML", ane.Message));
            }
            catch (ArgumentException ae)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentException, "UpdateNodeToOupawXML", ae.Message));
            }
            catch (DirectoryNotFoundException dnfe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogDirectoryNotFoundException, "UpdateNodeToOupawXML", dnfe.Message));
            }
            catch (NotSupportedException nse)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogNotSupportedException, "UpdateNodeToOupawXML", nse.Message));
            }
            catch (PathTooLongException pte)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogPathTooLongException, "UpdateNodeToOupawXML", pte.Message));
            }
            catch (FileNotFoundException fnfe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogFileNotFoundException, "UpdateNodeToOupawXML", fnfe.Message));
            }
            catch (IOException ioe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogIOException, "UpdateNodeToOupawXML", ioe.Message));
            }
            catch (System.Security.SecurityException se)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogSecurityException, "UpdateNodeToOupawXML", se.Message));
            }
            catch (UnauthorizedAccessException uae)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogUnauthorizedAccessException, "UpdateNodeToOupawXML", uae.Message));
            }
            catch (XmlException xmle)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXmlException, "UpdateNodeToOupawXML", xmle.Message));
            }
            catch (System.Xml.XPath.XPathException xme)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXPathException, "UpdateNodeToOupawXML", xme.Message));
            }

            return retSuccess;
        }

        /// <summary>
        /// Converts a xml partial web service node to a full oupaw xml node
        /// </summary>
        /// <param name="nodeUpdate">Partial xml node to convert</param>
        /// <param name="autoUpdate"></param>
        /// <param name="softwareUpdate"></param>
        /// <param name="xmlConvertedNode">Converted xml node</param>
        /// <returns>bool</returns>
        private bool ConvertPartialNodeToOupawXMLNode(XmlNode nodeUpdate, SageAutoUpdate autoUpdate, ISoftwareUpdate softwareUpdate, out XmlNode xmlConvertedNode, UpdateProgramInfo.UpdateType updateType)
        {
            //Setting default return variable
            bool retConverted = false;

            xmlConvertedNode = null;
            try
            {
                //Prepare new document
                XmlDocument tmpDoc = new XmlDocument();
                // The deep import copies the service node into a document of its own, so the
                // elements added below do not change the validated document.
                xmlConvertedNode = tmpDoc.ImportNode(nodeUpdate, true);

                XmlAttribute updateTypeAttribute = tmpDoc.CreateAttribute(XMLUpdateTypeString);
                // The enum name is stored, and ReadUpdatesCollection and IsValidUpdatesFile read
                // it back through ParseXMLUpdateType.
                updateTypeAttribute.InnerText = updateType.ToString();

                xmlConvertedNode.Attributes.Append(updateTypeAttribute);

                // Retrieve version id from version model number (VersionId), 
                // Fill in data at this final xml node level (child order of insertion matters)
                // We add elements sequential to the last existing in the source node to meet
                // schema order requirements
                // Append: 1. VersionNumber from VersionModelNumber. (for old patches that doesn't have VersionId)
                XmlElement versionElement = tmpDoc.CreateElement(XMLVersionString);
                //Different updates have different version formats.
                //Tax updates carry a qualified version id that has to be reduced to the unqualified tax version.
                if (updateType == UpdateProgramInfo.UpdateType.Tax)
                {
                    // Tax updates store the unqualified tax version, while other updates store
                    // VersionId unchanged.
                    versionElement.InnerText = OnlineUpdateHelper.GetUnqualifiedTaxVersion(softwareUpdate.VersionId);
                }
                else
                {
                    versionElement.InnerText = softwareUpdate.VersionId;
                }

                // The new Version element goes after the second-to-last child of the copied
                // update, so it lands just before the last child. For example, with five children
                // it is inserted after index 3. The stored file's schema uses xs:all, so this
                // position only keeps the elements grouped; what validation needs is that each one
                // appears exactly once.
                XmlNode lastSourceElement = xmlConvertedNode.ChildNodes[xmlConvertedNode.ChildNodes.Count - 2];
                xmlConvertedNode.InsertAfter(versionElement, lastSourceElement);

                // 2. URL where the software is hosted in webservices, using the installer name. Update URL
                XmlElement urlElement = tmpDoc.CreateElement(XMLURLString);
                // The download URL is built by the web service object from this update.
                urlElement.InnerText = autoUpdate.SageAutoUpdateWebService.DownloadFileURI(softwareUpdate);
                xmlConvertedNode.InsertAfter(urlElement, versionElement);
                // 3. ShortDescription. Update ShortDescription
                XmlElement shortDescriptionElement = tmpDoc.CreateElement(XMLShortDescriptionString);
                shortDescriptionElement.InnerText = softwareUpdate.FriendlyName;
                xmlConvertedNode.InsertAfter(shortDescriptionElement, urlElement);
                // 4. UpdateID. Update online UpdateID
                XmlElement onlineUpdateIDElement = tmpDoc.CreateElement(XMLOnlineUpdateIDString);
                onlineUpdateIDElement.InnerText = softwareUpdate.UpdateId;
                xmlConvertedNode.InsertAfter(onlineUpdateIDElement, shortDescriptionElement);

                // Success is set only after all four elements have been inserted. If an exception
                // occurs, the out node may be partly built but the method returns false and the
                // caller does not merge it.
                retConverted = true;
            }
            catch (InvalidOperationException ioe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogInvalidOperationException, "ConvertPartialNodeToOupawXMLNode", ioe.Message));
            }
            catch (ArgumentException ae)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentException, "ConvertPartialNodeToOupawXMLNode", ae.Message));
            }

            return retConverted;
        }

        /// <summary>
        /// This xml comes from the web service and is used to merge the updates into oupawXML,
        /// this call will check for specific web service response elements to be valid and returns
        /// an node if the update is valid.
        /// </summary>
        /// <param name="textNode">
        /// A string of XML to validate against and to construct a node from
        /// <Update (ID required, Must contain update type and installer type)>STRING HERE</Update>,
        /// <Importance/>
        /// <LongDescription/>
        /// <DescriptionURL/>
        /// <TileName/>
        /// <Dependency/>
        /// <ServerPatch/>
        /// <RequiresAdminRights/>
        /// <RequiresDatabaseConversion/>
        /// <FileSize/>
        /// <PreReq_Visibility/>
        /// <PreReq_FileCheck/>
        /// <PreReq_Description/>
        /// <POSTReq_CheckRegKey/>
        /// <POSTReq_CheckFileCRC/>
        /// <POSTReq_CopyFileVersion/>
        /// <POSTReq_CopyFileText/>
        /// <POSTReq_ModifyCOMInteropObjects/>
        /// <POSTReq_Description/>
        /// </param>
        /// <param name="xmlPartialNode">This value will be set to the built XML Node as long as important
        /// items are correctly validated</param>
        /// <returns>returns false on exceptions, or if items do not pass validation</returns>
        private bool ValidateXMLDescriptionFromWebService(string textNode, out XmlNode xmlPartialNode)
        { 
            bool isValid = false;
            xmlPartialNode = null;

            if (string.IsNullOrEmpty(textNode))
            {
                return isValid;
            }

            string xmlSchema = @"<?xml version='1.0' encoding='Windows-1252'?>
                                <xs:schema attributeFormDefault='unqualified' elementFormDefault='qualified' xmlns:xs='http://www.w3.org/2001/XMLSchema'>
                                    <xs:element name='PAW_AutoUpdate'>
                                        <xs:complexType>
                                            <xs:sequence>
                                                <xs:element name='Updates'>
                                                    <xs:complexType>
                                                        <xs:sequence>
                                                              <xs:element name='Update'>
                                                                <xs:complexType>
                                                                  <xs:sequence>
                                                                    <xs:element name='Importance' type='xs:int' />
                                                                        <xs:element name='LongDescription' >
                                                                            <xs:simpleType>
                                                                              <xs:restriction base='xs:string'>
                                                                                 <xs:maxLength value='4096'/>
                                                                              </xs:restriction>
                                                                            </xs:simpleType>     
                                                                        </xs:element>
                                                                        <xs:element name='DescriptionURL'>
                                                                            <xs:simpleType>
                                                                              <xs:restriction base='xs:string'>
                                                                                 <xs:maxLength value='4096'/>
                                                                              </xs:restriction>
                                                                            </xs:simpleType>     
                                                                        </xs:element>
                                                                        <xs:element minOccurs='0' name='Dependency' />
                                                                        <xs:element minOccurs='0' name='ServerPatch' type='xs:boolean' />
                                                                        <xs:element minOccurs='0' name='RequiresAdminRights' type='xs:boolean' />
                                                                        <xs:element minOccurs='0' name='RequiresDatabaseConversion' type='xs:boolean' />
                                                                        <xs:element name='FileSize' >
                                                                            <xs:simpleType>
                                                                              <xs:restriction base='xs:string'>
                                                                                 <xs:maxLength value='4096'/>
                                                                              </xs:restriction>
                                                                            </xs:simpleType>     
                                                                        </xs:element>
                                                                  </xs:sequence>
                                                                      <xs:attribute name='ID' type='xs:string' use='required' />
                                                                      <xs:attribute name='InstallerType' type='xs:string' use='required' />
                                                                      <xs:attribute name='RequiresPlan' type='xs:string' use='required' />
                                                                </xs:complexType>
                                                              </xs:element>
                                                        </xs:sequence>
                                                    </xs:complexType>
                                                </xs:element>
                                            </xs:sequence>
                                        </xs:complexType>
                                    </xs:element>
                                </xs:schema>";
            try
            {

                XmlReader reader = XmlReader.Create(new StringReader(xmlSchema));
                XmlSchemaSet schemas = new XmlSchemaSet();
                // This schema has no Version, URL, ShortDescription, OnlineUpdateID or UpdateType.
                // ConvertPartialNodeToOupawXMLNode adds those later from the ISoftwareUpdate, so a
                // service description that already carried them would fail validation here.
                schemas.Add(string.Empty, reader);
                
                //Create XMLDocument
                XmlDocument doc = new XmlDocument();
                // Whatever Load produces here is thrown away on the next line, because setting
                // InnerXml replaces the whole document with the empty catalog wrapper.
                doc.Load(reader);
                // The service text is validated inside the same PAW_AutoUpdate/Updates wrapper the
                // stored file uses, so it can be checked against a schema rooted at
                // PAW_AutoUpdate.
                doc.InnerXml = XML_ROOT_STRING;         
                doc.Schemas = schemas;

                XmlTextReader newReader = new XmlTextReader(new StringReader(textNode));
                // With no resolver, the reader does not fetch external entities or DTDs named
                // inside the service text.
                newReader.XmlResolver = null;

                XmlNodeList updateNodeList = doc.GetElementsByTagName(XMLUpdatesNodeString);
                if (updateNodeList.Count > 0)
                {
                    // ReadNode takes only the first node of the service text. Anything after it is
                    // never appended or validated.
                    XmlNode readNode = doc.ReadNode(newReader);
                    updateNodeList[0].AppendChild(readNode);

                    var errorMessages = new List<string>();

                     //Validate the xml document.
                     doc.Validate(delegate(object obj, ValidationEventArgs er)
                     {
                         errorMessages.Add(er.Message);
                     });

                     if (errorMessages.Count == 0)
                     {
                         var retNode = doc.GetElementsByTagName(XMLUpdateString);

                         //In theory it will be one, since web service only get the particular informatin about one update.
                         if (retNode.Count > 0)
                         {
                             //Even when is one, I can get the first and leave out of the loop.
                             StringDictionary coll = new StringDictionary();
                             XmlNode node = retNode[0];
                             // Look by [@InstallerType='..']

                             UpdateProgramInfo.InstallerType installertype = UpdateProgramInfo.InstallerType.ExternalInstaller;
                             // A node whose InstallerType does not parse is rejected without
                             // logging.
                             if (!UpdateProgramInfo.ParseXMLInstallerType(node.Attributes[XMLInstallerTypeString].Value, ref installertype))
                             {
                                 return isValid;
                             }

                             // Elements the schema requires are also required to be non-empty. A
                             // missing element makes SelectSingleNode return null, and the
                             // resulting exception is caught below and logged.
                             if (string.Empty == node.SelectSingleNode(XMLImportanceString).InnerText)
                             {
                                 LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLImportanceString));
                                 return isValid;
                             }
                             else if (string.Empty == node.SelectSingleNode(XMLLongDescriptionString).InnerText)
                             {
                                 LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLLongDescriptionString));
                                 return isValid;
                             }
                             else if (string.Empty == node.SelectSingleNode(XMLDescriptionURLString).InnerText)
                             {
                                 LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLDescriptionURLString));
                                 return isValid;
                             }
                             else if (string.Empty == node.SelectSingleNode(XMLFileSizeString).InnerText)
                             {
                                 LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLFileSizeString));
                                 return isValid;
                             }
                             else if (string.Empty == node.Attributes[XMLIDString].Value.Trim().ToUpper())
                             {
                                 LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLRequiredFieldFailed, XMLIDString));
                                 return isValid;
                             }

                             xmlPartialNode = node;

                             // The assignment sets and returns true, and this is the only path
                             // that returns it.
                             return isValid = true;
                         }//End if returnNote.Count
                     }//End if (errorMessages.Count == 0)
                     else
                     {
                         foreach (string ErrorMessage in errorMessages)
                         {
                             LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.ValidationXMLFileFailed, ErrorMessage));
                         }
                     }//end else
                }//end if (updateListNode.Count > 0)              
            }
            catch (System.Xml.XPath.XPathException xme)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXPathException, "ValidateXMLDescriptionFromWebService", xme.Message));
            }
            catch (XmlSchemaValidationException xmle)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXmlSchemaValidationException, "ValidateXMLDescriptionFromWebService", xmle.Message));                
            }
            catch (NullReferenceException  nre)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogNullReferenceException, "ValidateXMLDescriptionFromWebService", nre.Message));
            }
            catch (InvalidOperationException  ioe)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogInvalidOperationException, "ValidateXMLDescriptionFromWebService", ioe.Message));
            }
            catch (XmlException xmle)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXmlException, "ValidateXMLDescriptionFromWebService", xmle.Message));
            }
            catch (ArgumentNullException ane)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogArgumentNullException, "ValidateXMLDescriptionFromWebService", ane.Message));
            }
            catch (XmlSchemaException xmle)
            {
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.LogXmlSchemaException, "ValidateXMLDescriptionFromWebService", xmle.Message));
            }
            return isValid;
        }

        /// <summary>
        /// Creates the proper empty updates xml file in case there is no initial file for some reason
        /// </summary>
        private void CreateEmptyXml()
        {
            //Precondition check for Create the empty xml file
            if (!File.Exists(OupawXMLFileName))
            {

                // File.Create would overwrite an existing file, and the File.Exists guard above
                // prevents that.
                FileStream tmpFileStream = File.Create(OupawXMLFileName);
                LoggingOnlineUpdate.LogOutput(string.Format(Sage.Zenvato.OnlineUpdate.Properties.Resources.CreateXMLFile,this.OupawXMLFileName));    
                XmlDocument tmpXmlDoc = new XmlDocument();
                tmpXmlDoc.InnerXml = XML_ROOT_STRING;
                // The document is written into the stream opened above, which is closed after
                // saving.
                tmpXmlDoc.Save(tmpFileStream);
                tmpFileStream.Close();
            }
        }

        /// <summary>
        /// Gets the tax program given a program id.  Uses the tax version year specified in AdminSettings
        /// 
        /// This name must correlate exactly to that returned from 
        /// ProductsCommon.ZenvatoName.
        /// </summary>
        /// <param name="originalProgramName"></param>
        /// <returns></returns>
        private string GetTaxProgramName(string originalProgramName)
        {
            string programNumber = string.Empty;
            
            if(InstallAndDownloadSettings.Instance != null
                && !string.IsNullOrEmpty(InstallAndDownloadSettings.Instance.TaxRegistrationYear))
            {
                //taxRegistrationYear is length of 4 .. example 2008
                //product naming convention .. RUNATAX08, RIH2B08
                //This will change by 2010 where it will be taxRegistrationYear.logE?, taxRegistrationYear.logH? .. example 2010.logE1
                //Note: keep if for both cases, including logH on W2/1099 for 2011

                programNumber = InstallAndDownloadSettings.Instance.TaxRegistrationYear.Substring(LAST_TWO_DIGITS_OF_YEAR_BEGIN_INDEX);
            }
            else
            {
                // Without a registration year, the two-digit year of the cached payroll
                // subscription end date is used. For example, an end date in 2011 gives "11".
                programNumber = PayrollService.GetCachedPayrollSubscriptionEndDate(true).ToString("yy");
            }
            
            // The last two characters of the ID are replaced with the year digits. For example,
            // "RUNATAX08" with registration year "2010" gives "RUNATAX10". An ID shorter than two
            // characters makes Substring throw.
            return string.Format("{0}{1}", 
                originalProgramName.Substring(0, originalProgramName.Length -2),
                programNumber);
        }

        private bool GetEligibleForTax()
        {
            //if on the online update command file, we need to check against previous year behavior
            bool isEligible = true;

            // The payroll subscription is checked only when there is no settings instance.
            // Whenever InstallAndDownloadSettings.Instance exists, tax updates count as eligible.
            if (null == InstallAndDownloadSettings.Instance)
            {
                isEligible = PayrollService.HasCurrentPayrollSubscription(DateTime.Today);
            }

            //If this is in the command file, does not apply.
            return isEligible;
        }

        /// <summary>
        /// Returns true if the user is eligible for the given update
        /// taking into account the plan requirements for SoftwareUpdates and TaxUpdates
        /// </summary>
        /// <param name="requiresPlan"></param>
        /// <returns></returns>
        private bool GetEligibleForUpdate(bool requiresPlan, UpdateProgramInfo.UpdateType planType)
        {
            //For the command line, the intaller settings file will contain subs info, and we should check file information
            //For GUI this needs to check database subtypes

            if (planType == UpdateProgramInfo.UpdateType.Tax)
            {
                return GetEligibleForTax();
            }


            bool isEligible = true;
            //Check for service packs as well
            if (requiresPlan)
            {
                //Note: For command-line no check of upgrade should be necessay...
                if (null != InstallAndDownloadSettings.Instance
                    && InstallAndDownloadSettings.Instance.CommandLine)
                {
                    isEligible = InstallAndDownloadSettings.Instance.m_HasPlan;
                }
                else
                {
                    isEligible = SoftwareSubscriptionService.Instance.HasCurrentPlan();
                }
            }

            return isEligible;
        }
        #endregion

    }
}
