/*
 * Builds and unpacks the zip archives used for manual activation, and checks whether this
 * workstation is already activated. CreateActivationRequestFile packs CustomerDetails.xml and the
 * client info file from the data folder into ActivationRequest.arq in a chosen folder.
 * DecompressFile unpacks a given archive into a company folder. Both go through InitZipComponents,
 * which replaces the shared ZipUtility, tempLocation and ZipFileNames on every call, so those
 * public properties show the settings of the last call. CreateCustomerDetailsFile writes the XML
 * that the request archive later picks up, so it has to run before CreateActivationRequestFile.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;

namespace Sage.Zenvato.Activation
{
    /// <summary>
    /// Summary description for ManualActivationBL.
    /// </summary>
    public class ManualActivationBL
    {
        public String tempLocation { get; set; }
        private const String ActivationRequestFileName = "ActivationRequest.arq";
        public ArrayList ZipFileNames { get; set; }
        private ZipUtility myZip = null;

        /// <summary>
        /// Decompresses file to the given path.
        /// Returns true if decompression succeeded
        /// </summary>
        /// <param name="ActivationFileName"></param>
        /// <param name="CompanyPath"></param>
        /// <returns></returns>
        public bool DecompressFile(String ActivationFileName, string CompanyPath)
        {
            List<String> reqFiles = new List<String>();
            reqFiles.Add(ActivationFileName);
            InitZipComponents(reqFiles, CompanyPath);
            // For extraction, the archive to read is both the only entry in the file list and the
            // backup name, and it is unpacked into CompanyPath.
            myZip.BackupFileName = ActivationFileName;
            ZipUtility.ResultCode test = myZip.DeCompress();

            return (test == ZipUtility.ResultCode.SUCCESS);
            
        }

        private void AddFile(String filename)
        {
            ZipFileNames.Add(filename);
        }

        /// <summary>
        /// Builds a new ZipUtility and a new name list on each call, so no files or settings carry
        /// over from an earlier compress or decompress.
        /// </summary>
        private void InitZipComponents(List<String> ActivationFileName, string FilePath)
        {
            myZip = new ZipUtility();
            tempLocation = FilePath;
            ZipFileNames = new ArrayList();
            for (int i = 0; i < ActivationFileName.Count; i++)
            {
                AddFile(ActivationFileName[i]);
            }
            myZip.DestinationPath = tempLocation;
            myZip.FileNames = ZipFileNames;
        }

        private bool CompressFile(String NameOfZipFile, String PathOfZipFile, List<String> RequestFileNames)
        {
            InitZipComponents(RequestFileNames, PathOfZipFile);
            myZip.BackupFileName = NameOfZipFile;
            // A fixed comment is written into every request archive.
            myZip.Comment = "Sage.US.SBS.Zenvato.Zenvato";
            ZipUtility.ResultCode test = myZip.Compress();
            return (test == ZipUtility.ResultCode.SUCCESS);
        }

        public bool CreateActivationRequestFile(String FilePath)
        {
            List<String> RequestFileNames = new List<string>();
            // Both inputs are read from the data folder, so CreateCustomerDetailsFile must have
            // written CustomerDetails.xml there first.
            RequestFileNames.Add(System.IO.Path.Combine(ZenvatoPaths.DataPath, "CustomerDetails.xml"));
            RequestFileNames.Add(System.IO.Path.Combine(ZenvatoPaths.DataPath, ClientInfoXml.ClientInfoXmlFileName));
            System.Boolean compressResult = CompressFile(System.IO.Path.Combine(FilePath, ManualActivationBL.ActivationRequestFileName), FilePath, RequestFileNames);
            return compressResult;
        }

        public bool ActivationFilesExist(string SerialNumber)
        {
            Sage50ActivationService.ResetFiles();
            // ResetFiles runs before both checks. Because && short-circuits, the workstation
            // registration check only runs when the entitlements are valid.
            return (Sage50ActivationService.Entitlements.IsValid && ActivationFileContainsCurrentConfiguration(SerialNumber));
        }

        public void CreateCustomerDetailsFile(Sage50ActivationService.CustomerDetails NewCustomerInfo)
        {
            // The path is plain concatenation, so the file lands inside DataPath only when
            // DataPath ends with a separator. That matches how ManualCustomerDetails reads it with
            // String.Concat. An existing file is overwritten.
            using (TextWriter cdWriter = new StreamWriter(ZenvatoPaths.DataPath + "CustomerDetails.xml"))
            {
                System.Xml.Serialization.XmlSerializer cdSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Sage50ActivationService.CustomerDetails));
                cdSerializer.Serialize(cdWriter, NewCustomerInfo);
            }
        }

        /// <summary>
        /// Returns false when the installation data is not valid. Otherwise it asks whether this
        /// machine's hardware signature and MAC addresses are registered under SerialNumber.
        /// </summary>
        private bool ActivationFileContainsCurrentConfiguration(String SerialNumber)
        {
            bool DetectedExistingActivation = false;
            if (Sage50ActivationService.Installations.IsValid)
            {
                ClientSystemInformation systemInformation = new ClientSystemInformation();
                DetectedExistingActivation = Sage50ActivationService.Installations.IsWorkstationRegistered(Sage50ActivationService.GetHardwareSignatureForActivation(systemInformation), systemInformation.MACAddresses, SerialNumber);
            }
            return DetectedExistingActivation; 
        }
    }
}
