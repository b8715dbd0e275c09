/*
 * Creates an IInteropCaller implementation from an assembly name and a class name, then calls
 * Initialize on it. The constructor throws if creation yields null. Dispose calls Cleanup once and
 * clears Instance, so later calls do nothing. The finalizer path calls no cleanup.
 */
using System;

namespace Sage.Zenvato.Common
{
	public class InteropWrapper<T> : IDisposable where T: IInteropCaller
	{
		public InteropWrapper( string assemblyName, string className, params object[] constructorParameters )
		{
			this.Instance = Sage.Zenvato.Common.Tools.AssemblyTools.CreateInstanceByName<T>( assemblyName, className, constructorParameters );
			
			if( this.Instance == null )
			{
				throw new ApplicationException( "Catastrophic error: handle from native code does not point to a valid InteropPoster" );
			}

			Instance.Initialize();
		}

		public T Instance
		{
			get;
			protected set;
		}

		~InteropWrapper()
		{
			Dispose( false );
		}

		protected virtual void Dispose( bool disposing )
		{
			// When called from the finalizer, disposing is false and Cleanup is skipped.
			if( disposing && this.Instance != null )
			{
				this.Instance.Cleanup();
				Instance = default( T );
			}
		}

		public void Dispose()
		{
			Dispose( true );
		}
	}
}
