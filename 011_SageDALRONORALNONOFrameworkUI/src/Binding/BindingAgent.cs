/*
 * Connects WinForms controls to properties of bound objects by keeping one EntityPropertyManager
 * per distinct data source and passing each control mapping to it. When the form is shown, every
 * manager pulls values from its bound object while binding is suspended. When the form closes,
 * every manager is detached and the list is cleared. Validation results come back through
 * OnValidationFailure and OnValidationSuccess, which raise public events with the control as
 * sender. Queue mode is a nesting counter, and queued changes are pulled only when the outermost
 * EndQueueMode call is made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
    public class BindingAgent
    {
        /// <summary>
        /// Holds one manager per distinct bound object, created on first use by AddControlMapping
        /// and emptied by FormClosedHandler.
        /// </summary>
        private List<EntityPropertyManager>            m_managers = new List<EntityPropertyManager>();
        private Form                                   m_form;
        /// <summary>
        /// Both validation and pushing data are enabled by default.
        /// </summary>
        private BindingAgentControlActions             m_actionsForEachControl = BindingAgentControlActions.Validate | BindingAgentControlActions.PushData;
        private bool                                   m_bindingSetsControlProperties = true;
        private bool                                   m_setPropertyEvenIfInvalid;
        /// <summary>
        /// A plain flag rather than a counter, so a single ResumeBinding undoes any number of
        /// SuspendBinding calls.
        /// </summary>
        private bool                                   m_isBindingSuspended;
        private bool                                   m_isFormShown;
        /// <summary>
        /// The nesting depth of BeginQueueMode calls; QueuingPropertyChanges is true while it is
        /// above zero.
        /// </summary>
        private int                                    m_queuing;

        /// <summary>
        /// Primary constructor. Requires a form to bind to.
        /// </summary>
        /// <param name="forForm"></param>
        public BindingAgent(Form forForm)
        {
            m_form = forForm;
            // The Shown event drives the first pull of values into the controls, because values
            // set before showing raise no change notifications.
            m_form.Shown += new EventHandler(FormShownHandler);
            m_form.FormClosed += new FormClosedEventHandler(FormClosedHandler);
        }

        /// <summary>
        /// Secondary constructor. Allows the binding agent to be used on a user control instead of a form. This has
        /// a necessary side effect that when using this constructor, you must specifically pull data from bound objects
        /// after creation and the shown event won't be used.
        /// </summary>
        /// <param name="forContainer"></param>
        public BindingAgent(ContainerControl forContainer)
        {
            // No Shown or FormClosed handlers are attached on this path, so the managers are never
            // detached automatically.
            m_form = null;

            // The manager list is still empty at this point, so no values are pulled and only the
            // shown flag is set; callers must call PullDataFromAllBoundObjects after adding
            // mappings.
            FormShownHandler(forContainer, null);
        }

        public bool IsBindingSuspended
        {
            [DebuggerStepThrough]
            get { return m_isBindingSuspended; }
        }

        public bool IsFormShown
        {
            [DebuggerStepThrough]
            get { return m_isFormShown; }
        }

        public bool BindingSetsControlProperties
        {
            [DebuggerStepThrough]
            get { return m_bindingSetsControlProperties; }
            [DebuggerStepThrough]
            set { m_bindingSetsControlProperties = value; }
        }

        public BindingAgentControlActions ActionsForEachControl
        {
            [DebuggerStepThrough]
            get { return m_actionsForEachControl; }
            [DebuggerStepThrough]
            set { m_actionsForEachControl = value; }
        }

        public bool SetPropertyEvenIfInvalid
        {
            [DebuggerStepThrough]
            get { return m_setPropertyEvenIfInvalid; }
            [DebuggerStepThrough]
            set { m_setPropertyEvenIfInvalid = value; }
        }

        public bool QueuingPropertyChanges
        {
            [DebuggerStepThrough]
            get { return m_queuing > 0; }
        }

        public event BindingValidationFailureHandler ValidationFailure;

        internal void OnValidationFailure(ControlBinding binding, ValidationProblem validation)
        {
            // The handler receives the bound control as sender, not this agent.
            if (ValidationFailure != null)
            {
                ValidationFailure(binding.Control, new BindingValidationFailureEventArgs(binding, validation));
            }
        }

        public event BindingValidationSuccessHandler ValidationSuccess;
        public event EventHandler QueueModeEnds;

        internal void OnValidationSuccess(ControlBinding binding)
        {
            if (ValidationSuccess != null)
            {
                ValidationSuccess(binding.Control, new BindingValidationSuccessEventArgs(binding));
            }
        }

        protected void FormClosedHandler(object sender, FormClosedEventArgs args)
        {
            // Remove handlers (just to be completely safe)

            m_form.Shown -= new EventHandler(FormShownHandler);
            // Unsubscribing with new delegate instances works because delegates compare equal when
            // their target and method match.
            m_form.FormClosed -= new FormClosedEventHandler(FormClosedHandler);

            // Release the EntityPropertyManager objects

            foreach (EntityPropertyManager manager in m_managers)
                manager.Detach();

            m_managers.Clear();
        }

        protected void FormShownHandler(object sender, EventArgs args)
        {
            // Suspend our handling of the changes in bindings and then finally
            // populate our bindings from the data model (the form's values are 
            // initialized after it's created so we get no notifications)

            bool isSuspended = IsBindingSuspended;

            SuspendBinding();

            foreach (EntityPropertyManager manager in m_managers)
                manager.PullValuesFromBoundObject();

            if (!isSuspended)
                ResumeBinding();

            // Track the form shown state

            m_isFormShown = true;
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, ValidatingComponent boundObject, string propertyName)
        {
            // The runtime type of the bound object is recorded, which may be a subclass of
            // ValidatingComponent.
            ControlBinding binding = new ControlBinding(ctrl, ctrlProperty, boundObject.GetType(), propertyName);

            AddControlMapping(boundObject, binding);

            return binding;
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, ValidatingComponent boundObject, string propertyName, ValidateAndPushEvent actionEvent)
        {
            ControlBinding binding = new ControlBinding(ctrl, ctrlProperty, boundObject.GetType(), propertyName, actionEvent);

            AddControlMapping(boundObject, binding);

            return binding;
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, CurrencyManager currencyManager, Type boundObjectType, string propertyName, ValidateAndPushEvent actionEvent)
        {
            // The bound type is passed in explicitly because a currency manager, not an object
            // instance, supplies the data.
            ControlBinding binding = new ControlBinding(ctrl, ctrlProperty, boundObjectType, propertyName, actionEvent);

            AddControlMapping(currencyManager, binding);

            return binding;
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, CurrencyManager currencyManager, Type boundObjectType, string propertyName)
        {
            ControlBinding binding = new ControlBinding(ctrl, ctrlProperty, boundObjectType, propertyName);

            AddControlMapping(currencyManager, binding);

            return binding;
        }


        public void AddControlMapping(object boundObject, ControlBinding controlBinding)
        {
            // Finds the existing manager whose DataSource is boundObject under ==, so that
            // repeated mappings to the same object share one manager.
            EntityPropertyManager manager = m_managers.Find(delegate(EntityPropertyManager o) { return o.DataSource == boundObject; });

            // We need to create a new manager for this.
            if (manager == null)
            {
                manager = new EntityPropertyManager(boundObject, this);

                m_managers.Add(manager);
            }

            manager.AddControlBinding(controlBinding);
        }

        public void ReplaceBoundObject(ValidatingComponent oldBoundObject, ValidatingComponent newBoundObject)
        {
            EntityPropertyManager manager = m_managers.Find(delegate(EntityPropertyManager o) { return o.DataSource == oldBoundObject; });

            // If no manager has this object as its data source, the call does nothing.
            if (manager != null)
            {
                manager.ReplaceBoundObject(oldBoundObject, newBoundObject);
            }
        }

        public List<ControlBinding> GetBindingsForProperty(ValidatingComponent boundObject, string propertyName)
        {
            List<ControlBinding> bindings = null;
            EntityPropertyManager manager = m_managers.Find(delegate(EntityPropertyManager o) { return o.DataSource == boundObject; });

            if (manager != null)
            {
                bindings = manager.GetBindingsForProperty(propertyName);
            }
            else
            {
                // An object with no manager gives an empty list rather than null, so callers can
                // iterate without a check.
                bindings = new List<ControlBinding>();
            }

            return bindings;
        }

        public void RemoveControlMapping(object ctrl, string ctrlProperty, ValidatingComponent boundObject, string propertyName)
        {
            EntityPropertyManager manager = m_managers.Find(delegate(EntityPropertyManager o) { return o.DataSource == boundObject; });

            // If no manager exists for the object, nothing is removed.
            if (manager != null)
            {
                manager.RemoveControl(ctrl, ctrlProperty);
            }     
        }

        public void ValidateAllControls()
        {
            foreach (EntityPropertyManager manager in m_managers)
                manager.ValidateAllControls();
        }

        public void PushDataFromAllControls()
        {
            foreach (EntityPropertyManager manager in m_managers)
                manager.PushDataFromAllControls();
        }

        public void PullDataFromAllBoundObjects()
        {
            foreach (EntityPropertyManager manager in m_managers)
                manager.PullValuesFromBoundObject();
        }

        public void SuspendBinding()
        {
            m_isBindingSuspended = true;
        }
        public void ResumeBinding()
        {
            m_isBindingSuspended = false;
        }

        /// <summary>
        /// Calls nest. For example, Begin, Begin, End leaves the count at 1 and does nothing; the
        /// second End brings it to 0 and pulls the queued changes.
        /// </summary>
        public void BeginQueueMode()
        {
            m_queuing++;
        }

        public void EndQueueMode()
        {
            m_queuing--;

            if (m_queuing == 0)
            {
                // Now enact all queued property changes

                foreach (EntityPropertyManager manager in m_managers)
                    manager.PullValueForQueuedChanges();

                // Notify

                if (QueueModeEnds != null)
                    QueueModeEnds(this, new EventArgs());
            }
        }
        
    }
}
