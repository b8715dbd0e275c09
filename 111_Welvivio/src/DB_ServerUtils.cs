/*
 * Works out the state of the database engine's licence key for the server that holds the data
 * folder. CheckDBKeyStateForOpen resolves that server, fetches its licence information as XML
 * through a driver session, and hands the text to ValidateDBKeyState. ValidateDBKeyState maps the
 * numeric state of the OEM product entries to a PervasiveKeyState value. Any parse or lookup
 * failure during validation ends as Error.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;

namespace Welvivio
{
    public class DB_ServerUtils
    {
        public PervasiveKeyState CheckDBKeyStateForOpen()
        {
            // AddTrailingBackslash leaves "C:\Data\" unchanged and turns "C:\Data" into "C:\Data\"
            // before the server is looked up.
            string dataPath = AddTrailingBackslash(ZenvatoPaths.DataPath);
            string serverName = Sage.Zenvato.DorveNix.ActivationManager.GetServerNameForPath(dataPath);

            PervasiveKeyState returnState = PervasiveKeyState.Error;
            
            // The session is disposed as soon as the licence text is read; validation then works
            // on the string alone.
            using (PervasiveDTISession driverSession = new PervasiveDTISession())
            {
                string strServerPKYInfo = driverSession.GetPervasiveLicenseInfo(serverName);
                returnState = this.ValidateDBKeyState(strServerPKYInfo);
            }

            return returnState;
        }
        public PervasiveKeyState ValidateDBKeyState(string PKY_Info)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the licence XML are not fetched while
                // loading.
                doc.XmlResolver = null;
                doc.LoadXml(PKY_Info);
                
                XmlElement root = doc.DocumentElement;
                XmlNodeList products = root.GetElementsByTagName("product");
                if (products == null)
                    return PervasiveKeyState.Error;
        
                // Only the OEM product entries decide the result; a null list returns Error at
                // once, and an empty one falls through to Error at the end.
                List<XmlNode> oemProducts = PervasiveDTISession.GetPervasiveOEMList(products);
                
                if (oemProducts == null)
                    return PervasiveKeyState.Error;

                if (oemProducts.Count > 0)
                {
                    if (oemProducts.Count == 1)
                    {
                        XmlNode oemProduct = oemProducts[0];
                        // A missing state child or a non-numeric value throws here and is caught
                        // below, giving Error.
                        int keyState = Convert.ToInt32(oemProduct["state"].InnerText);
                        if (keyState == 0)      
                            return PervasiveKeyState.Active;
                        else if (keyState == 1) 
                            return PervasiveKeyState.Expired;
                        else if (keyState == 2) 
                            return PervasiveKeyState.Disabled;
                        else if (keyState == 3) 
                            return PervasiveKeyState.Inactive;
                        else if (keyState == 4) 
                            return PervasiveKeyState.FailedValidation;
                        else
                            return PervasiveKeyState.Error;
                    }
                    else 
                    {
                        // With several entries, one active entry is enough for Active.
                        foreach (XmlNode oemProduct in oemProducts)
                        {
                            if (Convert.ToInt32(oemProduct["state"].InnerText) == 0)
                                return PervasiveKeyState.Active; 
                        }
                        
                        // Otherwise the most common of states 4, 1 and 2 wins, but only if it is
                        // strictly ahead: states [1, 1, 4] give Expired, while [1, 2] or [3, 3]
                        // match no branch and end as Error.
                        int failedValidationCount = 0;
                        int expiredCount = 0;
                        int disabledCount = 0;
                        
                        foreach (XmlNode oemProduct in oemProducts)
                        {
                            if (Convert.ToInt32(oemProduct["state"].InnerText) == 4)
                                failedValidationCount++;
                            if (Convert.ToInt32(oemProduct["state"].InnerText) == 1)
                                expiredCount++;
                            if (Convert.ToInt32(oemProduct["state"].InnerText) == 2)
                                disabledCount++;
                        }

                        if ((failedValidationCount > expiredCount) && (failedValidationCount > disabledCount))
                            return PervasiveKeyState.FailedValidation;
                        else if ((expiredCount > failedValidationCount) && (expiredCount > disabledCount))
                            return PervasiveKeyState.Expired;
                        else if ((disabledCount > failedValidationCount) && (disabledCount > expiredCount))
                            return PervasiveKeyState.Disabled;    
                    }
                }                   
            }
            catch (Exception)
            {
            }
            
            // Reached after an exception, an empty OEM list or a tie among several entries.
            return PervasiveKeyState.Error;
        }
        
        /// <summary>
        /// A null path throws here, since EndsWith is called on it.
        /// </summary>
        private string AddTrailingBackslash(string path)
        {
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path;
            else
                return path + Path.DirectorySeparatorChar.ToString();
        }
    }
}
