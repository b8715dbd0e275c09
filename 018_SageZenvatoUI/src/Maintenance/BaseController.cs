using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.BusinessLogic.Reports;
using Sage.Zenvato.UI.Reports;

namespace Sage.Zenvato.UI.Maintenance
{
    /// <summary>
    /// The controller of a maintenance window (BaseMaintenanceView): it holds the window's model
    /// (made by CreateModel), binds the window's controls to the model's record through a
    /// BindingAgent, and loads and saves that record. After a load or save the controls show the
    /// record again and OnControllerUpdate is raised.
    /// </summary>
    public abstract class BaseController
    {
        protected IBaseMaintenanceModel m_Model;
        private readonly BindingAgent m_bindingAgent;
        private MaintenanceBusinessObject m_boundEntity;
        private readonly List<DisplayMapping> m_displayMappings = new List<DisplayMapping>();

        /// <summary>Raised when the record shown changed (loaded, saved or changed by the controller).</summary>
        public event ControllerUpdate OnControllerUpdate;

        protected BaseController(BaseMaintenanceView forForm)
        {
            m_bindingAgent = new BindingAgent(forForm);
            m_Model = CreateModel();
            m_boundEntity = m_Model.MaintenanceEntity;
        }

        /// <summary>The model of the window's kind of record.</summary>
        protected abstract IBaseMaintenanceModel CreateModel();

        /// <summary>The reports the window offers for its record (none unless the window names some).</summary>
        public virtual ArrayList BuildReportList()
        {
            return new ArrayList();
        }

        public virtual void RunReport(ReportID reportId)
        {
        }

        /// <summary>The ID of the record shown; empty while it is a new record.</summary>
        public string EntityId
        {
            get
            {
                MaintenanceBusinessObject entity = m_Model.MaintenanceEntity;
                return entity.IsAdded ? string.Empty : entity.ID;
            }
        }

        public virtual bool DoesEntityExist()
        {
            return m_Model.EntityExists(m_Model.MaintenanceEntity.ID);
        }

        #region Binding

        /// <summary>Binds a control's property both ways to a property (path) of the record shown.</summary>
        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, m_boundEntity, propertyName);
        }

        /// <summary>
        /// Shows a property (path, such as "CustomFields[2].Label") of another object, such as the
        /// company's defaults, in a control; nothing is written back. The control is set now and
        /// each time the record shown changes.
        /// </summary>
        public ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, ValidatingComponent boundObject, string propertyName)
        {
            ControlBinding binding = new ControlBinding(ctrl, ctrlProperty, boundObject.GetType(), propertyName, ValidateAndPushEvent.None);
            binding.IsForDisplayOnly = true;
            DisplayMapping mapping = new DisplayMapping(ctrl, ctrlProperty, boundObject, propertyName);
            m_displayMappings.Add(mapping);
            mapping.Show();
            return binding;
        }

        /// <summary>A control property that shows a property path of an object (arrays and lists indexed by [n]).</summary>
        private sealed class DisplayMapping
        {
            private readonly object m_control;
            private readonly PropertyInfo m_controlProperty;
            private readonly object m_source;
            private readonly string[] m_path;

            public DisplayMapping(object control, string controlProperty, object source, string path)
            {
                m_control = control;
                m_controlProperty = control.GetType().GetProperty(controlProperty);
                m_source = source;
                m_path = path.Split('.');
            }

            public void Show()
            {
                object value = m_source;
                foreach (string segment in m_path)
                {
                    if (value == null)
                        break;
                    int bracket = segment.IndexOf('[');
                    string name = bracket < 0 ? segment : segment.Substring(0, bracket);
                    value = value.GetType().GetProperty(name).GetValue(value, null);
                    if (bracket >= 0 && value != null)
                        value = ((IList)value)[int.Parse(segment.Substring(bracket + 1, segment.IndexOf(']') - bracket - 1), CultureInfo.InvariantCulture)];
                }
                if (value != null && !m_controlProperty.PropertyType.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, m_controlProperty.PropertyType, CultureInfo.InvariantCulture);
                m_controlProperty.SetValue(m_control, value, null);
            }
        }

        /// <summary>A binding to the record shown that the caller sets up (conversions) before AssignBinding.</summary>
        public ControlBinding CreateNewBinding(object ctrl, string ctrlProperty, string propertyName)
        {
            return new ControlBinding(ctrl, ctrlProperty, m_boundEntity.GetType(), propertyName);
        }

        public void AssignBinding(ControlBinding binding)
        {
            m_bindingAgent.AddControlMapping(m_boundEntity, binding);
        }

        public void PushDataFromAllControls()
        {
            m_bindingAgent.PushDataFromAllControls();
        }

        #endregion

        #region Load and save

        /// <summary>Shows the record with the ID.</summary>
        public virtual void LoadEntity(string id)
        {
            m_Model.LoadEntity(id);
            FireModelChanged();
        }

        /// <summary>Writes what the controls hold into the record and saves it to the company.</summary>
        public virtual void Save()
        {
            m_bindingAgent.PushDataFromAllControls();
            m_Model.SaveEntity();
            FireModelChanged();
        }

        /// <summary>
        /// The record changed under the controls: they show it again (bound to the model's record,
        /// should the model hold another object now) and OnControllerUpdate is raised.
        /// </summary>
        protected void FireModelChanged()
        {
            MaintenanceBusinessObject entity = m_Model.MaintenanceEntity;
            if (entity != m_boundEntity)
            {
                m_bindingAgent.ReplaceBoundObject(m_boundEntity, entity);
                m_boundEntity = entity;
            }
            m_bindingAgent.PullDataFromAllBoundObjects();
            foreach (DisplayMapping mapping in m_displayMappings)
                mapping.Show();
            if (OnControllerUpdate != null)
                OnControllerUpdate();
        }

        #endregion
    }
}
