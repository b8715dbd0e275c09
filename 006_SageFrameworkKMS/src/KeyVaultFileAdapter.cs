/*
 * Defines the storage contract behind KeyVaultFile. ReadFile returns the category-to-DEK map and
 * all keys, WriteFile receives both back, and two members initialize or detect a store.
 */
using System.Collections.Generic;
using Sage.Framework.KMS.Interfaces;

namespace Sage.Framework.KMS
{
    abstract class KeyVaultFileAdapter
	{
		protected KeyVaultFileAdapter()
		{}

        internal abstract void ReadFile(out Dictionary<int, int> currentDEKList, out Dictionary<int, IKeyData> keyList);
        internal abstract void WriteFile(Dictionary<int, int> currentDEKList,Dictionary<int, IKeyData> keyList);

        #region Initialization
        internal abstract void InitializeKeyVault();
        internal abstract bool IsKeyVaultInitialized();
        #endregion
    }
}
