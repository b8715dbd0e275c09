/*
 * Loads assemblies by name or path and rejects any whose signing check against the calling
 * assembly fails. It then reads licensing state from static properties of a registration type in
 * the BI assembly, using reflection. Every property getter reloads and re-verifies that assembly
 * before reading, and treats a null property value as false or zero.
 */
using Sage.Zenvato.Common.Tools;
using System;
using System.Reflection;

namespace Sage.Zenvato.Common
{
	public class EvdaviaAssemblyHelper
	{
		/// <summary>
		/// Full type name that every licensing property looks up in the assembly returned by
		/// LoadBIAssembly.
		/// </summary>
		private static readonly string TYPE_REGISTRATION_MANAGER = "Sage.Zenvato.BI.RegistrationManager";

		/// <summary>
		/// Resolves the assembly by display name. A load failure surfaces as whatever Assembly.Load
		/// throws, and a failed signing check throws UnauthorizedAccessException instead of
		/// returning the assembly.
		/// </summary>
		public static Assembly LoadAssembly(string assemblyName)
		{
			Assembly assembly = Assembly.Load(assemblyName);
			// GetCallingAssembly gives the assembly whose code called this method, so the check
			// compares the loaded assembly against that caller.
			if (!SignTools.VerifyAuthenticodeSigning(Assembly.GetCallingAssembly(), assembly))
			{
				throw new UnauthorizedAccessException("Not a Sage DLL");
			}
			return assembly;
		}

		/// <summary>
		/// Applies the same check as LoadAssembly, but loads from a file path.
		/// </summary>
		public static Assembly LoadAssemblyFrom(string assemblyFileName)
		{
			Assembly assembly = Assembly.LoadFrom(assemblyFileName);
			if (!SignTools.VerifyAuthenticodeSigning(Assembly.GetCallingAssembly(), assembly))
			{
				throw new UnauthorizedAccessException("Not a Sage DLL");
			}
			return assembly;
		}

		public static Assembly LoadBIAssembly()
		{
			return EvdaviaAssemblyHelper.LoadAssembly("Sage.Zenvato.BI");
		}

		public static int TrialDaysRemaining
		{
			get
			{
				int result = 0;
				object obj = ReflectionHelper.ReadStaticProperty(EvdaviaAssemblyHelper.LoadBIAssembly(), EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "TrialDaysRemaining", null);
				if (obj != null)
				{
					// Unboxing throws InvalidCastException if the property yields anything but a
					// boxed int.
					result = (int)obj;
				}
				return result;
			}
		}

		public static bool IsTrial
		{
			get
			{
				bool result = false;
				object obj = ReflectionHelper.ReadStaticProperty(EvdaviaAssemblyHelper.LoadBIAssembly(), EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "IsTrial", null);
				if (obj != null)
				{
					result = (bool)obj;
				}
				return result;
			}
		}

		public static bool RegisteredOrInTrial
		{
			get
			{
				Assembly assembly = EvdaviaAssemblyHelper.LoadBIAssembly();
				if (assembly != null)
				{
					object obj = ReflectionHelper.ReadStaticProperty(assembly, EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "IsRegistered", null);
					// Registration alone is enough; otherwise both trial flags must read true, so
					// IsTrialInitialized true with IsTrial false returns false.
					if (obj != null && (bool)obj)
					{
						return true;
					}
					object obj2 = ReflectionHelper.ReadStaticProperty(assembly, EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "IsTrialInitialized", null);
					object obj3 = ReflectionHelper.ReadStaticProperty(assembly, EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "IsTrial", null);
					if (obj2 != null && obj3 != null && (bool)obj2 && (bool)obj3)
					{
						return true;
					}
				}
				return false;
			}
		}

		public static bool IsRegistered
		{
			get
			{
				Assembly assembly = EvdaviaAssemblyHelper.LoadBIAssembly();
				if (assembly != null)
				{
					object obj = ReflectionHelper.ReadStaticProperty(assembly, EvdaviaAssemblyHelper.TYPE_REGISTRATION_MANAGER, "IsRegistered", null);
					if (obj != null && (bool)obj)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
