namespace ZenvatoBackup
{
    /// <summary>
    /// The program's own strings (Resources.resx): the title of its message boxes and the answers
    /// after a backup that the configuration form runs.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager s_resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new global::System.Resources.ResourceManager("ZenvatoBackup.Resources", typeof(Resources).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static string TITLE
        {
            get { return ResourceManager.GetString("TITLE"); }
        }

        internal static string BACKUP_SUCCESSFUL
        {
            get { return ResourceManager.GetString("BACKUP_SUCCESSFUL"); }
        }

        internal static string BACKUP_NOT_SUCCESSFUL
        {
            get { return ResourceManager.GetString("BACKUP_NOT_SUCCESSFUL"); }
        }
    }
}
