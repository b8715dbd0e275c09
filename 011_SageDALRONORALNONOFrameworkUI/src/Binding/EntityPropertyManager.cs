using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	/// <summary>
	/// Tracks one bound object, or the current item of a list, and the control bindings for each of
	/// its properties, keyed by property name.
	/// </summary>
	internal class EntityPropertyManager
	{
		private ValidatingComponent m_boundObject = null;
		private CurrencyManager m_currencyManager = null;
		private BindingAgent m_bindingAgent = null;
		private Dictionary<string, List<ControlBinding>> m_controlDictionary =
			new Dictionary<string, List<ControlBinding>>();
		/// <summary>
		/// Property names held while queuing, kept without duplicates so each is pulled once.
		/// </summary>
		private List<string> m_changeQueue = new List<string>();

		/// <summary>
		/// ctor.
		/// </summary>
		/// <param name="boundObject"></param>
		public EntityPropertyManager(object boundObject, BindingAgent bindingAgent)
		{
			m_bindingAgent = bindingAgent;
			// Goes through the setter so a CurrencyManager is hooked up as well.
			DataSource = boundObject;
		}

		/// <summary>
		/// Handles the CurrentChanged event of a CurrencyManager.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CurrencyManagerCurrentChangedHandler(object sender, EventArgs e)
		{
			// An empty list has no Current item, so the old object is only unhooked.
			if (m_currencyManager.Count > 0)
			{
				ListenForEventsFromNewObject(
					(ValidatingComponent)m_currencyManager.Current);
				PullValuesFromBoundObject();
			}
			else
			{
				ListenForEventsFromNewObject(null);
			}
		}

		/// <summary>
		/// Get the currently bound object.
		/// </summary>
		public ValidatingComponent BoundObject
		{
			get
			{
				return m_boundObject;
			}
		}

		public BindingAgent BindingAgent
		{
			get
			{
				return m_bindingAgent;
			}
		}

		/// <summary>
		/// Get the "current object", either the item currently on the currency
		/// manager, or the object in BoundObject if a list isn't being manipulate.
		/// </summary>
		public ValidatingComponent CurrentObject
		{
			get
			{
				if (m_currencyManager != null && m_currencyManager.Count > 0)
				{
					return (ValidatingComponent)m_currencyManager.Current;
				}

				return m_boundObject;
			}
		}

		/// <summary>
		/// Gets or sets the DataSource of the Bound object.
		/// </summary>
		/// <remarks>
		/// Sets the BoundObject and possibly the CurrencyManager if not provided in the
		/// constructor.
		/// </remarks>
		public object DataSource
		{
			get
			{
				if (m_currencyManager != null)
				{
					return m_currencyManager;
				}
				else
				{
					return m_boundObject;
				}
			}
			set 
			{
				// Unsubscribe from the previous manager first, or its CurrentChanged would keep
				// firing into this instance.
				if (m_currencyManager != null)
				{
					m_currencyManager.CurrentChanged -= CurrencyManagerCurrentChangedHandler;
					m_currencyManager = null;
				}

				if (value is CurrencyManager)
				{
					m_currencyManager = (CurrencyManager)value;
					m_currencyManager.CurrentChanged += CurrencyManagerCurrentChangedHandler;
					// Reading Current on an empty list throws, so an empty list only unhooks the
					// old object.
					if (m_currencyManager.Count > 0)
					{
						ListenForEventsFromNewObject(
							(ValidatingComponent)m_currencyManager.Current);
					}
					else
					{
						ListenForEventsFromNewObject(null);
					}
				}
				else
				{
					// A value that is not a ValidatingComponent throws here; null simply unhooks.
					ListenForEventsFromNewObject((ValidatingComponent)value);
				}
			}
		}

		/// <summary>
		/// Handles the PropertyChanged event of a ValidatingComponent.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected void PropertyChangedHandler(object sender, PropertyChangedEventArgs args)
		{
			if (!BindingAgent.IsBindingSuspended)
			{
				// An empty or null property name means everything changed, so every control is
				// refreshed.
				if (args.PropertyName == null || args.PropertyName.Length == 0)
				{
					PullValuesFromBoundObject();
				}
				else
				{
					// determine changed method.
					if (BindingAgent.QueuingPropertyChanges)
					{
						// theres a new property to queue.
						if (!m_changeQueue.Contains(args.PropertyName))
						{
							// Held until PullValueForQueuedChanges runs when queuing ends.
							m_changeQueue.Add(args.PropertyName);
						}
					}
					else
					{
						// handle now
						PullValueFromBoundObject(args.PropertyName);
					}
				}
			}
		}

		/// <summary>
		/// Triggered when the model receives a BeginQueueMode from a validating component.
		/// </summary>
		protected void BeginQueueModeHandler(object sender, EventArgs args)
		{
			if (!BindingAgent.IsBindingSuspended)
			{
				// Queue mode belongs to the BindingAgent, so a begin from any bound object queues
				// changes for the whole form.
				BindingAgent.BeginQueueMode();
			}
		}

		/// <summary>
		/// Triggered when the model receives an EndQueueMode from a validating component
		/// </summary>
		protected void EndQueueModeHandler(object sender, EventArgs args)
		{
			if (!BindingAgent.IsBindingSuspended)
			{
				BindingAgent.EndQueueMode();
			}
		}

		/// <summary>
		/// Triggered when the model receives a batched property change from a validating component.
		/// </summary>
		protected void BatchPropertyChangeHandler(
			object sender, BatchPropertyChangeEventArgs args)
		{
			foreach (string propertyName in args.ChangedPropertyList)
			{
				// Each batched name goes through the single-change path so that suspension and
				// queuing still apply.
				PropertyChangedHandler(sender,
					new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Add a control to this manager.
		/// </summary>
		/// <param name="controlBinding"></param>
		public void AddControlBinding(ControlBinding controlBinding)
		{
			List<ControlBinding> boundControls = null;

			// see if we already have a control bound to this property.
			if (m_controlDictionary.ContainsKey(controlBinding.BoundObjectPropertyName))
			{
				boundControls = m_controlDictionary[controlBinding.BoundObjectPropertyName];
			}
			else
			{
				// new property name.
				boundControls = new List<ControlBinding>();
				m_controlDictionary[controlBinding.BoundObjectPropertyName] = boundControls;
			}

			// before we add the control binding, make sure it doesn't already exist.
			// Don't want a control name + name with no control name to be treated as different
			if (!boundControls.Exists(
				delegate(ControlBinding binding)
			    {
			        // A null ControlPropertyName matches any existing binding on the same control,
			        // so an unnamed binding never duplicates a named one.
			        return
			            (binding.Control == controlBinding.Control) &&
			            (controlBinding.ControlPropertyName == null ||
			             binding.ControlPropertyName == controlBinding.ControlPropertyName);
			    }
			))
			{
				ControlBinding alreadyBoundControl = null;
				if (0 < boundControls.Count)
				{
					// other controls bound to this
					// Setup ValidatingCompatibleMethods based on form validate control.
					alreadyBoundControl = boundControls[0];
				}

				// The first binding already on this property is passed on, so later controls share
				// its methods; null for the first binding.
				controlBinding.SetUpMethodPointers(alreadyBoundControl);

				// set up the binding.
				controlBinding.Controller = BindingAgent;
				controlBinding.PropertyManager = this;
				boundControls.Add(controlBinding);

				// communaticate the initial settings to the control.
				controlBinding.SetInitialControlProperties();
			}

			// initialize the control to the value in the bound entity.
			if (BindingAgent.IsFormShown)
			{
				// Pulled even when the binding was a duplicate and not added, so the control still
				// shows the current value.
				controlBinding.PullValueFromBoundObject();
			}
		}

		/// <summary>
		/// Helper for BindingAgent.ResetFormWithData
		/// </summary>
		/// <returns></returns>
		public List<ControlBinding> GetBindingsForProperty(string propertyName)
		{
			// A copy, so callers can change the list without touching this manager.
			List<ControlBinding> controls = new List<ControlBinding>();
			if (m_controlDictionary.ContainsKey(propertyName))
				controls.AddRange(m_controlDictionary[propertyName]);

			return controls;
		}


		/// <summary>
		/// Gets rid of all the ControlBindings and EventHandlers.
		/// </summary>
		public void Detach()
		{
			foreach(KeyValuePair<string,List<ControlBinding>> entry in m_controlDictionary)
			{
				foreach(ControlBinding binding in entry.Value)
				{
					binding.Detach();
				}
			}
			// Unhooking last means no property change can reach bindings that are already
			// detached.
			m_controlDictionary.Clear();

			// unhook from bound object.
			ListenForEventsFromNewObject(null);
		}

		/// <summary>
		/// Updates the model's event subscription list based on the new target of the model.
		/// </summary>
		/// <param name="newObject"></param>
		private void ListenForEventsFromNewObject(ValidatingComponent newObject)
		{
			// Unhook old object.
			if(m_boundObject != null)
			{
				// Removing a new delegate still works because delegates compare equal by target
				// and method.
				m_boundObject.PropertyChanged -= new PropertyChangedEventHandler(PropertyChangedHandler);
				m_boundObject.BeginQueueMode -= new EventHandler(BeginQueueModeHandler);
				m_boundObject.EndQueueMode -= new EventHandler(EndQueueModeHandler);
				m_boundObject.BatchPropertyChange -= new BatchPropertyChangeEventHandler(BatchPropertyChangeHandler);
			}

			// store new value
			m_boundObject = newObject;

			// Hook up new object.
			if(m_boundObject != null)
			{
				m_boundObject.PropertyChanged += new PropertyChangedEventHandler(PropertyChangedHandler);
				m_boundObject.BeginQueueMode += new EventHandler(BeginQueueModeHandler);
				m_boundObject.EndQueueMode += new EventHandler(EndQueueModeHandler);
				m_boundObject.BatchPropertyChange += new BatchPropertyChangeEventHandler(BatchPropertyChangeHandler);
			}
		}

		/// <summary>
		/// Replace any references to the old entity with references to the new entity
		/// </summary>
		/// <param name="oldBoundObject"></param>
		/// <param name="newBoundObject"></param>
		public void ReplaceBoundObject(
			ValidatingComponent oldBoundObject, ValidatingComponent newBoundObject)
		{
			// handle a replace of the current data source.
			if (this.DataSource == oldBoundObject)
			{
				// Comparison is by reference; when DataSource is a CurrencyManager this never
				// matches.
				ListenForEventsFromNewObject(newBoundObject);
			}
		}

		/// <summary>
		/// Disassociate any dataBindings from the control.
		/// </summary>
		/// <param name="ctrl"></param>
		public void RemoveControl(object ctrl, string propertyName)
		{
			// find any control bindings for the control.
			foreach(KeyValuePair<string, List<ControlBinding>> entry in m_controlDictionary)
			{
				// FindAll builds a separate list, since removing while iterating over entry.Value
				// would throw.
				List<ControlBinding> removeMe = entry.Value.FindAll(
					delegate(ControlBinding binding)
				    {
				        return binding.Control == ctrl;
				    }
				);

				// remove any found bindings that match the control.
				foreach(ControlBinding binding in removeMe)
				{
					binding.Detach();
					entry.Value.Remove(binding);
				}
			}
		}

		/// <summary>
		/// Disassociate any dataBindings from the control.
		/// </summary>
		/// <param name="ctrl"></param>
		public void RemoveControl(object ctrl, string ctrlProperty, string propertyName)
		{
			// find any control bindings for the control.
			foreach(KeyValuePair<string, List<ControlBinding>> entry in m_controlDictionary)
			{
				List<ControlBinding> removeMe = entry.Value.FindAll(
					delegate(ControlBinding binding)
				    {
				        // A null ctrlProperty removes every binding of the control, matching how
				        // AddControlBinding treats null.
				        return
				            (binding.Control == ctrl) &&
				            (ctrlProperty == null ||
				             ctrlProperty == binding.ControlPropertyName);
				    }
				);

				// remove any found bindings that match the control.
				foreach (ControlBinding binding in removeMe)
				{
					binding.Detach();
					entry.Value.Remove(binding);
				}
			}
		}

		/// <summary>
		/// A method to refresh all bound data.
		/// </summary>
		/// <remarks>
		/// This method is called by the BindingAgent.EndQueuingModelChanges when changes
		/// haven't been queued for the designated object.
		/// </remarks>
		public void PullValuesFromBoundObject()
		{
			// Loop through all the controls this model knows about and set them
			// to the current value from the bound object.
			foreach (KeyValuePair<string, List<ControlBinding>> entry in m_controlDictionary)
			{
				foreach(ControlBinding controlBinding in entry.Value)
				{
					controlBinding.PullValueFromBoundObject();
				}
			}
		}

		public override string ToString()
		{
 			// Throws when no object is bound.
 			return string.Format("{0} on a {1}", GetType().Name, m_boundObject.GetType().Name);
		}

		public void ValidateAllControls()
		{
			// Loop through all the controls this model knows about and perform
			// validation.
			foreach (KeyValuePair<string, List<ControlBinding>> entry in m_controlDictionary)
			{
				foreach(ControlBinding controlBinding in entry.Value)
				{
					controlBinding.ValidateControl();
				}
			}
		}

		public void PushDataFromAllControls()
		{
			foreach (KeyValuePair<string, List<ControlBinding>> entry in m_controlDictionary)
			{
				foreach (ControlBinding controlBinding in entry.Value)
				{
					// Writes each control's value back, whether or not it passed validation.
					controlBinding.PushValueToBoundObject(controlBinding.Control);
				}
			}
		}

		/// <summary>
		/// Called by BindingAgent.EndQueueModeHandler in order to update all the controls.
		/// </summary>
		public void PullValueForQueuedChanges()
		{
			foreach(string propertyName in m_changeQueue)
			{
				// handle a property change now that's not been batched
				PullValueFromBoundObject(propertyName);
			}
			// Cleared after the loop, because changing a list while enumerating it throws.
			m_changeQueue.Clear();
		}

		/// <summary>
		/// Get the new value for the propertyName from the object we are bound
		/// to and update all the controls bound to this property.
		/// </summary>
		/// <param name="propertyName"></param>
		private void PullValueFromBoundObject(string propertyName)
		{
			// Properties with no bound controls are ignored.
			if (m_controlDictionary.ContainsKey(propertyName))
			{
				foreach (ControlBinding controlBinding in m_controlDictionary[propertyName])
				{
					controlBinding.PullValueFromBoundObject();
				}
			}
		}
	}
}
