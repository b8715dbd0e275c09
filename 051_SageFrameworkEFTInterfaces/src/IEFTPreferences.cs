/*
 * Contract to store and read named preferences, each as either a bool or a string.
 */
using System;

namespace Sage.Framework.EFT.Interfaces
{
	public interface IEFTPreferences
	{
        void SetPreference(String key, bool value);

        void SetPreference(String key, String value);

        bool GetBooleanPreference(string keyName);

        string GetStringPreference(string keyName);
	}
}
