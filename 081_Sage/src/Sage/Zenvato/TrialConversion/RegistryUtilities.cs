#region Using directives

using System;
using Microsoft.Win32;
using System.Security.Permissions;

#endregion

namespace Sage.Zenvato.TrialConversion
{
    /// <summary>
    /// This class encompasses a set of methods that deal with the registry.
    /// </summary>
    [RegistryPermissionAttribute(SecurityAction.Assert, ViewAndModify = @"HKEY_CURRENT_USER")]
    [RegistryPermissionAttribute(SecurityAction.Assert, ViewAndModify = @"HKEY_LOCAL_MACHINE")]

    public class RegistryUtilities
    {
        /// <summary>
        /// Rename a subKey
        /// </summary>
        /// <param name="parentKey">
        /// A RegistryKey object that represents the parent key.
        /// </param>
        /// <param name="subKeyName">
        /// A String denoting the subkey to rename.
        /// </param>
        /// <param name="newSubKeyName">
        /// A String denoting the new subkey name.
        /// </param>
        public bool RenameSubKey(RegistryKey parentKey, string subKeyName, string newSubKeyName)
        {
            // The source key is deleted only after CopyKey reports success. If the copy fails, the
            // old key stays as it was.
            if (CopyKey(parentKey, subKeyName, newSubKeyName))
            {
                // Delete the key recursively
                parentKey.DeleteSubKeyTree(subKeyName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copy a registry key.
        /// </summary>
        /// <param name="parentKey">
        /// A RegistryKey object that represents the parent key.
        /// </param>
        /// <param name="keyNameToCopy">
        /// A String denoting the subkey to copy.
        /// </param>
        /// <param name="newKeyName">
        /// A String denoting the key name to copy to.
        /// </param>
        /// <returns>
        /// true if copying source subkey to target key was successful.
        /// </returns>
        public bool CopyKey(RegistryKey parentKey, string keyNameToCopy, string newKeyName)
        {

            // CreateSubKey runs before the source is checked, so the destination key exists even
            // when the source is missing and false is returned.
            using (RegistryKey destinationKey = parentKey.CreateSubKey(newKeyName))
            {
                using (RegistryKey sourceKey = parentKey.OpenSubKey(keyNameToCopy))
                {
                    if (destinationKey == null || sourceKey == null)
                    {
                        return false;
                    }

                    RecurseCopyKey(sourceKey, destinationKey);

                    return true;
                }
            }
        }


        /// <summary>
        /// Copies depth first and keeps each value's RegistryValueKind. Destination values with the
        /// same names are overwritten, and extra ones are left in place.
        /// </summary>
        private void RecurseCopyKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            // Copy all values at this level
            foreach (string valueName in sourceKey.GetValueNames())
            {
                // GetValue without options expands environment variables in ExpandString values,
                // so the copy holds the expanded text.
                object objValue = sourceKey.GetValue(valueName);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }

            foreach (string subkeyName in sourceKey.GetSubKeyNames())
            {
                // Source subkeys are opened read-only, since they are only read. Each handle is
                // disposed after its subtree is copied.
                using (RegistryKey sourceSubkey = sourceKey.OpenSubKey(subkeyName))
                    using (RegistryKey destSubkey = destinationKey.CreateSubKey(subkeyName))
                        RecurseCopyKey(sourceSubkey, destSubkey);
            }
        }
    }
}
