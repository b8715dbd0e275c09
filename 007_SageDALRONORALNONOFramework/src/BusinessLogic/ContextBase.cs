/*
 * Defines the open and close lifecycle of a context. OpenTemplateMethod runs PreOpen, OpenInternal
 * and PostOpen, then raises Opened; CloseTemplateMethod raises Closing, runs PreClose,
 * CloseInternal and PostClose, then raises Closed. A context starts closed, and only the base
 * PostOpen and PostClose change IsClosed, so subclasses that override them must call the base to
 * keep the flag correct. The nested FactoryGroupBase holds the factories that CloseInternal
 * closes, and its AssertOpenContext lets them refuse work once the owning context is closed.
 * GetInitializingFactory finds a factory by reflection on a property of the group.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	public abstract class ContextBase
	{
		#region Private Fields

		private SafeDelegate m_openedEventHanders;
		private SafeDelegate m_closingEventHandlers;
		private SafeDelegate m_closedEventHandlers;
		private Guid m_contextId;
		#endregion // Private Fields

		#region Protected Constructors

		protected ContextBase()
		{
			IsClosed = true;
		}
		#endregion // Protected Constructors

		#region Protected Properties & Indexers

		protected FactoryGroupBase FactoriesBase { get; set; }
		#endregion // Protected Properties & Indexers

		#region Public Properties & Indexers

		public bool IsClosed { get; protected set; }
		public Guid ContextId
		{
			get
			{
				// The id is created on first read and then reused, so a context keeps the same id
				// from then on.
				if (Guid.Empty == m_contextId) m_contextId = Guid.NewGuid();
				return m_contextId;
			}
		}
		#endregion // Public Properties & Indexers

		#region Protected Template Methods

		protected virtual void PreOpen()
		{
		}

		protected virtual void OpenInternal(bool sageDriveHoldLock)
		{
		}

		protected virtual void PostOpen()
		{
			IsClosed = false;
		}

		protected virtual void PreClose()
		{
		}

		protected virtual void CloseInternal()
		{
			if (FactoriesBase != null)
				FactoriesBase.CloseFactories();
		}

		protected virtual void PostClose()
		{
			IsClosed = true;
		}
		#endregion // Protected Template Methods

		#region Protected Helper methods

		public IInitializingFactory<ENTITY_TYPE> GetInitializingFactory<ENTITY_TYPE>(RelatedFrameworkTypesAttribute factoryClassAttribute)
		{
			IInitializingFactory<ENTITY_TYPE> factory = null;

			try
			{
				// Looks up a property on the concrete factory group whose name matches the related
				// class's name; a null FactoriesBase or a missing property throws inside the try
				// and is rethrown as InvalidOperationException.
				PropertyInfo factoryProp = FactoriesBase.GetType().GetProperty(factoryClassAttribute.RelatedClass.Name);

				// A property whose value is not an IInitializingFactory of ENTITY_TYPE yields null
				// rather than an exception.
				factory = factoryProp.GetValue(FactoriesBase, null) as IInitializingFactory<ENTITY_TYPE>;
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Unable to locate the factory for the specified type.", ex);
			}

			return factory;
		}
		#endregion // Protected Helper methods

		#region Protected Template Methods

		protected virtual void OpenTemplateMethod(bool sageDriveHoldLock)
		{
			PreOpen();
			OpenInternal(sageDriveHoldLock);
			PostOpen();
			OnOpened();
		}

		protected virtual void CloseTemplateMethod()
		{
			// Closing is raised before any close step, so its handlers still see an open context
			// with live factories.
			OnClosing();
			PreClose();
			CloseInternal();
			PostClose();
			OnClosed();
		}

		public abstract class FactoryGroupBase
		{
			private Dictionary<Type, object> m_factories;

			protected FactoryGroupBase(ContextBase owner)
			{
				OwningContext = owner;
			}
			protected ContextBase OwningContext { get; private set; }
			protected Dictionary<Type, object> FactoryList
			{
				get
				{
					if (m_factories == null)
						m_factories = new Dictionary<Type, object>();

					return m_factories;
				}
			}

			#region Public methods

			public void CloseFactories()
			{
				foreach (object factory in FactoryList.Values)
				{
					// Only entries that derive from FactoryBase are closed; other stored objects
					// are skipped.
					if (factory is FactoryBase)
					{
						FactoryBase entityBase = (FactoryBase)factory;
						entityBase.Close();
					}
				}
			}

			#endregion // Public methods

			#region Protected interface

			protected void AssertOpenContext()
			{
				if (OwningContext == null || OwningContext.IsClosed)
					throw new ContextUnavailableException();
			}
			#endregion // Protected interface
		}
		#endregion // Protected Template Methods

		#region Event Definitions

		public event EventHandler Opened
		{
			add { m_openedEventHanders = SafeDelegate.CombineUnique(m_openedEventHanders, value); }
			remove { m_openedEventHanders = SafeDelegate.Remove(m_openedEventHanders, value); }
		}

		public event EventHandler Closing
		{
			add { m_closingEventHandlers = SafeDelegate.CombineUnique(m_closingEventHandlers, value); }
			remove { m_closingEventHandlers = SafeDelegate.Remove(m_closingEventHandlers, value); }
		}

		public event EventHandler Closed
		{
			add { m_closedEventHandlers = SafeDelegate.CombineUnique(m_closedEventHandlers, value); }
			remove { m_closedEventHandlers = SafeDelegate.Remove(m_closedEventHandlers, value); }
		}
		#endregion // Event Definitions

		#region Protected Methods

		protected virtual void OnOpened()
		{
			// The field stays null until a handler is added, so the null check skips raising with
			// no subscribers.
			m_openedEventHanders?.InvokeSafe(this, null);
		}

		protected virtual void OnClosing()
		{
			m_closingEventHandlers?.InvokeSafe(this, null);
		}

		protected virtual void OnClosed()
		{
			m_closedEventHandlers?.InvokeSafe(this, null);
		}
		#endregion // Protected Methods
	}
}
