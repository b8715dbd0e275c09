using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	/// <summary>
	/// The base class for validatable/mergeable classes
	/// </summary>
	public abstract class ValidatingComponent : IValidateable, INotifyPropertyChanged, ICloneable, ITracksChanges, IMergeable
	{
		#region Constructors
		protected ValidatingComponent()
		{
		}

		protected ValidatingComponent(ITracksChanges parent, string parentPropertyName)
		{
			m_parent = parent;
			m_parentPropertyName = parentPropertyName;
		}

		public abstract object Clone();

		#endregion

		#region Fields
		/// <summary>
		/// the default priority - should be the lowest possible
		/// </summary>
		public const int DEFAULT_PRIORITY_ORDER = 999999999;

		/// <summary>
		/// Handlers are not serialized, so a deserialized object starts with no subscribers.
		/// SetParentInfo restores its parent link.
		/// </summary>
		[NonSerialized]
		SafeDelegate m_batchPropertyChangeEventHandler;
		[NonSerialized]
		SafeDelegate m_queueBeginEventHandler;
		[NonSerialized]
		SafeDelegate m_queueEndEventHandler;
		[NonSerialized]
		SafeDelegate m_propertyChangedEventHandler;
		[NonSerialized]
		SafeDelegate m_validatingEventHandler;
		[NonSerialized]
		SafeDelegate m_validatedEventHandler;
		[NonSerialized]
		SafeDelegate m_validatingPropertyEventHandler;
		[NonSerialized]
		SafeDelegate m_validationProblemEventHandler;

		private int m_queuing = 0;
		/// <summary>
		/// Queuing is off by default, so every property change raises its notice at once unless
		/// this is cleared.
		/// </summary>
		private bool m_blockQueuing = true;
		private string m_queuingProperty = string.Empty;
		private bool m_blockChangeEvents = false;
		private bool m_skipPropertyLevelValidation = false;

		private List<string> m_changesQueue = new List<string>();
		private static ZenvatoLogFile S_Log = null;

		protected ITracksChanges m_parent; //  when this object is a child of another
			// object this variable tracks the parent
		protected string m_parentPropertyName; // if this object is a child of another
			// object then this variable contains the field name in the parent
			// object this object's current value is representd by
		protected bool m_trackChanges = false;
		/// <summary>
		/// The list stays null until the first tracked change. A null list means "not modified".
		/// </summary>
		protected Dictionary<string, object> m_changeList = null;

		// A cache of dependent properties - the outer key is the class type.
        // The next key is the CalcField, the value is an array of DependsOn fields
		private static Dictionary<Type, Dictionary<string, List<KeyValuePair<string, MethodInfo>>>> S_DependentProperties = null;

		// A cross-object cache of property bindings - the key is the TypeName, Value is a hashtable of property info
		private static Hashtable S_PropertyBindings = null;
		#endregion

		#region Properties
		public ZenvatoLogFile Log
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ClassLogger;
			}
		}

		/// <summary>
		/// if this object is a child of another object then this variable contains 
		/// the field name in the parent object that this object's current value 
		/// is representd by. If this is not a child of another object then this variable 
		/// is null.
		/// </summary>
		public ITracksChanges Parent
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_parent; }
		}
		/// <summary>
		/// Parent property name
		/// </summary>
		public string ParentPropertyName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_parentPropertyName; }
		}

		/// <summary>
		/// When true, no ChangeEvents are sent. Use this as a way of setting
		/// multiple values without raising the expensive ChangeEvents each time.
		/// </summary>
		protected internal bool BlockChangeEvents
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_blockChangeEvents; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_blockChangeEvents = value; }
		}

		protected Dictionary<string, object> ChangeList
		{
			get
			{
				if (null == m_changeList)
				{
					m_changeList = new Dictionary<string, object>();
				}
				return m_changeList;
			}
		}
		/// <summary>
		/// Avoid doing property level validation in the PreSet calls. Done for performance reasons only.
		/// </summary>
		public bool SkipPropertyLevelValidation
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_skipPropertyLevelValidation;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				this.m_skipPropertyLevelValidation = value;
			}
		}
		/// <summary>
		/// When true, change requests are queued rather than immediately
		/// posted.
		/// </summary>
		protected bool QueuingChangeRequest
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_queuing > 0; }
		}
	
		/// <summary>
		/// When false, (default setting), change requests are queued rather than immediately
		/// posted during a batch update. Set to true when have to raise a property changed
		/// event during the batch.
		/// </summary>
		public bool BlockQueuing
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_blockQueuing; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_blockQueuing = value; }
		}

		protected internal virtual EntityDHO DHO
		{
			get { return null;}
			set {}
		}
		#endregion

		#region Events
		/// <summary>
		/// Fires within a BeginQueueMode block when ANY
		/// property of the current object raises a ChangeEvent
		/// </summary>
		public event BatchPropertyChangeEventHandler BatchPropertyChange
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				// CombineUnique means subscribing the same handler twice adds it only once.
				m_batchPropertyChangeEventHandler = SafeDelegate.CombineUnique(m_batchPropertyChangeEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_batchPropertyChangeEventHandler = SafeDelegate.Remove(m_batchPropertyChangeEventHandler, value);
			}
		}
		/// <summary>
		/// An event that fires at the beginning of a call to BeginQueueMode.
		/// </summary>
		public event EventHandler BeginQueueMode
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_queueBeginEventHandler = SafeDelegate.CombineUnique(m_queueBeginEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_queueBeginEventHandler = SafeDelegate.Remove(m_queueBeginEventHandler, value);
			}
		}
		/// <summary>
		/// An event that fires at the end of a call to EndQueueMode.
		/// </summary>
		public event EventHandler EndQueueMode
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_queueEndEventHandler = SafeDelegate.CombineUnique(m_queueEndEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_queueEndEventHandler = SafeDelegate.Remove(m_queueEndEventHandler, value);
			}
		}
		/// <summary>
		/// Used to handle any property changed event for the current object. This 
		/// is done because the current object implements INotifyPropertyChanged.
		/// I believe this is exactly what ChangeEvent does, however it was not
		/// available.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_propertyChangedEventHandler = SafeDelegate.CombineUnique(m_propertyChangedEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_propertyChangedEventHandler = SafeDelegate.Remove(m_propertyChangedEventHandler, value);
			}
		}

		/// <summary>
		/// Fires after the priv seg begins
		/// </summary>
		/// <param name="propertyName"></param>
		private void CheckQueueAfterPost(string propertyName)
		{
			//If this is the change event associated with the call to begin
			if (propertyName != string.Empty && propertyName == m_queuingProperty)
			{
				this.EndQueuing();
				return;
			}

			// An empty name in the queue stands for "everything changed". Once it is present,
			// later names add nothing, so they are dropped. When an empty name arrives, the
			// specific names are cleared first so that only the single empty entry remains.
			if(!m_changesQueue.Contains(string.Empty))
			{
				if(propertyName == string.Empty)
				{
					m_changesQueue.Clear();
				}
				m_changesQueue.Add(propertyName);
				return;
			}
		}

		/// <summary>
		/// Raise the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">The property that changed.</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			//If change events are blocked, don't send any...
			if (BlockChangeEvents == true)
				return;

			//if we are paused or blocked and have something to queue, queue it.
			if (BlockQueuing == false && this.QueuingChangeRequest)
			{
				//if the queuing property was requested, check to see if we should end queuing
				//then handle the change events if they are allowed.
				this.CheckQueueAfterPost(propertyName);
				return;
			}
			else
				this.NotifyPropertyChanged(propertyName);

			return;
		}

		/// <summary>
		/// If we are in a priv seg and this change request is not the
		/// last one we were waiting for, just return.
		/// </summary>
		private void EndQueuing()
		{
			// Nested begins each add one to the counter. Only the call that brings it back to zero
			// flushes the queued notices.
			m_queuing--;

			//If we are in a priv seg and this change request is not the
			//last one we were waiting for, just return.
			if (m_queuing > 0)
				return;

			this.FlushAndResetChangeEventQueue();
		}
		/// <summary>
		/// Raises the PropertyChanged event
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		private void NotifyPropertyChanged(string propertyName)
		{
			// The handler is copied to a local before the null check, so the check and the call
			// use the same value.
			SafeDelegate ped = m_propertyChangedEventHandler;
			if (ped != null)
			{
				ped.InvokeSafe(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		#region IValidateable Members

		/// <summary>
		/// Fires when any validation occurs.
		/// </summary>
		public event ValidatingEventHandler Validating
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatingEventHandler = SafeDelegate.CombineUnique(m_validatingEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatingEventHandler = SafeDelegate.Remove(m_validatingEventHandler, value);
			}
		}

		/// <summary>
		/// Fires when entire object is being validated.
		/// </summary>
		public event ValidatingEventHandler Validated
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatedEventHandler = SafeDelegate.CombineUnique(m_validatedEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatedEventHandler = SafeDelegate.Remove(m_validatedEventHandler, value);
			}
		}
		/// <summary>
		/// Raises the Validating event.
		/// </summary>
		/// <param name="problemList">The problems encountered during validation</param>
		protected virtual void OnValidating(ValidationProblemList problemList)
		{
			SafeDelegate ed = m_validatingEventHandler;
			if (ed != null)
			{
				ed.InvokeSafe(this, new ValidatingEventArgs(this, problemList));
			}
		}

		/// <summary>
		/// Raises the Validated event.
		/// </summary>
		/// <param name="problemList">The problems encountered during validation</param>
		protected virtual void OnValidated(ValidationProblemList problemList)
		{
			SafeDelegate ed = m_validatedEventHandler;
			if (ed != null)
			{
                ed.InvokeSafe(this, new ValidatingEventArgs(this, problemList));
			}
		}

		/// <summary>
		/// Fires when a single Property is Validating.
		/// </summary>
		public event ValidatingPropertyEventHandler ValidatingProperty
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatingPropertyEventHandler = SafeDelegate.CombineUnique(m_validatingPropertyEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_validatingPropertyEventHandler = SafeDelegate.Remove(m_validatingPropertyEventHandler, value);
			}
		}


		/// <summary>
		/// Raises the ValidatingProperty event.
		/// </summary>
		/// <param name="propertyName">The property that is being validated.</param>
		/// <param name="value">The value of the property that is being validated.</param>
		/// <param name="problemList">The problems encountered during validation</param>
		protected virtual void OnValidatingProperty(string propertyName, object value, ValidationProblemList problemList)
		{
			SafeDelegate ed = m_validatingPropertyEventHandler;
			if (ed != null)
			{
				// The clone is built only when someone is listening, which avoids the cost of
				// Clone otherwise.
				ValidatingComponent clone = (ValidatingComponent)this.CreateValidationClone(propertyName, value);
				ed.InvokeSafe(this,
					new ValidatingPropertyEventArgs(this, propertyName, clone, problemList));
			}
		}

		/// <summary>
		/// Fires when any single property problem is discovered.
 		/// Handle this event in order to cancel the reporting of one or more problems.
		/// </summary>
		public event ValidationProblemEventHandler ValidationProblemEvent
		{
			add
			{
				Helpers.CheckForNullReference(value, "value");
				m_validationProblemEventHandler = SafeDelegate.CombineUnique(m_validationProblemEventHandler, value);
			}
			remove
			{
				Helpers.CheckForNullReference(value, "value");
				m_validationProblemEventHandler = SafeDelegate.Remove(m_validationProblemEventHandler, value);
			}
		}

		/// <summary>
		/// Raises the ValidationProblem event.
		/// </summary>
		/// <param name="propertyName">The name of the property that had the problem</param>
		/// <param name="value">>The value of the property that had the problem</param>
		/// <param name="problemList">A list containing all problems reported from validation calls</param>
		/// <param name="problem">The problem that was encountered.</param>
		protected virtual void OnValidationProblem(string propertyName, object value, ValidationProblemList problemList, ValidationProblem problem)
		{
			// Handlers can set CancelProblem to keep a problem out of the list. With no handler
			// attached, every problem is added.
			SafeDelegate ed = m_validationProblemEventHandler;
			if (ed != null)
			{
				// Handlers receive a clone that already holds the proposed value, so they can
				// inspect the object as it would be after the set. The object itself still holds
				// the old value.
				ValidatingComponent clone = (ValidatingComponent) this.CreateValidationClone( propertyName, value );

				ValidationProblemEventArgs args = new ValidationProblemEventArgs( this, propertyName, clone, problemList, problem );
				ed.InvokeSafe(this, args );
				if ( !args.CancelProblem )
				{
					problemList.Add(problem);
				}

			}
			else
			{
				problemList.Add(problem);
			}
		}

		#endregion

		#region Protected Methods
		/// <summary>
		/// Use this method when doing multiple value sets to same object
		/// without having to execute the set method, which typically
		/// executes business logic already performed in every value change.
		/// </summary>
		protected void BeginChangeEventQueue()
		{
			// When a named queue is already open, an unnamed begin does nothing. This keeps the
			// count balanced with EndChangeEventQueue, which also ignores calls while a named
			// queue is open.
			if (m_queuingProperty == string.Empty)
			{
				this.BeginChangeEventQueue(null);
			}
		}

		/// <summary>
		/// Use this method when doing multiple value sets to same object
		/// without having to execute the set method, which typically
		/// executes business logic already performed in every value change.
		/// </summary>
		protected void BeginChangeEventQueue(string propertyName)
		{
			SafeDelegate BQH = m_queueBeginEventHandler;
			// BeginQueueMode fires only on the outer begin, when the counter goes from 0 to 1, and
			// never for nested begins.
			if (this.QueuingChangeRequest == false && BQH != null)
			{
				BQH.InvokeSafe(this, new EventArgs());
			}

			//This is the counter that supports nested calls
			m_queuing++;
			// A named begin records the property whose own post will end the queue. It also queues
			// that name so its notice goes out with the batch.
			if (!(propertyName == null))
			{
				m_queuingProperty = propertyName;
				m_changesQueue.Add(propertyName);
			}
		}
		/// <summary>
		/// Use when done setting values without executing the set for every
		/// value changed. Typically, this occurs when moving records, for instance.
		/// </summary>
		protected void EndChangeEventQueue()
		{
			//Don't decrement on calls to queue that don't know the name of the property
			if (m_queuingProperty != string.Empty)
				return;

			this.EndQueuing();
		}

		/// <summary>
		/// Flush the change queue and reset all value back to the disabled appearance.
		/// </summary>
		protected void FlushAndResetChangeEventQueue()
		{
			// The counter is forced to zero, whatever the nesting depth, so a flush always ends
			// every open level.
			m_queuing = 0;

			SafeDelegate BPCEH = m_batchPropertyChangeEventHandler;
			if (BPCEH != null)
			{
				// The list is swapped out before the handlers run. Any change a handler raises
				// then starts a new queue instead of changing the list being delivered.
				List<string> changes = m_changesQueue;
				m_changesQueue = new List<string>();
				BPCEH.Invoke(this, new BatchPropertyChangeEventArgs(changes));
			}
			else
			{
				// With no batch subscriber, each queued name is raised as a separate
				// PropertyChanged notice, in the order it was queued.
				List<string> changes = m_changesQueue;
				m_changesQueue = new List<string>();
				foreach (string changeName in changes)
				{
					this.NotifyPropertyChanged(changeName);
				}
			}

			// The queuing property is cleared before EndQueueMode fires, so a handler can start a
			// new named queue.
			m_queuingProperty = string.Empty;
			// Tell them we are done
			SafeDelegate QEH = m_queueEndEventHandler;
			if (QEH != null)
			{
                QEH.Invoke(this, new EventArgs());
			}
		}

		/// <summary>
		/// The property must have a setter, which may be non-public, because the proposed value is
		/// written to the clone through reflection. Any logic in that setter runs on the clone.
		/// </summary>
		protected virtual object CreateValidationClone(string propertyName, object value)
		{
			// Clone the current object
			ValidatingComponent clone = (ValidatingComponent) this.Clone();

			// Do the set that was interrupted by the event.
			PropertyInfo propInfo = this.GetType().GetProperty(propertyName);
			MethodInfo setMethod = propInfo.GetSetMethod(true);
			setMethod.Invoke(clone, new object[] {value});

			return clone;
		}
		#endregion
		#region ITracksChanges Members

		/// <summary>
		///  This method "fixes" the parent link for objects that were unserialized
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="parentPropertyName"></param>
		public void SetParentInfo(ITracksChanges parent, string parentPropertyName)
		{
			// This is used to restore the parent link after deserialization, since the constructor
			// that sets it is not run on that path.
			m_parent = parent;
			m_parentPropertyName = parentPropertyName;
		}
		
		public virtual void MarkAsDirty()
		{
			// Do nothing
		}

		protected virtual void CanSetProperty(string propertyName)
		{
			//Do nothing in base class

		}
		/// <summary>
		/// Call setters of this object's dependants.
		/// </summary>
		/// <param name="propName">The dependancy name.</param>
		private void DependenciesPostPropertySet(string propName)
		{
			Type objType = this.GetType();
			//While not really functionally dependent, I do not believe enough properties are used
			//in a typical Object that it would really affect performance to not make it genericized
			if (DependentProperties.ContainsKey(objType))
			{
				Dictionary<string, List<KeyValuePair<string, MethodInfo>>> dependents = DependentProperties[objType];
				if (dependents.ContainsKey(propName))
				{
					List<KeyValuePair<string, MethodInfo>> dependentProperties = dependents[propName];
					// Each dependent's getter is read to get its recalculated value, and then that
					// value is posted. Posting recurses into that dependent's own dependents, so
					// chains of DependsOn fields update in order. Registration rejects any chain
					// that leads back to its start.
					foreach(KeyValuePair<string, MethodInfo> methInfo in dependentProperties)
					{
						object propertyValue = null;
						if (null != methInfo.Value) 
						{
							// calc fields pass along a null value so they can recalculate their values
							propertyValue = methInfo.Value.Invoke(this, null);
						}
						this.PostPropertySet(methInfo.Key, propertyValue);
					}
				}
			}
		}
	
		/// <summary>
		/// should try to setup for a visually batch mode
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="currentValue"></param>
		/// <param name="value"></param>
		protected internal virtual void PrePropertySet(string propertyName, object currentValue, object value)
		{
			// The order matters. Permission and validation run first, so a rejected value throws
			// ValidationException before the change list, the parent or the queue is touched.
			this.CanSetProperty(propertyName);

			//Validate it.
			this.ValidateForPropertySet(propertyName, value);

			// update the dictionary for change tracking
			UpdateChangeList(propertyName, currentValue, value);

			// let our parents know that they are also changing
			if (this.Parent != null)
			{
				this.Parent.ChildPropertyIsChanging(this.ParentPropertyName, this);
			}

			//Start queuing changes for sets - only if queuing is allowed and the change pending/queue is empty (we are the first
			//to wait for this property to post after all changes are collected.
			if(this.BlockQueuing == false && (this.QueuingChangeRequest == false || m_queuingProperty == propertyName))
			{
				this.BeginChangeEventQueue(propertyName);
			}
		}
		/// <summary>
		/// This method gets called when properties have been set.
		/// Perform whatever batchmode cleanup you want here.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="changedValue"></param>
		protected internal virtual void PostPropertySet(string propertyName, object changedValue)
		{
			//Skip change events in the change dictionary...
			if (String.Empty != propertyName)
			{

				// mark this object as needing to be saved
				if (!this.TrackChanges)
				{
					this.MarkAsDirty();
				}
				else 
				{
					// With tracking on, the object is marked dirty only while the change list
					// holds entries. A set back to the original value leaves it clean.
					if (m_changeList != null && m_changeList.Count > 0)
					{
						// only mark this as dirty if we have changes
						this.MarkAsDirty();
					}
				}

				// let our parents know that we're done changing
				if (this.Parent != null)
				{
					this.Parent.ChildPropertyChanged(this.ParentPropertyName, this);
				}
			}
			// If propertyName is the queuing property, this is the call that ends the batch and
			// flushes the queued notices.
			this.OnPropertyChanged(propertyName);
			// let our parents know that we're done changing
			if (this.Parent != null)
			{
				this.Parent.PostPropertySet(this.ParentPropertyName, this);
			}

			//Call any property dependants to let them know the parent property has changed.
			this.DependenciesPostPropertySet(propertyName);
		}

		/// <summary>
		/// checks if we should track changes with the passed in setting only 
		/// sets the property if the parent is not set.
		/// </summary>
		public virtual bool TrackChanges
		{
			get 
			{ 
				// A child never uses its own flag. It always reports the setting of its nearest
				// parent, so a whole tree tracks changes together.
				bool trackChanges = this.m_trackChanges;
				if (this.Parent != null)
				{
					trackChanges = this.Parent.TrackChanges;
				}
				return trackChanges;
			}
			set
			{
				if (this.Parent != null)
				{
					// Tracking must be set on the root object, because children read it from their
					// parent.
					throw new InvalidOperationException("You cannot set TrackChanges on a child object.");
				}
				m_trackChanges = value;
			}
		}

		/// <summary>
		/// Returns true if the value of one or more of the monitored
		/// fields has changed. 
		/// </summary>
		/// <returns></returns>
		public virtual bool IsModified
		{
			get
			{
				return (this.TrackChanges && m_changeList != null && m_changeList.Count > 0);
			}
		}

		/// <summary>
		/// Copies the change list from one object to another.
		/// </summary>
		/// <param name="source"></param>
		public virtual void CopyChangeListFrom(ITracksChanges source)
		{
			// The source must be a ValidatingComponent. Plain values are copied as they are.
			ValidatingComponent fromVC = (source as ValidatingComponent);
			if (fromVC.m_changeList != null)
			{
				foreach (KeyValuePair<string, object> item in fromVC.m_changeList)
				{
					string propertyName = item.Key;
					object fromValue = item.Value;

					ITracksChanges fromTC = fromValue as ITracksChanges;
					if (fromTC == null) 
					{
						ChangeList[propertyName] = fromValue;
					}
					else 
					{
						// For tracked children, this object's own child for that property receives
						// the source child's changes recursively, rather than the source child
						// being shared.
						ITracksChanges toTC = (ITracksChanges)GetPropertyValueByName(propertyName);
						ChangeList[propertyName] = toTC;
						toTC.CopyChangeListFrom(fromTC);
					}
				}
			}
		}

		/// <summary>
		/// determines if a property has changed - 
		/// order could be dependent on business rules.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public virtual bool HasPropertyChanged(string propertyName) 
		{
			if (m_changeList == null)
			{
				return false;
			}
			else
			{
				return ChangeList.ContainsKey(propertyName);
			}
		}

		void ITracksChanges.MarkAsDirty()
		{
			this.MarkAsDirty();
		}

		void ITracksChanges.PostPropertySet(string propertyName, object changedValue)
		{
			this.PostPropertySet(propertyName, changedValue);
		}

		void ITracksChanges.PrePropertySet(string propertyName, object currentValue, object value)
		{
			this.PrePropertySet(propertyName, currentValue, value);
		}

		void ITracksChanges.ValidateForPropertySet(string propertyName, object value)
		{
			this.ValidateForPropertySet(propertyName, value);
		}

		/// <summary>
		/// This is called when a related child object whose DataChanged event we are 
		/// listening to is getting changed.  That way we can ensure that the child object 
		/// knows that the value is changing by sending it another PrePropertySet event.  
		/// We also let our parents know that this object is changing in the same way.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="child"></param>
		public virtual void ChildPropertyIsChanging(string propertyName, ITracksChanges child)
		{
			// Only the notice is passed up. Nothing is recorded at this level until the child
			// posts through ChildPropertyChanged.
			if (this.TrackChanges && this.Parent != null)
			{
				// send the PreSetProperty call to the parent);
				this.Parent.ChildPropertyIsChanging(this.ParentPropertyName, this);
			}
		}

		/// <summary>
		/// This is called when a related child object whose DataChanged event 
		/// we are listening to posts new data.  That way we can ensure that 
		/// the child object knows that the value has been saved by sending it 
		/// another PostPropertySave event.  
		/// We also let our parents know that this object is changing in the same way.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="child"></param>
		public virtual void ChildPropertyChanged(string propertyName, ITracksChanges child)
		{
			// When tracking is off, a child change records nothing here and is not passed up
			// through this path.
			if (this.TrackChanges) 
			{
				if (child.IsModified)
				{
					// An existing entry is kept as it is, so an original value recorded earlier
					// for this property is not replaced by the child reference.
					if (!ChangeList.ContainsKey(propertyName)) 
					{
						ChangeList[propertyName] = child;
					}
				} 
				else 
				{
					// Remove the item from the changelist if the child no longer has changes.
					this.RemovePropertyFromChangeList(propertyName);
				}

				// send the PreSetProperty call to the parent);
				if (this.Parent != null)
				{
					this.Parent.ChildPropertyChanged(this.ParentPropertyName, this);
				}
			}
		}
		/// <summary>
		/// Removes the property from the change list if it exists.
		/// </summary>
		/// <param name="propertyName"></param>
        protected void RemovePropertyFromChangeList(string propertyName) 
        {
            if (m_changeList != null && m_changeList.ContainsKey(propertyName)) 
            {
                m_changeList.Remove(propertyName); 
                // When the last entry goes, the list is set back to null. IsModified and
                // HasPropertyChanged treat a null list as "no changes". The DHO's modified flag is
                // cleared at the same time so the two stay in agreement.
                if (m_changeList.Count == 0)
                {
                    m_changeList = null;

                    // clear the IsModified flag in the DHO if it exists
                    if (this.DHO != null && this.DHO.IsModified) 
                    {
                        this.DHO.IsModified = false;
                    }
                }
            }
        }

		/// <summary>
		/// Clears the change list for this object.
		/// </summary>
		public virtual void ClearChangeList()
		{
			if (m_changeList != null)
			{
				// Children stored in the list are cleared first, so clearing a root resets
				// tracking for the whole tree below it.
				foreach (object child in m_changeList.Values)
				{
					ITracksChanges tc = child as ITracksChanges;
					if (tc != null) 
					{
						tc.ClearChangeList();
					}
				}
				m_changeList = null;
			}
		}

		// this function returns the original "OLD" value of the named field
		// out of the change list.  It returns true if there was a value
		// found in the change list or false if not.  This is exclusively used
		// for basic types (ie not other businessbase objects) The "original" value
		// of child objects is dealt with by the DataChanged event and the
		// ChangeList.
		protected bool GetOriginalFieldValue(string propertyName, out object originalValue)
		{
			bool valueInDictionary = false;
			originalValue = null;

			// This returns false both for an unchanged property and when tracking is off. A true
			// result with a null originalValue means the original was null.
			if (this.HasPropertyChanged(propertyName))
			{
				valueInDictionary = true;
				originalValue = m_changeList[propertyName];
			}
			return valueInDictionary;
		}

		protected virtual object GetPropertyValueByName(string propertyName)
		{
			PropertyBindingInfo propBindingInfo = PropertyBindingInfoFor(this, propertyName);

			object value = null;
			if (propBindingInfo != null)
				value = propBindingInfo.Getter.Invoke(this, null);

			return value;
		} 
		/// <summary>
		/// When a property is about to change, store the change in the dictionary so we can "UnDo" it if needed.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="currentValue"></param>
		protected virtual void UpdateChangeList(string propertyName, object currentValue, object newValue)
		{
			if (this.TrackChanges == false)
			{
				return;
			}

			// Only the first change of a property is recorded, so the entry keeps the value from
			// before the whole edit. For example, Amount 10 → 12 → 15 still holds 10.
			if (false == ChangeList.ContainsKey(propertyName)) 
			{
				// Cannot write Deep-copy code becuase there's no default ctor for this class - Cannot set the DHO or do things like that...
				// Therefore, I have no way of knowing that the property was required to *NOT* be loaded and it will kill the backflush process.
				// In this case, I can *ONLY* do shallow copies...
				object Clone = currentValue;
				// Tracked child objects are stored by reference, not cloned, because they keep
				// their own change lists. Other values are cloned through ICloneable when they
				// support it, so later mutation of the old instance does not alter the recorded
				// original.
				if ((currentValue != null) && (currentValue is ITracksChanges == false)) 
				{
					ICloneable valueForClone = currentValue as ICloneable;
					if (valueForClone != null) 
					{
						Clone = valueForClone.Clone();
					}
				}
				ChangeList[propertyName] = Clone;
			} 
			else 
			{
				// since we don't already know enough about child objects, we're never
				// going to remove a child object from the change list even if it only
				// changed from mod-none back to mod-all.  For this reason, whenever 
				// we find a child object, we assume for now that it has changed.
				ITracksChanges tc = newValue as ITracksChanges;
				// For a tracked child value, the entry is removed only if the child reports no
				// changes of its own.
				if (tc != null)
				{
					if (!tc.IsModified)
					{
						if (ChangeList.ContainsKey(propertyName))
						{
							// No, don't remove the child object.  The object will inform us of a the update.
							this.RemovePropertyFromChangeList(propertyName);
						}
					}
				}
				else
				{
					// see if we should remove the item from the change list
					object lastValue = ChangeList[propertyName];
					// Setting a value back to its recorded original removes the entry. For
					// example, 10 → 12 stores 10, and 12 → 10 removes the entry. Two nulls count
					// as equal. A non-null value is compared with Equals on the new value.
					if (newValue == null)
					{
						if (lastValue == null)
						{
							this.RemovePropertyFromChangeList(propertyName);
						}
					}
					else if ( newValue.Equals(lastValue) )
					{
						this.RemovePropertyFromChangeList(propertyName);
					}
				}
			}
		}

		#endregion

		#region Validation
		protected internal void ValidateForPropertySet(string propertyName, object value)
		{
			// When property-level checks are skipped here, they are run on save instead, through
			// ValidateProperties in Validate.
			if (this.SkipPropertyLevelValidation == false)
			{
				ValidationProblemList validationProblems = new ValidationProblemList();
				// Only errors make the set fail. Problems that are not errors stay in the list,
				// and the set goes ahead.
				if (!this.ValidateProperty(propertyName, value, validationProblems))
				{
					throw new ValidationException(validationProblems);
				}
			}
			else
			{
				// The result is discarded. The call only makes sure the validation and DependsOn
				// caches for this type are built, so that DependenciesPostPropertySet can find
				// dependents even when property-level validation is skipped.
				AllPropertyValidationsFor(this.GetType());
			}
		}

		/// <summary>
		/// Validates a single property of an object.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		/// <param name="problemList"></param>
		/// <returns></returns>
		protected bool ValidateProperty(string propertyName,
                                        object value,
                                        ValidationProblemList problemList)
		{
			Log.DebugFormat( ZenvatoLogFile.LogCategory.Validation, "Validating property {0} for value {1}", propertyName, value );

			Helpers.CheckForNullReference(propertyName, "propertyName");
			Helpers.CheckForNullReference(problemList, "problemList");

			PropertyValidationInfo[] propertyInfos = AllPropertyValidationsFor(this.GetType());
			if (propertyInfos != null)
			{
				foreach (PropertyValidationInfo propInfo in propertyInfos)
				{
					// Every validator attached to the property runs, in the order set by the
					// sorted cache, and all problems are collected rather than stopping at the
					// first.
					if (propInfo.PropertyName == propertyName)
					{
						ValidationMethodAttribute valAttr = propInfo.ValidationAttribute;
						//if the attr has a class type it has to be a static method on 
						//that other type - otherwise it must be an instance method
						ValidationProblem problem = null;
						// A prepared delegate is preferred. Otherwise the method is called through
						// reflection, with the same four arguments in the same order.
						if (null != propInfo.ValidationDelegate)
						{
							problem = propInfo.ValidationDelegate(this, propInfo.PropertyName, value, valAttr);
						}
						else
						{
							object[] parameters = { this, propInfo.PropertyName, value, propInfo.ValidationAttribute };
							problem = propInfo.ValidationMethod.Invoke(this, parameters) as ValidationProblem;
						}
                        
						if (problem != null)
						{
							OnValidationProblem(propInfo.PropertyName, value, problemList, problem);
						}
					}
				}
			}

			// ValidatingProperty fires even when the validators found nothing, so handlers can add
			// checks of their own to problemList.
			this.OnValidatingProperty( propertyName, value, problemList );
            // The result reflects the whole list, including problems that were already in it when
            // the call was made.
            return problemList.HadNoErrors;
		}

		/// <summary>
		/// Performs validation on the object. If there are any problems with
		/// the object a label lets the user know and all offending UI is highlighted.
		/// </summary>
		public bool Validate()
		{
			return Validate(true);
		}

		/// <summary>
		/// Performs validation on the object.  If there are validation problems and
		/// <paramref name="throwWhenInvalid"/> is true then this call will throw
		/// a ValidationException.
		/// </summary>
		/// <param name="throwWhenInvalid"></param>
		public bool Validate(bool throwWhenInvalid)
		{
			ValidationProblemList validationProblems = new ValidationProblemList();
			if (!this.Validate(validationProblems))
			{
				if (throwWhenInvalid)
				{
					throw new ValidationException(validationProblems);
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Performs validation on the object.  
		/// </summary>
		/// <param name="problemList">A list that will be filled with validation problems if there are any.</param>
		/// <returns>A bool indicating whether the object is valid.</returns>
		public virtual bool Validate(ValidationProblemList problemList)
		{
			Log.DebugFormat( ZenvatoLogFile.LogCategory.BusinessLayer, "Validating {0} (from base method)", this.GetType().Name );

			Helpers.CheckForNullReference(problemList, "problemList");

			OnValidating(problemList);

			// The stages run in a fixed order: handlers, properties, composite objects, business
			// rules. Each stage runs only if every earlier stage left no errors. Validated fires
			// only when all stages pass.
			bool valid = problemList.HadNoErrors; 

			// since we don't validate all properties on the preset method,
			// revalidate them here (this happens on save and only performs validations
			// on properties that have been loaded in the DHO (since we need to have
			// the defaults in the DHO so that server-side validation can be performed.)
			if (valid && this.SkipPropertyLevelValidation)
			{
				valid &= this.ValidateProperties(problemList);
			}

			//We want to get all property problems before we leave here
			//but we do not want to announce that the save is okay until we
			//are done.
			if (valid)
			{
				valid &= this.ValidateCompositeObjects(problemList);
			}

			if (valid)
			{
				valid &= this.ValidateBusinessRules(problemList);
			}

			if (valid)
			{
				this.OnValidated(problemList);
			}
			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Sets up the validation info and calls the PropertyValidations for each property
		/// </summary>
		/// <param name="problemList"></param>
		/// <returns></returns>
		protected virtual bool ValidateProperties(ValidationProblemList problemList)
		{
			bool setsValid = true;
			Type thisType = this.GetType();
			PropertyValidationInfo[] propInfos = AllPropertyValidationsFor(thisType);
			if (propInfos != null)
			{
				foreach (PropertyValidationInfo propInfo in propInfos)
				{
					// To avoid problems with the "Required Filed" badge when adding new records, 
					// particularly in the CRM, we cannot validate properties that were not explicitly set.
					//
					// this can be true for properties that are being validated but didn't change...
					if((DHO == null) || DHO.IsAdded || DHO.IsPropertyLoaded(propInfo.PropertyName))
					{
						object propertyValue = propInfo.Getter.Invoke(this, null);

						ValidationMethodAttribute valAttr = propInfo.ValidationAttribute;
						//if the attr has a class type it has to be a static method on 
						//that other type - otherwise it must be an instance method
						ValidationProblem problem = null;
						if (null != propInfo.ValidationDelegate)
						{
							problem = propInfo.ValidationDelegate(this, propInfo.PropertyName, propertyValue, valAttr);
						}
						else
						{
							object[] parameters = { this, propInfo.PropertyName, propertyValue, propInfo.ValidationAttribute };
							problem = propInfo.ValidationMethod.Invoke(this, parameters) as ValidationProblem;
						}
					
						if (problem != null)
						{
							OnValidationProblem(propInfo.PropertyName, propertyValue, problemList, problem);
							// Only problems flagged as errors make the result false. A problem
							// cancelled by a ValidationProblemEvent handler still counts here.
							setsValid &= !problem.HadAnError;
						}
					}
				}
			}

			return setsValid;
		}

		/// <summary>
		/// Set validation for child objects.
		/// </summary>
		/// <returns></returns>
		protected virtual bool ValidateCompositeObjects(ValidationProblemList problemList)
		{
			// database objects will override this to define composite objects and 
			// call validation on all the sub-objects.

			return true;
		}

		/// <summary>
		/// Set validation for business rules.
		/// </summary>
		/// <returns></returns>
		protected virtual bool ValidateBusinessRules(ValidationProblemList problemList)
		{
			// Business objects will override this to define validation that 
			// is required to be performed at the business object level. 

			// This is also the place where you should implement logic that
			// reorders fields before batching them to save in the DHO.  See
			// the WebOrder object which always needs to order the LineItems
			// after registration.

			return true;
		}

		#endregion

		#region IValidateable Members
		// this is so that other classes using the IValidateable interface can get at the PropertyBindingInfo
		// (which is what BindTo uses to get its information - this is to centralize the location where all
		// of the PropertyBindingInfos are created 
		PropertyBindingInfo IValidateable.PropertyBindingInfoFor(string propertyName)
		{
			// This centralises property binding so that callers through IValidateable use the same
			// lookup.
			return PropertyBindingInfoFor(this, propertyName);
		}

		bool IValidateable.ValidateProperty(string propertyName, object value, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList problemList)
		{
			return this.ValidateProperty(propertyName, value, problemList);
		}


		#endregion

		#region Static Properties
		protected static ZenvatoLogFile ClassLogger
		{
			get
			{
				// The logger is created on first use and shared by all subclasses.
				if (S_Log == null)
					S_Log = new ZenvatoLogFile(typeof(ValidatingComponent));

				return S_Log;
			}
		}

		/// <summary>
		/// A cache of dependent properties - the outer key is the class type.
		/// The next key is the CalcField, the value is an array of DependsOn fields
		/// </summary>
		protected static Dictionary<Type, Dictionary<string, List<KeyValuePair<string, MethodInfo>>>> DependentProperties
		{
			get
			{
				if (S_DependentProperties == null)
				{
					S_DependentProperties = new Dictionary<Type, Dictionary<string, List<KeyValuePair<string, MethodInfo>>>>();
				}
				return S_DependentProperties;
			}
		}

		// A cross-object cache of property bindings - the key is the TypeName, Value is a hashtable of property info
		protected static Hashtable PropertyBindings
		{
			get
			{
				if (S_PropertyBindings == null)
				{
					S_PropertyBindings = new Hashtable();
				}
				return S_PropertyBindings;
			}
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Returns an object containing the binding information for a property.
		/// </summary>
		/// <param name="target">The object that you are interested in.</param>
		/// <param name="propertyName">The name of the property whose binding information are you interested in.</param>
		/// <returns>A PropertyBindingInfo that represents the passed in property.</returns>
		protected static PropertyBindingInfo PropertyBindingInfoFor(object target, string propertyName)
		{
			PropertyBindingInfo propertyInfo = null;
			// The property is looked up afresh on every call, with public and non-public members
			// of any scope.
			PropertyInfo reflectionPropertyInfo = target.GetType().GetProperty(propertyName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if (reflectionPropertyInfo != null)
			{
				// set up delegates so we can get here faster next time
				MethodInfo getter = reflectionPropertyInfo.GetGetMethod(true);
				// Only a public setter is used here, while the getter may be non-public, so a
				// property with a private setter comes back with a null setter.
				MethodInfo setter = reflectionPropertyInfo.GetSetMethod();
				propertyInfo = new PropertyBindingInfo(propertyName, getter, setter, null);
			}

			return propertyInfo;
		}

		/// <summary>
		/// Gets all of the PropertyValidationInfos for a particular business object type.
		/// </summary>
		/// <param name="targetType">The type whose validation info you are interested in.</param>
		/// <returns>An array of PropertyValidationInfo objects.</returns>
		private static PropertyValidationInfo[] AllPropertyValidationsFor(Type targetType)
		{
			// The cache is keyed by Type even though its description mentions the type name. A
			// missing entry triggers a full reflection scan. That scan also fills
			// DependentProperties, so this call is the only path that builds the dependency map
			// for a type.
			PropertyValidationInfo[] propertyValidations = (PropertyValidationInfo[]) ValidatingComponent.PropertyBindings[targetType];
			if (!ValidatingComponent.PropertyBindings.ContainsKey(targetType))
			{
				propertyValidations = CollectPropertyValidationsFor(targetType);
			}
			return propertyValidations;
		}

		/// <summary>
		/// Goes through all properties of a business object and collects validation information for those properties.
		/// </summary>
		/// <param name="targetType">The type whose validation information are to be retrieved.</param>
		/// <returns>An array of PropertyValidationInfo objects.</returns>
		private static PropertyValidationInfo[] CollectPropertyValidationsFor(Type targetType)
		{
			List<PropertyValidationInfo> validations = null;
			PropertyValidationInfo[]	 results = null;

			ValidatingComponent.ClassLogger.InfoFormat( ZenvatoLogFile.LogCategory.Application, "Caching PropertyBindings for {0}", targetType.Name );

			//Retrieve other DependentObject fields
			Dictionary<string, List<KeyValuePair<string, MethodInfo>>> dependentProperties = null;
			if (DependentProperties.ContainsKey(targetType))
			{
				dependentProperties = DependentProperties[targetType];
			}

			// Only properties that have a getter take part, because both validation and dependents
			// read the current value through that getter.
			foreach (PropertyInfo propInfo in targetType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) )
			{
				MethodInfo getter = propInfo.GetGetMethod( true );
				if( null != getter )
				{
					MethodInfo setter = propInfo.GetSetMethod();
					foreach (Attribute attr in propInfo.GetCustomAttributes(typeof(ValidationMethodAttribute), true) )
					{
						ValidationMethodAttribute valAttr = attr as ValidationMethodAttribute;

						// Attributes whose method cannot be found are skipped without an error, so
						// that property simply has no check.
						MethodInfo validationMethod = ValidatingComponent.GetValidationMethod(valAttr, targetType );
						if( null != validationMethod)
						{
							if (validations == null)
							{
								validations = new List<PropertyValidationInfo>();
							}
							validations.Add(new PropertyValidationInfo(propInfo.Name, valAttr, getter, setter, validationMethod));
						}
					}
					// DependsOn is stored in reverse: the key is the property depended on, and the
					// list holds the calculated fields to refresh when that property is posted.
					foreach (DependsOnAttribute depAttr in propInfo.GetCustomAttributes(typeof(DependsOnAttribute), true))
					{
						// Names are trimmed, so a DependsOn name with spaces around it still
						// matches the property name that is posted.
						string dependsOnProperty = depAttr.PropertyName.Trim();

						// A property that depends on itself, or a chain that leads back to its
						// start, stops the whole scan with CalcFieldDependancyException.
						if (IsCircularDependency(targetType, dependsOnProperty, propInfo.Name))
						{
							// Throw Exception - Mayor fail!
							throw (new CalcFieldDependancyException(targetType.Name + "." + propInfo.Name));
						}
						if (dependentProperties == null)
						{
							dependentProperties = new Dictionary<string, List<KeyValuePair<string, MethodInfo>>>();
							DependentProperties[targetType] = dependentProperties;
						}
						if (dependentProperties.ContainsKey(dependsOnProperty))
						{
							// Add this guy - It's already been defined.
							List<KeyValuePair<string, MethodInfo>> TheseChildren = dependentProperties[dependsOnProperty];
							TheseChildren.Add(new KeyValuePair<string, MethodInfo>( propInfo.Name, getter ));
						}
						else
						{
							// Create new container - then add it.
							List<KeyValuePair<string, MethodInfo>> TheseChildren = new List<KeyValuePair<string, MethodInfo>>();
							TheseChildren.Add(new KeyValuePair<string, MethodInfo>( propInfo.Name, getter ));
							dependentProperties[dependsOnProperty] = TheseChildren;
						}
					}
				}
			}

			if (validations != null)
			{
				// The sort fixes the order in which validators run for each property and on save.
				validations.Sort();
				results = validations.ToArray();
			}

			// The result is stored even when it is null, that is, when the type has no validated
			// properties.
			ValidatingComponent.PropertyBindings[targetType] = results;
			return results;
		}

		/// <summary>
		/// Determine if the CalcField and Dependant already exist together.
		/// </summary>
		/// <param name="primaryProperty">CalcField</param>
		/// <param name="dependsOnProperty">Dependant</param>
		private static bool IsCircularDependency(Type targetType, string primaryProperty, string dependsOnProperty)
		{
			bool isCircular = false;
			// A property named as its own dependency is circular at once.
			if (string.CompareOrdinal(primaryProperty, dependsOnProperty) == 0)
			{
				isCircular = true;
			}
			else if (DependentProperties.ContainsKey(targetType))
			{
				isCircular = IsCircularDependency(primaryProperty, dependsOnProperty, DependentProperties[targetType]);
			}
			return isCircular;
		}

		/// <summary>
		/// Determine if the CalcField and Dependant already exist together.
		/// </summary>
		/// <param name="primaryProperty">CalcField</param>
		/// <param name="dependsOnProperty">Dependant</param>
		private static bool IsCircularDependency(string primaryProperty, string dependsOnProperty, Dictionary<string, List<KeyValuePair<string, MethodInfo>>> myDependencies)
		{
			bool isCircular = false;
			if (string.CompareOrdinal(primaryProperty, dependsOnProperty) == 0)
			{
				isCircular = true;
			}
			else if (myDependencies.ContainsKey(dependsOnProperty))
			{
				List<KeyValuePair<string, MethodInfo>> recursiveDependants = myDependencies[dependsOnProperty];
				foreach (KeyValuePair<string, MethodInfo> nextProp in recursiveDependants)
				{
					if (IsCircularDependency(primaryProperty, nextProp.Key, myDependencies))
					{
						isCircular = true;
						break;
					}
				}
			}
			return isCircular;
		}

		/// <summary>
		/// Finds the appropriate validation method to invoke.
		/// </summary>
		/// <param name="methodAttr">The attribute that contains either static or instance validation method info.</param>
		/// <param name="classType">The target type from which to search for the method.</param>
		/// <returns>The MethodInfo object representing the validation method.</returns>
		internal static MethodInfo GetValidationMethod(MethodBaseAttribute methodAttr, Type classType)
		{
			// A validation method must take exactly (ValidatingComponent, string, object,
			// ValidationMethodAttribute), or it is not found.
			Type[] argTypes = { typeof(ValidatingComponent), typeof(string), typeof(object), typeof(ValidationMethodAttribute) };
			//By default it will be an instance level method - override otherwise...
			BindingFlags bindingFlags = BindingFlags.Instance;

			//Change BindingFlags if the ClassType of the attribute was set.
			if (methodAttr.IsStaticMethod)
			{
				bindingFlags = BindingFlags.Static;
				classType = methodAttr.ClassType;
			}
			bindingFlags |= BindingFlags.Public | BindingFlags.NonPublic;

			return classType.GetMethod(methodAttr.MethodName, bindingFlags, null, argTypes, null);
		}
		#endregion

		#region IMergeable Members

		public virtual void Merge(object fromDisk, bool throwIfMergeRequired) 
		{
			// Types that support merging must override this. The base version always throws.
			throw new Exception("Must override the Merge method to implement merging: " + this.GetType().ToString());
		}

		public virtual void PerformSpecialMerging(object fromDisk, bool throwIfMergeRequired) 
		{
			// do nothing
			return;
		}

		#endregion
	}
}
