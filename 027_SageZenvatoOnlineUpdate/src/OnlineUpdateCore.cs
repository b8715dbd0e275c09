using System;
using Sage.Zenvato.OnlineUpdate;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;

namespace Sage.Zenvato.OnlineUpdate
{
    /// <summary>
    /// Process-wide singleton holding the update and installed-product collections; each is created
    /// and read once, on first access.
    /// </summary>
    public class OnlineUpdateCore
    {
        private static OnlineUpdateCore m_Instance = null;
        private UpdateProgramInfoCollection m_UpdatesCollection = null;
        private InstalledProductInfoCollection m_InstalledProductsCollection = null;

        /// <summary>
        /// True only when at least one installed product was read. A failed read is kept as an
        /// empty collection, so later calls return false without reading again.
        /// </summary>
        public bool IsValidInstance
        {
            get {
                try
                {
                    return InstalledProductsCollection.Count > 0;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }

        public UpdateProgramInfoCollection UpdateCollection
        {
            get
            {
                // Read once from storage on first access; later calls return the same instance
                // without rereading.
                if (m_UpdatesCollection == null)
                {
                    m_UpdatesCollection = new UpdateProgramInfoCollection();
                    
                    if (m_UpdatesCollection == null)
                        throw new InvalidOperationException("OnlineUpdateCore.UpdateCollection could not be created!!");
                    
                    // Doing this here, instead of in the UpdateProgramInfoCollection constructor, so that we don't have to
                    // change much of the original DL Code for the targetted release.
                    UpdateProgramInfoStorage.Instance.ReadUpdatesCollection(m_UpdatesCollection);
                }
                return m_UpdatesCollection;
            }
        }

        public InstalledProductInfoCollection InstalledProductsCollection
        {
            get
            {
                if (m_InstalledProductsCollection == null)
                {
                    m_InstalledProductsCollection = new InstalledProductInfoCollection();    
                    
                    if (m_InstalledProductsCollection == null)
                        throw new InvalidOperationException("OnlineUpdateCore.InstalledProductsCollection could not be created!!");

                    // Doing this here, instead of in the InstalledProductInfoCollection constructor, so that we don't have to
                    // change much of the original DL Code for the targetted release.
                    m_InstalledProductsCollection.ReadZenvatoProducts();

                    // The empty collection stays in the field after this throw, so later accesses
                    // return it instead of reading again or throwing.
                    if (m_InstalledProductsCollection.Count == 0)
                        throw new InvalidOperationException("InstalledProductsCollection.ReadZenvatoProducts() could not read any valid products!!");
                }
                return m_InstalledProductsCollection;
            }
        }

        public bool IsDownloadActive
        {
            get;
            set;
        }

        private OnlineUpdateCore()
        {
            IsDownloadActive = false;
            return;
        }
        
        public static OnlineUpdateCore Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new OnlineUpdateCore();

                return m_Instance;
            }
        }

        /// <summary>
        /// Copies installed versions onto matching update entries; entries with no installed
        /// product keep their previous ClientVersion.
        /// </summary>
        public void RefreshCollectionsForNewlyAddedProducts()
        {
            InstalledProductsCollection.ReadZenvatoProducts();

            foreach (UpdateProgramInfo upi in UpdateCollection)
            {
                InstalledProductInfo ipi = InstalledProductsCollection.GetProductWithName(upi.ProgramName);
                if (ipi != null)
                {
                    // The UpdateCollection items contains all possible products the Customer can install.
                    // The condition above will only hold true for installed products.
                    // So we update the installed version in the UpdateCollection
                    upi.ClientVersion = ipi.ProductVersion;
                }
            }
        }

        /// <summary>
        /// Sets SelectedForDownload only on MainProgram and Tax entries, leaving other types
        /// unchanged. Returns true if any of them has a newer server version.
        /// </summary>
        public bool CheckForUnseenUpdates()
        {
            bool newUpdatesPresent = false;

            // For new updates: check if Server Version field is populated AND
            // Client Version field is populated (for Main Products) or the item is a Tax update
            foreach (UpdateProgramInfo updateinfoitem in UpdateCollection)
            {
                if (updateinfoitem.OnlineUpdateType == UpdateProgramInfo.UpdateType.MainProgram ||
                            updateinfoitem.OnlineUpdateType == UpdateProgramInfo.UpdateType.Tax)
                {
                    // Tax entries are compared even with an empty ClientVersion; main programs
                    // need an installed version.
                    if (updateinfoitem.ClientVersion.Length > 0 ||
                        updateinfoitem.OnlineUpdateType == UpdateProgramInfo.UpdateType.Tax)
                    {
                        // Check for unseen update now
                        if ((updateinfoitem.ServerVersion != string.Empty) &&
                            ProductVersionChecker.VersionIsLess(updateinfoitem.ClientVersion, updateinfoitem.ServerVersion))
                        {
                            newUpdatesPresent = true;
                            updateinfoitem.SelectedForDownload = true;
                        }
                        else
                        {
                            // There is no new version
                            updateinfoitem.SelectedForDownload = false;
                        }
                    }
                    else
                    {
                        // Main products that are not installed are not selected
                        updateinfoitem.SelectedForDownload = false;
                    }
                }
            }

            return newUpdatesPresent;
        }
    }
}
