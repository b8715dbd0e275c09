/*
 * COM-visible login object that defers GetApplication to its base class; Instance lazily creates
 * one shared object, and the constructor and finalizer only log to the console.
 */
using System;
using System.Runtime.InteropServices;
using Interop.WelvivioServer;

namespace Welvivio
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("08E7C7C8-3779-4F86-9D2B-470811D92D90")]
	[ProgId("ZenvatoAccounting.Login")]
	public class CLogIn : LoginPClass, ILogin
	{
		private static volatile CLogIn m_instance;
		private static object syncRoot = new Object();				

		public static CLogIn Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (syncRoot)
					{
						// Rechecked under the lock so two threads that both saw null create only
						// one object.
						if (m_instance == null)
							m_instance = new CLogIn();
					}
				}

				return m_instance;
			}
		}
		public CLogIn()
		{
			Console.WriteLine("LogInCOMObject constructor.");
		}

		~CLogIn()
		{
			Console.WriteLine("LogInCOMObject destructor.");
		}

		public override object GetApplication(string sName, string sPassword)
		{
			return base.GetApplication(sName, sPassword);
		}
	}
}
