// Belongs to 067 (Sage.Zenvato.Common, named by its users 060 and 065); kept here only until it is
// moved to 067_SageZenvatoCommon/src/WebHelp.cs.
using System;
using System.Configuration;
using System.Diagnostics;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Context help on the web: opens the topic of a help system in the browser, at the address in
    /// the setting OnlineHelpUrl ({0} the help system, {1} the topic number).
    /// </summary>
    public static class WebHelp
    {
        public enum AliasHelpFile
        {
            ZenvatoHelpSystem,
            PTXHelpSystem,
            CorporateHelp,
        }

        /// <summary>
        /// False when no online help address is set or the browser could not be started, so the
        /// caller falls back to the local help file.
        /// </summary>
        public static bool DoOnlineHelp(AliasHelpFile aliasFile, long topicId)
        {
            string url = ConfigurationManager.AppSettings["OnlineHelpUrl"];
            if (string.IsNullOrEmpty(url))
                return false;
            try
            {
                Process.Start(string.Format(url, aliasFile, topicId));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
