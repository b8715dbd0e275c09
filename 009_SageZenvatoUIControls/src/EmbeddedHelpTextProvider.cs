using System;
using System.Resources;
using System.Reflection;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System.Text;
using ResourceManager = System.Resources.ResourceManager;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Class to handle a tooltip content provider implementation that pulls the content from a resource file.
    /// </summary>
    public class EmbeddedHelpTextProvider : ISageToolTipContentProvider
    {
        /// <summary>
        /// The field is static, so one ResourceManager is shared by every provider and created on
        /// first use.
        /// </summary>
        private static ResourceManager m_Resources;

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>The resources.</value>
        public ResourceManager Resources
        {
            get
            {
                if (null == m_Resources)
                {
                    // The base name must match the embedded resource's full manifest name in this
                    // assembly, or lookups fail.
                    m_Resources = new ResourceManager(
                        "Sage.Zenvato.UI.Controls.Resources.EmbeddedHelpStrings"
                        , Assembly.GetExecutingAssembly());
                }
                return m_Resources;
            }
        }

        /// <summary>
        /// Gets the content for the tooltip associated with the specified associated control
        /// and the specified key.
        /// </summary>
        /// <param name="toolTipKey">A string that specifies the type of tool tip content to provide.</param>
        /// <returns>The content for the tooltip associated with the specified associated control
        /// and the specified key.</returns>
        public string GetToolTip(string toolTipKey)
        {
            // A missing key returns null, which becomes an empty string, so callers never get
            // null.
            string toolTip = Resources.GetString(toolTipKey);
            if (null != toolTip)
            {
                // Resource text stores line breaks as the two characters backslash and n, and
                // these are turned into real newlines.
                toolTip = toolTip.Replace(@"\n", "\n");
            }
            else
            {
                toolTip = string.Empty;
            }

            return toolTip;            
        }
    }
}
