/*
 * Starts the separate backup program for the open company. The current user's ID and the company's
 * full data path are written into a small XML document, which is HTML-encoded and passed as one
 * /StartWith= argument to ZenvatoBackup.exe in the folder of the running executable. Once that
 * process has started, a launch event is sent to the in-product advisor; any failure in either
 * step is swallowed without a message.
 */
using System;
using System.Xml;
using Sage.Zenvato.BusinessLogic;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    public static class AutomaticBackupHelper
    {
        public static void LaunchAutomaticBackup()
        {
            Sage.Zenvato.UI.PEPDataCollector.Instance.TrackMenu("Sage 50 Automatic Backup Access Point");
            // Both values come from CompanyContext.Instance, so a company and a user must be open
            // before this is called.
            string userId = CompanyContext.Instance.CurrentUser.UserID;
            string companyDataPath = CompanyContext.Instance.CompanyDataPath;
            DirectoryInfo companyDirectoryInfo = new DirectoryInfo(companyDataPath);
            // FullName resolves a relative data path against the current directory, so the XML
            // always carries an absolute path.
            string companyFullPath = companyDirectoryInfo.FullName;

            //Building up the XML
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlDeclarationNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmlDoc.AppendChild(xmlDeclarationNode);
            // The finished shape is
            // <AutomaticBackup><Company><CompanyPath>path</CompanyPath><UserId>id</UserId></Company></AutomaticBackup>,
            // with the text values escaped by XmlDocument itself.
            XmlElement automaticBackupXmlElement = xmlDoc.CreateElement(
                "", AutomaticBackupXMLTags.AutomaticBackup.ToString(), "");
            xmlDoc.AppendChild(automaticBackupXmlElement);

            XmlElement companyXmlElement = xmlDoc.CreateElement(
                "", AutomaticBackupXMLTags.Company.ToString(), "");
            XmlElement companyPathXmlElement = xmlDoc.CreateElement(AutomaticBackupXMLTags.CompanyPath.ToString());
            XmlText companyPathXmlTextValue = xmlDoc.CreateTextNode(companyFullPath);
            companyPathXmlElement.AppendChild(companyPathXmlTextValue);
            XmlElement userIdXmlElement = xmlDoc.CreateElement(AutomaticBackupXMLTags.UserId.ToString());
            XmlText userIdXmlTextValue = xmlDoc.CreateTextNode(userId);
            userIdXmlElement.AppendChild(userIdXmlTextValue);
            companyXmlElement.AppendChild(companyPathXmlElement);
            companyXmlElement.AppendChild(userIdXmlElement);
            automaticBackupXmlElement.AppendChild(companyXmlElement);

            // HTML encoding turns the XML's angle brackets and quotes into entities, so they do
            // not break the single command-line argument, e.g.
            // /StartWith=&lt;AutomaticBackup&gt;...
            string htmlEncodedXML = HttpUtility.HtmlEncode(xmlDoc.InnerXml);

            string backupExePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "ZenvatoBackup.exe");
            string arg = string.Format("/{0}={1}", "StartWith", htmlEncodedXML);
            try
            {
                // The advisor event is raised only after Process.Start returns without throwing,
                // so a missing ZenvatoBackup.exe produces neither a backup window nor an event.
                System.Diagnostics.Process.Start(backupExePath, arg);
                GenerateAutomaticOnlineBackupLaunchEvent();
            }
            catch
            {
                //eat the exception
            }
        }

        private static void GenerateAutomaticOnlineBackupLaunchEvent()
        {
            Sage.Zenvato.UI.Advisor.InProductAdvisor.SendHostWindowEventsToAdvisor(
                Sage.Zenvato.UI.Advisor.InProductAdvisor.ZenvatoMainWindowId,
                System.IntPtr.Zero,
                "AutomaticOnlineBackup_Launch",
                null);
        }

        #region Private members
        /// <summary>
        /// Element names come from ToString of these members, so renaming a member changes the XML
        /// that the backup program receives.
        /// </summary>
        private enum AutomaticBackupXMLTags
        {
            AutomaticBackup,
            Company,
            CompanyName,
            CompanyGuid,
            CompanyPath,
            BackupPath,
            UserId,
            Password,
            IncludeCompanyName,
            IncludeArchives,
            IncludeAttachments,
            LogoutBeforeBackup,
            BackupExistMode
        }
        #endregion
    }
}
