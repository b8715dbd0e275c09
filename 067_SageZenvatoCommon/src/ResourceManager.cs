using System.Reflection;
using System.Resources;
using System.Drawing;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.InterOp.Managed;


namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Lazily created singleton that looks up strings, icons and images in the current flavor's
    /// resources first, then in the standard ones.
    /// </summary>
    public class ResourceManager
    {
        #region Constants
        private const string resourceLocation = "Sage.Zenvato.Common.Resources.";

        private const string baseStringTableName = "Strings";
        private const string baseImageTableName = "Images";
        private const string baseIconTableName = "Icons";
        private const string redirectorName = "FlavorRedirector";
        #endregion

        #region Fields
        /// <summary>
        /// The shortened flavor string to reference
        /// </summary>
        private string m_CurrentFlavorString;

        /// <summary>
        /// The assembly that contains the resource files.
        /// </summary>
        private Assembly m_CurrentAssembly;

        /// <summary>
        /// Manager for flavor-specific strings.  Null if no flavor is set.
        /// </summary>
        private System.Resources.ResourceManager m_FlavorStringResourceManager;

        /// <summary>
        /// Manager for strings that span all flavors
        /// </summary>
        private System.Resources.ResourceManager m_StandardStringResourceManager;

        /// <summary>
        /// Manager for flavor-specific icons.  Null if no flavor is set.
        /// </summary>
        private System.Resources.ResourceManager m_FlavorIconResourceManager;

        /// <summary>
        /// Manager for icons that span all flavors.
        /// </summary>
        private System.Resources.ResourceManager m_StandardIconResourceManager;

        /// <summary>
        /// Manager for flavor-specific images.  Null if no flavor is set.
        /// </summary>
        private System.Resources.ResourceManager m_FlavorImageResourceManager;

        /// <summary>
        /// Manager for images that span all flavors.
        /// </summary>
        private System.Resources.ResourceManager m_StandardImageResourceManager;

        /// <summary>
        /// Central location to check for redirecting some resources to other flavors.
        /// </summary>
        private System.Resources.ResourceManager m_FlavorRedirector;

        /// <summary>
        /// Singleton object
        /// </summary>
        private static ResourceManager m_Instance;
        #endregion

        #region Constructors
        private ResourceManager()
        {
            m_CurrentAssembly = Assembly.GetExecutingAssembly();
            string StrTableName = resourceLocation + baseStringTableName;
            string ImageTableName = resourceLocation + baseImageTableName;
            string IconTableName = resourceLocation + baseIconTableName;

            m_StandardStringResourceManager = new System.Resources.ResourceManager(StrTableName, m_CurrentAssembly);
            m_StandardIconResourceManager = new System.Resources.ResourceManager(IconTableName, m_CurrentAssembly);
            m_StandardImageResourceManager = new System.Resources.ResourceManager(ImageTableName, m_CurrentAssembly);
            m_FlavorRedirector = new System.Resources.ResourceManager(resourceLocation + redirectorName, m_CurrentAssembly);

            // Loads the flavor-specific managers, which start out null.
            RefreshForFlavorChange();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fetches a string resource from the executing assembly
        /// </summary>
        /// <param name="key">The unique string to retrieve</param>
        /// <param name="isFlavorSpecific">True to only retrieve flavor-specific string, false
        /// to only retrieve the standard string.</param>
        /// <returns>A string found in the resource file</returns>
        public string GetString(string key, bool isFlavorSpecific)
        {
            return GetObject(key, ResourceType.String, isFlavorSpecific) as string;
        }

        /// <summary>
        /// Fetches a string resource from the executing assembly
        /// </summary>
        /// <param name="key">The unique ID to retrieve</param>
        /// <param name="isFlavorSpecific">True to only retrieve flavor-specific string, false
        /// to only retrieve the standard string.</param>
        /// <returns>A string found in the resource file</returns>
        public string GetString(int key, bool isFlavorSpecific)
        {
            return GetString(key.ToString(), isFlavorSpecific);
        }

        /// <summary>
        /// Fetches a string resource from the executing assembly
        /// </summary>
        /// <param name="key">The unique ID to retrieve.</param>
        /// <returns>A string found in the resource file.</returns>
        public string GetString(string key)
        {
            return GetString(key, true);
        }

        /// <summary>
        /// Fetches a string resource from the executing assembly
        /// </summary>
        /// <param name="key">The unique ID to retrieve.</param>
        /// <returns>A string found in the resource file.</returns>
        public string GetString(int key)
        {
            return GetString(key.ToString(), true);
        }

        public Icon GetIcon(string key, bool isFlavorSpecific)
        {
            return GetObject(key, ResourceType.Icon, isFlavorSpecific) as Icon;
        }

        public Icon GetIcon(string key)
        {
            return GetIcon(key, true);
        }

        public Image GetImage(string key, bool isFlavorSpecific)
        {
            return GetObject(key, ResourceType.Image, isFlavorSpecific) as System.Drawing.Image;
        }

        public Image GetImage(string key)
        {
            return GetImage(key, true);
        }

        /// <summary>
        /// The result is copied again after MakeTransparent, so the returned bitmap is a separate
        /// object from the temporary one.
        /// </summary>
        public Image GetImageAsTransparent(string resourceKey, Color background)
        {
            // A missing image makes the Bitmap constructor throw here.
            Bitmap tempImage = new Bitmap(GetImage(resourceKey));
            tempImage.MakeTransparent(background);
            return new Bitmap(tempImage);
        }

        private object GetObject(string key, ResourceType type, bool isFlavorSpecific)
        {
            object retVal = null;
            System.Resources.ResourceManager flavorManager, standardManager;

            // Grab the appropriate resource manager
            switch (type)
            {
                case ResourceType.String:
                    flavorManager = m_FlavorStringResourceManager;
                    standardManager = m_StandardStringResourceManager;
                    break;
                case ResourceType.Icon:
                    flavorManager = m_FlavorIconResourceManager;
                    standardManager = m_StandardIconResourceManager;
                    break;
                case ResourceType.Image:
                    flavorManager = m_FlavorImageResourceManager;
                    standardManager = m_StandardImageResourceManager;
                    break;
                default:
                    flavorManager = null;
                    standardManager = null;
                    break;
            }

            if (isFlavorSpecific)
            {
                // First look for the item in the flavor-specific resource file
                try
                {
                    // A null flavor manager is not caught here, so an unknown type would throw
                    // NullReferenceException.
                    retVal = flavorManager.GetObject(key);
                }
                catch (MissingManifestResourceException)
                {
                    retVal = null;
                }

                // Look for the flavor-independent string, if the flavor-specific string is null
                if (retVal == null)
                {
                    // Check the flavor redirector
                    try
                    {
                        // Redirect entries are keyed as "<flavor>.<key>" and hold the prefix of
                        // another flavor whose table is then searched.
                        string redirectKey = m_CurrentFlavorString + "." + key;
                        retVal = m_FlavorRedirector.GetObject(redirectKey);

                        // If we got a new prefix, go and fetch the resource with that prefix
                        if (retVal != null)
                        {
                            // Build the new resource file
                            string fetchLocation = null;
                            switch (type)
                            {
                                case ResourceType.String:
                                    fetchLocation = resourceLocation + (string)retVal + baseStringTableName;
                                    break;
                                case ResourceType.Icon:
                                    fetchLocation = resourceLocation + (string)retVal + baseIconTableName;
                                    break;
                                case ResourceType.Image:
                                    fetchLocation = resourceLocation + (string)retVal + baseImageTableName;
                                    break;
                            }

                            // Fetch the resource from the redirection
                            retVal = new System.Resources.ResourceManager(fetchLocation, m_CurrentAssembly).GetObject(key);
                        }
                    }
                    catch (MissingManifestResourceException)
                    {
                        retVal = null;
                    }
                }
            }

            // Check the standard resource
            if (retVal == null)
            {
                try
                {
                    retVal = standardManager.GetObject(key);

                    // Missing strings return a placeholder message instead of null; missing icons
                    // and images return null.
                    if ((retVal == null) && (type == ResourceType.String))
                        retVal = "Resource <" + key + "> not found.";
                }
                catch (MissingManifestResourceException exception)
                {
                    ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Resources, exception.Message);
                    // A missing standard resource table is logged and rethrown, unlike the flavor
                    // lookups, which fall through.
                    throw;
                }
            }

            return retVal;
        }

        public Image GetProductImage(string key)
        {
            return GetProductObject(key, ResourceType.Image) as System.Drawing.Image;
        }

        private object GetProductObject(string key, ResourceType type)
        {
            object retVal = null;
            System.Resources.ResourceManager productManager = null;

            switch (type)
            {
                case ResourceType.Image:
                    // Only images have a manager; for other types productManager stays null and
                    // GetObject throws.
                    productManager = new System.Resources.ResourceManager(resourceLocation + FlavorManager.GetRealFlavorBasedOnSerialNumber() + baseImageTableName, m_CurrentAssembly);
                    break;
                case ResourceType.String:
                    break;
                case ResourceType.Icon:
                    break;
            }

            try
            {
                retVal = productManager.GetObject(key);

                if ((retVal == null) && (type == ResourceType.String))
                    retVal = "Resource <" + key + "> not found.";
            }
            catch (MissingManifestResourceException exception)
            {
                ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Resources, exception.Message);
                throw;
            }

            return retVal;
        }

        /// <summary>
        /// Refresh the flavor resources in case the bootstrap serial has been set or the DataPath
        /// key has been changed.
        /// </summary>
        public void RefreshForFlavorChange()
        {
            string tempFlavorString = FlavorManager.GetFlavorShortName();

            // If there is a change, go ahead and update
            if (m_CurrentFlavorString != tempFlavorString)
            {
                m_CurrentFlavorString = tempFlavorString;

                string StringTableName = resourceLocation + m_CurrentFlavorString + baseStringTableName;
                string ImageTableName = resourceLocation + m_CurrentFlavorString + baseImageTableName;
                string IconTableName = resourceLocation + m_CurrentFlavorString + baseIconTableName;

                m_FlavorStringResourceManager = new System.Resources.ResourceManager(StringTableName, m_CurrentAssembly);
                m_FlavorIconResourceManager = new System.Resources.ResourceManager(IconTableName, m_CurrentAssembly);
                m_FlavorImageResourceManager = new System.Resources.ResourceManager(ImageTableName, m_CurrentAssembly);
            }
        }

        #endregion

        #region Properties
        public static ResourceManager Instance
        {
            get
            {
                // Not thread-safe; concurrent first calls may each create an instance.
                if(m_Instance == null)
                {
                    m_Instance = new ResourceManager();
                }
                return m_Instance;
            }
        }
        #endregion

        #region Private Types
        private enum ResourceType
        {
            String = 0,
            Image = 1,
            Icon = 2,
        }
        #endregion
    }
}
