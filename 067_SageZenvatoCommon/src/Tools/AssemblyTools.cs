/*
 * Creates an object of a configured type from a plugin assembly after checking the assembly's
 * signatures. CreateInstance reads the assembly file name and full class name from app settings.
 * It tries the exe configuration first, then the web configuration if the exe one throws
 * ArgumentException, then an optional alternate file, and finally the caller's defaults. The names
 * go through CreateInstanceByName, which resolves the file beside the executing assembly, to the
 * private CreateInstanceByFullPath, which loads the assembly, runs SignTools.VerifySigning and
 * instantiates the matching type. Failures surface as AssemblyException carrying an
 * AssemblyIssueType.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;



namespace Sage.Zenvato.Common.Tools
{
	#region AssemblyException
	/// <summary>
	/// Exception whose IssueType tells callers which stage failed; the one-argument constructor
	/// uses the enum value's name as the message.
	/// </summary>
	public class AssemblyException : ApplicationException
	{
		AssemblyIssueType m_issueType;

        public AssemblyException(AssemblyIssueType issueType)
            : base(issueType.ToString())
        {
			m_issueType = issueType;
		}

		public AssemblyException(AssemblyIssueType issueType, string msg, Exception ex) : base(msg, ex)
		{
			m_issueType = issueType;
		}
			
		public AssemblyIssueType IssueType
		{
			get {return m_issueType;}
		}		
	}
	#endregion
	
	public class AssemblyTools
	{

		#region configHelpers
		private const string CONFIG_ASSEMBLY_SUFFIX = "_Assembly";
		private const string CONFIG_CLASSNAME_SUFFIX = "_ClassName";

		/// <summary>
		/// Maps a DynamicClasses value to the prefix of its two app-setting keys. Only DataStreams
		/// has a prefix here, so any other value yields an empty prefix and the keys become just
		/// "_Assembly" and "_ClassName".
		/// </summary>
		private static string GetConfigKeyPrefix(DynamicClasses dynaClass)
		{
			string key = string.Empty;


				switch (dynaClass)
				{
					case DynamicClasses.DataStreams:
						key = "Kms_Syek";
						break;

		}




			return key;
		}

		/// <summary>
		/// Returns true only when both settings are non-empty. A missing key leaves its out value
		/// as an empty string, and a null configuration or section simply gives false.
		/// </summary>
		private static bool GetClassInfo(Configuration config, string assemblyKey, out string assemblyName, string classNameKey, out string className)
		{
			bool success = false;
			assemblyName = string.Empty;
			className = string.Empty;

			if (config != null)
			{					
				AppSettingsSection appSettings = config.AppSettings;		
			
				if (appSettings != null)
				{
					KeyValueConfigurationElement elem = appSettings.Settings[assemblyKey];
					if (elem != null)
					{
						assemblyName = elem.Value;
					}

					elem = appSettings.Settings[classNameKey];
					if (elem != null)
					{
						className = elem.Value;
					}

					if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(className))
					{
						success = true;
					}
				}
			}
			return success;
		}
		#endregion configHelpers
        public static InterfaceName CreateInstance<InterfaceName>(DynamicClasses dynaClass, object[] constructorParameters,
															string altConfigFile,
															string defaultAssemblyName, 
															string defaultClassName)
		{
			string sConfigKeyPrefix = GetConfigKeyPrefix(dynaClass);
			string sAssemblyKey = sConfigKeyPrefix + CONFIG_ASSEMBLY_SUFFIX;
			string sClassNameKey = sConfigKeyPrefix + CONFIG_CLASSNAME_SUFFIX;
			string sAssemblyName = string.Empty;
			string sClassName = string.Empty;
			bool success = false;

				// An ArgumentException from opening the exe configuration switches the lookup to
				// the web application's configuration instead.
				try
				{
					success = GetClassInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), sAssemblyKey, out sAssemblyName, sClassNameKey, out sClassName);
				}
				catch (ArgumentException)
				{
					success = GetClassInfo(System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(null), sAssemblyKey, out sAssemblyName, sClassNameKey, out sClassName);
				}

			// The alternate file is resolved next to the executing assembly; if it cannot be
			// found, the FileNotFoundException is swallowed and lookup falls through to the
			// defaults.
			if (!success && !string.IsNullOrEmpty(altConfigFile))
			{
				ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
				try
				{
					fileMap.ExeConfigFilename = GetPathFromExecutingAssembly(altConfigFile);
					success = GetClassInfo(ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None), sAssemblyKey, out sAssemblyName, sClassNameKey, out sClassName);
				}
				catch (FileNotFoundException)
				{
					//eat this exception
				}
			}

			// Defaults apply only when both are non-empty; otherwise InvalidConfiguration stops
			// creation before anything is loaded.
			if(!success && !string.IsNullOrEmpty(defaultAssemblyName) && !string.IsNullOrEmpty(defaultClassName))
			{
				sAssemblyName = defaultAssemblyName;
				sClassName = defaultClassName;
				success = true;
			}

			if(!success)
			{
				throw new AssemblyException(AssemblyIssueType.InvalidConfiguration);
			}
					
			InterfaceName dynaClassInstance = CreateInstanceByName<InterfaceName>(sAssemblyName, sClassName, constructorParameters);

			return dynaClassInstance;
        }
        /// <summary>
        /// Skips the separate existence check because path resolution already throws
        /// FileNotFoundException, which is turned into AssemblyIssueType.FileNotFound.
        /// </summary>
        public static InterfaceName CreateInstanceByName<InterfaceName>(string assemblyName, string className, object[] constructorParameters)
		{
			try
			{
                return CreateInstanceByFullPath<InterfaceName>(GetPathFromExecutingAssembly(assemblyName), className, constructorParameters, false);
			}
			catch(FileNotFoundException)
			{
				throw new AssemblyException(AssemblyIssueType.FileNotFound);
			}
		}

        public static InterfaceName CreateInstanceByFullPath<InterfaceName>(string assemblyFullPath, string typeName, object[] ctorParams)
        {
            return CreateInstanceByFullPath<InterfaceName>(assemblyFullPath, typeName, ctorParams, true);
        }

        /// <summary>
        /// Any exception from Assembly.LoadFrom becomes CantLoad, with the original as inner
        /// exception. A signing problem throws with the issue type returned by SignTools before any
        /// type is touched.
        /// </summary>
        private static InterfaceName CreateInstanceByFullPath<InterfaceName>(string assemblyFullPath, string typeName, object[] ctorParams, bool checkPathExists)
        {            
            Assembly assembliesToValidateForUser = null;
            InterfaceName defaultInterfaceImplementation = default(InterfaceName);

            if (checkPathExists)
            {
                if (!File.Exists(assemblyFullPath))
                {
                    throw new AssemblyException(AssemblyIssueType.FileNotFound);
                }
            }

            try
            {
                assembliesToValidateForUser = Assembly.LoadFrom(assemblyFullPath);
            }
            catch (Exception e)
            {
                throw new AssemblyException(AssemblyIssueType.CantLoad, string.Empty, e);
            }

            AssemblyIssueType checkResult = SignTools.VerifySigning(assembliesToValidateForUser);
            if (checkResult != AssemblyIssueType.NoIssue)
            {
                throw new AssemblyException(checkResult);
            }
			
			// A type matches when Namespace + "." + Name equals typeName exactly and it implements
			// an interface with InterfaceName's simple name; for example, "A.B.Widget" matches
			// Widget in namespace A.B. The loop stops at the first match, and if none matches,
			// default(InterfaceName) is returned.
			foreach (Type type in assembliesToValidateForUser.GetTypes())
			{
				if (string.Format(@"{0}.{1}", type.Namespace, type.Name) == typeName && 
					type.GetInterface(typeof(InterfaceName).Name) != null )
				{
					try
					{
						// Only InvalidCastException and ApplicationException are wrapped, as
						// InvalidType and Unknown; other exceptions from construction propagate
						// unchanged.
						defaultInterfaceImplementation = (InterfaceName) System.Activator.CreateInstance(type, ctorParams);
					}
					catch(InvalidCastException icex)
					{
						throw new AssemblyException(AssemblyIssueType.InvalidType, string.Empty, icex);
					}
					catch(ApplicationException appEx)
					{
						throw new AssemblyException(AssemblyIssueType.Unknown, appEx.Message, appEx);
					}
					break;
				}
			}

			return defaultInterfaceImplementation;
        }

		/// <summary>
		/// Looks for fileName first in the directory of the executing assembly's Location, then in
		/// the directory of its CodeBase. For example, Location dir\lib.dll and fileName other.dll
		/// give dir\other.dll. Throws FileNotFoundException when CodeBase is not a file URI or the
		/// second path does not exist either.
		/// </summary>
		private static string GetPathFromExecutingAssembly(string fileName)
		{	
			
			string assemblyPath = null;
			Assembly execAssembly = Assembly.GetExecutingAssembly();

			// try assembly location
			assemblyPath = Path.Combine(Path.GetDirectoryName(execAssembly.Location), fileName);

			if (!File.Exists(assemblyPath))
			{
				// try CodeBase
				Uri codeBaseUri = new Uri(execAssembly.CodeBase);
				if (!codeBaseUri.IsFile)
				{
					throw new FileNotFoundException("Could not find file using executing assembly's path", assemblyPath);
				}
				assemblyPath = Path.Combine(Path.GetDirectoryName(codeBaseUri.LocalPath), fileName);

				// still can't find local file
				if (!File.Exists(assemblyPath))
				{
					throw new FileNotFoundException("Could not find file using executing assembly's path", assemblyPath); 
				}
			}
			return assemblyPath;
		}		
	}
} 
