using System;
using System.Configuration;
using System.IO;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Accesses the Zenvato.exe.config file
	/// </summary>
	public class AppConfigAccessor
	{
		private static Configuration GetAppConfiguration()
		{
			Configuration config = null;

			// Create a mapped executable where the config file is
			ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();

			try
			{
				// A missing config file yields null, and callers fall back to their default
				// values. Other exceptions are passed on to the caller.
				configFileMap.ExeConfigFilename = System.IO.Path.Combine(ZenvatoPaths.ProgramPath, ZenvatoPaths.ZenvatoAppConfig);

				// Open the ZenvaTo config file
				config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
			}
			catch(FileNotFoundException)
			{ }

			return config;
		}

		public static string GetAppConfigValue(string key, string defaultValue)
		{
			// Open the config file
			Configuration config = GetAppConfiguration();

			// Must have a valid config file
			if (null != config)
			{
				// Must have an AppSettings section
				AppSettingsSection appSection = config.AppSettings;

				if (null != appSection)
				{
					// Try to get the key object
					KeyValueConfigurationElement keyObject = appSection.Settings[key];

					// Check to see if the setting exists
					if ((null != keyObject) && (false == String.IsNullOrEmpty(keyObject.Value)))
					{
						return keyObject.Value.ToString();
					}
				}
			}

			// Return the default value
			return defaultValue;
		}

        public static int GetEnvironment(int numberOfSupportedEnvironments, string key)
        {
            int environment = 0;

            try
            {
                // This reads the running program's own app settings, not the mapped Zenvato config
                // file. A value that will not parse leaves the result at 0.
                int.TryParse(ConfigurationManager.AppSettings.Get(key), out environment);
            }
            catch
            {
            }

            // An out-of-range value falls back to environment 0.
            if (environment < 0 || environment >= numberOfSupportedEnvironments)
            {
                environment = 0;
            }

            return environment;
        }
		
	} // class AppConfigAccessor
} // namespace Sage.Zenvato.Common
