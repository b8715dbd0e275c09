using System;
using System.Collections;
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

        /// <summary>Shows a property of another object (such as the company's defaults) in a control; nothing is written back.</summary>
        public ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, ValidatingComponent boundObject, string propertyName)
        {
            ControlBinding binding = m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, boundObject, propertyName, ValidateAndPushEvent.None);
            binding.IsForDisplayOnly = true;
            return binding;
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
            if (OnControllerUpdate != null)
                OnControllerUpdate();
        }

        #endregion
    }
}
