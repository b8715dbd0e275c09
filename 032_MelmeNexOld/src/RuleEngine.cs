using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old 
{
	/// <summary>
	/// This class provides the core implementation of the Interface-Goal Analysis implementation of advice application (rules).
	/// </summary>
	public class RuleEngine : IRuleEngine 
	{

		static Type ms_FocusEventArgsType			  		= typeof(FocusWindowEventArgs);
		static Type ms_UsageEventArgsType			  		= typeof(UsageEventArgs);
		static Type ms_ValueChangedEventArgsType	  		= typeof(ValueChangedEventArgs);
		static Type ms_CreateEventArgsType			  		= typeof(CreateWindowEventArgs);
		static Type ms_CellValueChangedEventArgsType  		= typeof(CellValueChangedEventArgs);
		static Type ms_WindowSignalEventArgsType      		= typeof(WindowSignalEventArgs);
		static Type ms_UIElementInvokedEventArgsType        = typeof(UIElementInvokedEventArgs);

		private const bool MANUAL_INVOKE					= true;

		public RuleStore RuleStore { get; set; }

		List<FieldUsage> m_fieldUsages;
		public List<FieldUsage> FieldUsages
		{
			get { return m_fieldUsages; }
			set { m_fieldUsages = value; }
		}

		List<IHookProvider> m_hookProviders;
		IRegistrationProvider m_registrationProvider;

		public IRegistrationProvider RegistrationProvider 
		{
			get { return m_registrationProvider; }
			set 
			{
				// Assigning the same provider again is skipped, which keeps the handlers from
				// being subscribed twice.
				if (value != m_registrationProvider) 
				{
					// Handlers come off the old provider before the new one is stored; otherwise
					// the old provider would keep calling into this engine.
					DetachRegistrationProvider();
					m_registrationProvider = value;
					if (m_registrationProvider != null)
						AttachRegistrationProvider();
				}
			}
		}

		StatusCode Status { get; set; }	

		/// <summary>
		/// Status starts at zero, so the engine accepts new windows and fields until ApplyStatus
		/// sets a code.
		/// </summary>
		public RuleEngine() 
		{
			m_hookProviders = new List<IHookProvider>();
		}

		/// <summary>
		/// This method provides a hook for the god module to shutdown the component cleanly.
		/// </summary>
		/// <param name="router">the router component object</param>
		public void ShutdownRuleEngineRouter(IHookProvider router) 
		{
		}

		/// <summary>
		/// Flag as being disabled for reasons specified.
		/// </summary>
		public void ApplyStatus(StatusCode code) 
		{
			// Status is a set of flags: several reasons to disable can be held at once, and
			// applying one twice changes nothing.
			Status |= code;
		}

		/// <summary>
		/// Flag as being enabled for reasons specified.
		/// </summary>
		public void RemoveStatus(StatusCode code) 
		{
			// Clearing one reason leaves the others; the engine only resumes handling
			// registrations once every flag is removed.
			Status &= ~code;
		}

		/// <summary>
		/// Register rule services with the meta-factory.
		/// </summary>
		public void RegisterRuleServices() 
		{
			ActionServiceRegistry.Instance.Register(
				SignalActionService.CLASSIFICATION,
				SignalActionServiceFactory.Instance);

		}

		#region Registration handlers

		/// <summary>
		/// A field window was created by the host window.
		/// </summary>
		void RegistrationProvider_NewField(object sender, IFieldWindowIdentification fieldIdentification, IHookProvider hookProvider) 
		{
			// No need to catch this if no status (e.g. rule engine disabled, etc.)
			if (Status == StatusCode.Enabled)
			{
				// Attach to the field hook provider, if we're interested.
				if (RuleStore != null && RuleStore.RuleExistsForField(fieldIdentification.WindowIdentifier, fieldIdentification.TopWindowIdentification.WindowIdentifier))
					AttachHookProvider(hookProvider);
			}
		}

		/// <summary>
		/// A host window was created.
		/// </summary>
		void RegistrationProvider_NewWindow(object sender, NewWindowEventArgs e) 
		{
			// No need to catch this if no status (e.g. rule engine disabled, etc.)
			if (Status == StatusCode.Enabled)
			{
				// Attach immediately
				if (e.ForceRegister || (RuleStore != null && RuleStore.RuleExistsForHostWindow(e)))
				{
					// A window whose rules already exist gets every handler, so the
					// list-without-fields check below is not needed for it.
					AttachHookProvider(e.HookProvider);					
					return;
				}

				// Windows listed without field information only get manual invocations and destruction notices.
				if (RuleStore != null && RuleStore.Host_WindowListNoFieldInfo(e.WindowIdentification.WindowIdentifier) && !m_hookProviders.Contains(e.HookProvider))
				{
					// This partial subscription still adds the provider to the list, so a later
					// AttachHookProvider for the same provider finds it present and attaches none
					// of the full handlers.
					e.HookProvider.InvokeActionService += InvokeActionService;
					e.HookProvider.WindowDestroyed += DestroyWindowHandler;
					m_hookProviders.Add(e.HookProvider);
				}				
			}
		}

		/// <summary>
		/// The registration provider (hook process) was shutdown, so clean up any associated 
		/// processing so we don't create additional error messages in the log file.
		/// </summary>
		void RegistrationProvider_EngineShutdown(object sender) 
		{
			// Services are shut down before the providers are detached.
			ActionServiceMetaFactory.Instance.ShutdownServices();
			Shutdown();
		}

		/// <summary>
		/// The registration provider (hook process) was shutdown, so clean up any associated 
		/// processing so we don't create additional error messages in the log file.
		/// </summary>
		void Shutdown() 
		{
			DetachRegistrationProvider();

			// Detach any attached hook processes.
			foreach(IHookProvider hookProvider in m_hookProviders) 
				DetachHookProvider(hookProvider);

			// DetachHookProvider leaves the list unchanged, so clearing here is what empties it;
			// removing inside the loop would break the enumeration.
			m_hookProviders.Clear();
		}
		#endregion

		#region Event registration and handling

		/// <summary>
		/// Use the attached hook provider process to update this object. (i.e. Start receiving messages.)
		/// </summary>
		void AttachRegistrationProvider() 
		{
			m_registrationProvider.EngineShutdown	+= RegistrationProvider_EngineShutdown;
			m_registrationProvider.NewWindow		+= RegistrationProvider_NewWindow;
			m_registrationProvider.NewField			+= RegistrationProvider_NewField;
		}
		
		/// <summary>
		/// Detach the attached registration provider process.
		/// </summary>
		void DetachRegistrationProvider() 
		{
			if (m_registrationProvider != null) 
			{
				m_registrationProvider.EngineShutdown	-= RegistrationProvider_EngineShutdown;
				m_registrationProvider.NewWindow		-= RegistrationProvider_NewWindow;
				m_registrationProvider.NewField			-= RegistrationProvider_NewField;
			}
		}

		/// <summary>
		/// Providers already in the list are skipped, so repeated window or field notifications
		/// never double-subscribe handlers.
		/// </summary>
		void AttachHookProvider(IHookProvider hookProvider) 
		{
			if (!m_hookProviders.Contains(hookProvider)) 
			{
				hookProvider.WindowCreated			+= CreateWindowHandler;
				hookProvider.WindowFocused			+= FocusWindowHandler;
				hookProvider.ValueChanged			+= ValueChangedEventHandler;
				hookProvider.WindowUsed				+= UsageEventHandler;
				hookProvider.WindowDestroyed		+= DestroyWindowHandler;
				hookProvider.InvokeActionService    += InvokeActionService;
				hookProvider.CellValueChanged		+= CellValueChangedEventHandler;
				hookProvider.WindowSignalEvent		+= WindowSignalEventHandler;
				hookProvider.UIElementInvoked		+= UIElementInvokedEventHandler;

				// The provider is asked to report field-level events, which the field handlers
				// below depend on.
				hookProvider.WantsFields = true;

				m_hookProviders.Add(hookProvider);
			}
		}
		
		/// <summary>
		/// Detach and remove the hook handlers to avoid receiving messages from this
		///  hook provider.
		/// </summary>
		void DetachHookProvider(IHookProvider hookProvider) 
		{
			// Only unsubscribes; callers remove the provider from the list themselves.
			// Unsubscribing a handler that was never added is harmless, so providers attached only
			// for manual invocation and destruction are handled too.
			if (m_hookProviders.Contains(hookProvider)) 
			{
				hookProvider.WindowCreated			-= CreateWindowHandler;
				hookProvider.WindowFocused			-= FocusWindowHandler;
				hookProvider.ValueChanged			-= ValueChangedEventHandler;
				hookProvider.WindowUsed				-= UsageEventHandler;
				hookProvider.InvokeActionService    -= InvokeActionService;
				hookProvider.CellValueChanged		-= CellValueChangedEventHandler;
				hookProvider.WindowSignalEvent      -= WindowSignalEventHandler;
				hookProvider.WindowDestroyed        -= DestroyWindowHandler;
				hookProvider.UIElementInvoked		-= UIElementInvokedEventHandler;
			}
		}

		/// <summary>
		/// A cell value changed on a grid.
		/// </summary>
		void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e) 
		{
			// Field events must carry a field identification with its top window; any other
			// element throws rather than firing under a wrong key.
			IFieldWindowIdentification path = e.WindowElement as IFieldWindowIdentification;

			if (path == null)
				throw new InvalidOperationException("RuleEngine> CellValueChangedEventHandler without field identifier.");

			FireWindowEvent(path.TopWindowIdentification.WindowIdentifier, path.WindowIdentifier, ms_CellValueChangedEventArgsType, e);
		}


		/// <summary>
		/// Fire off a manual invocation of a rule.
		/// </summary>
		void InvokeActionService(object sender, InvokeActionServiceEventArgs e) 
		{
			ActionDataContainer adc = null;
			object testObject = null;
			
			// Create serializer/deserializer
			XmlSerializer serializer = new XmlSerializer(typeof(ActionDataContainer));

			// Action service request
			try 
			{
				// Create a reader to process the string variable.
				using (var reader = new XmlTextReader(new StringReader(e.ActionService.ActionDataContainer)))
				{
					// DTDs are refused and no external resolver is used, so the incoming string
					// cannot pull in outside entities.
					reader.DtdProcessing = DtdProcessing.Prohibit;
					reader.XmlResolver = null;

					// Call the Deserialize method to restore the object's state.
					testObject = serializer.Deserialize(reader);
					// A document that deserializes to another type, or throws, leaves adc null and
					// falls through to the logging branch below; the exception itself is
					// discarded.
					adc = testObject as ActionDataContainer;
				}
			}
			catch (Exception) {}

			// Handle the action object if it was successfully deserialized.
			if (adc != null)
			{
				// We don't need this because of the adc nesting, but keep it for
				//  compatibility with original implementation.
				adc.Element = e.TopLevelWindowIdentification;

				// Mark that this is a manual invoke case - no rule, that will be handled
				//  by the parent window class.
				adc.ManualInvoke = MANUAL_INVOKE;

				// Create an action service and update the action data with the current context
				IActionService actionService = ActionServiceMetaFactory.Instance.RequestService(adc.Header.Classification);
				// The stored action data is replaced by the service's prepared copy before
				// running, so execution sees the current context.
				adc.ActionData = actionService.PrepareActionData(adc.ActionData);

				// Execute action service
				actionService.ExecuteAction(sender, adc);
			}
			else
			{
				// Names the type actually produced, or "null" when deserialization failed, for the
				// log entry.
				string objectTypeName = (testObject == null ? "null" : testObject.GetType().ToString());
				IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Unable to manually invoke action.  Expected ActionDataContainer, but got " + objectTypeName);
			}
		}
		
		/// <summary>
		/// New window handler.
		/// </summary>
		void CreateWindowHandler(object sender, CreateWindowEventArgs e) 
		{
			// Window-level events use an empty control id, so they match rules keyed on the host
			// window alone.
			FireWindowEvent(e.WindowElement.WindowIdentifier, string.Empty, ms_CreateEventArgsType, e);
		}

		/// <summary>
		/// The a window gained focus.
		/// </summary>
		void FocusWindowHandler(object sender, FocusWindowEventArgs e) 
		{
			IFieldWindowIdentification path = e.WindowElement as IFieldWindowIdentification;

			if (path == null)
				throw new InvalidOperationException("RuleEngine> FocusHandler without field identifier.");

			FireWindowEvent(path.TopWindowIdentification.WindowIdentifier, path.WindowIdentifier, ms_FocusEventArgsType, e);
		}

		/// <summary>
		/// A window was used. Track it.
		/// </summary>
		void UsageEventHandler(object sender, UsageEventArgs e) 
		{
			IFieldWindowIdentification path = e.WindowElement as IFieldWindowIdentification;

			if (path == null)
				throw new InvalidOperationException("RuleEngine> UsageEventHandler without field identifier.");

			FireWindowEvent(path.TopWindowIdentification.WindowIdentifier, path.WindowIdentifier, ms_UsageEventArgsType, e);
		}

		/// <summary>
		/// A value changed on a control.
		/// </summary>
		void ValueChangedEventHandler(object sender, ValueChangedEventArgs e) 
		{
			IFieldWindowIdentification path = e.WindowElement as IFieldWindowIdentification;

			if (path == null)
				throw new InvalidOperationException("RuleEngine> ValueChangedEventHandler without field identifier.");

			FireWindowEvent(path.TopWindowIdentification.WindowIdentifier, path.WindowIdentifier, ms_ValueChangedEventArgsType, e);
		}

		/// <summary>
		/// A window raised a signal.
		/// </summary>
		void WindowSignalEventHandler(object sender, WindowSignalEventArgs e) 
		{
			IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, string.Format("FireWindowEvent - window: {0}, event type: WindowSignalEvent, SignalId: {1}, Payload: {2}", e.WindowElement.WindowIdentifier, e.SignalID, e.Payload));
            // Signals fire as window-level events with an empty control id, like window creation.
            FireWindowEvent(e.WindowElement.WindowIdentifier, string.Empty, ms_WindowSignalEventArgsType, e);            
		}

		/// <summary>
		/// Search for any rules attached to this window event and invoke them.  Events bubble down the hierarchy
		///  since a parent in one situation may be a child in another.  (i.e. A field on if host window event
		///  could actually just be a host window event.
		/// </summary>
		void FireWindowEvent(string hostWindowId, string controlId, Type eventType, EventArgs args)
		{
			IPALogger.Instance.WriteEvent(LogFile.RecordType.Debug, string.Format("FireWindowEvent - window: {0}, control: {1}, event type: {2}, threadID: {3}",hostWindowId, controlId, eventType, Thread.CurrentThread.ManagedThreadId));

			// With no rule store every event is dropped after the debug log.
			if (RuleStore == null)
				return;
		
			// Exceptions from rule application are logged here instead of propagating back into
			// the hook provider's event.
			try
			{
				// Build the window identifier and the event key from the host window and control.
				WindowIdentifier windowIdentifier	= new WindowIdentifier(hostWindowId, controlId);
				// The key pairs the window and control with the event args type, so each event
				// kind matches its own rules.
				WindowEventKey windowEventKey		= new WindowEventKey(windowIdentifier, eventType);

				// Force rule retrieval, if one exists
				RuleStore.ApplyUpdate(windowEventKey, args);
			}
			catch (System.Threading.ThreadAbortException)
			{
				// This is expected and should not be flagged as an error.
			}
			catch( Exception ex ) 
			{
				IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, "Caught unexpected exception in Advisor Rule Engine:\n" + ex.ToString() );
			}
		}

		/// <summary>
		/// A window closed in the host process, so destroy and clean it up.
		/// </summary>
		void DestroyWindowHandler(object sender, DestroyWindowEventArgs e) 
		{
			// Destroy the sender hookprovider object.
			IHookProvider hookProvider = sender as IHookProvider;
			if (hookProvider != null) 
			{
				// Removal happens here, after unsubscribing; senders that are not IHookProvider
				// are ignored.
				DetachHookProvider(hookProvider);
				m_hookProviders.Remove(hookProvider);
			}

		}

		/// <summary>
		/// A UI element was invoked in the host window.
		/// </summary>
		void UIElementInvokedEventHandler(object sender, UIElementInvokedEventArgs e)
		{
			IFieldWindowIdentification path = e.WindowElement as IFieldWindowIdentification;

			if (path == null)
				throw new InvalidOperationException("RuleEngine> UIElementInvokedEventHandler without field identifier.");
			
			FireWindowEvent(path.TopWindowIdentification.WindowIdentifier, path.WindowIdentifier, ms_UIElementInvokedEventArgsType, e);
		}
		#endregion
	}
}
