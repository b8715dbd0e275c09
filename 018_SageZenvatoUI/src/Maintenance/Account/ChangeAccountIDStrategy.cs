/*
 * Fills the base capture-ID strategy's fields with the localized title and both ID labels, a
 * 15-character cap on the new ID and a help topic for changing an account's ID.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Account
{
    /// <summary>
    /// End to End Change Account ID strategy.
    /// </summary>
    public class ChangeAccountIDStrategy : BaseCaptureIDStrategy
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ChangeAccountIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Account.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Account.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Account.NewIDLabel", false);
            // Limits the new ID to 15 characters.
            m_newIDMaxLength = 15;
            m_helpTopic = 16350;
        }
    }
}
